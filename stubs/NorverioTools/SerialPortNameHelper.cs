// Stand-in for the maker's NorverioTools hardware query, handing on to System.Management's WMI.
using System.Collections.Generic;
using System.Management;

namespace NorverioTools
{
    /// <summary>
    /// WMI classes that can be asked
    /// </summary>
    public enum HardwareEnum
    {
        Win32_PnPEntity
    }

    public static class SerialPortNameHelper
    {
        /// <summary>
        /// The given property of every instance of the WMI class, e.g. the Name of each PnP device
        /// </summary>
        public static string[] MulGetHardwareInfo(HardwareEnum hardType, string propKey)
        {
            List<string> values = new List<string>();
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + hardType))
            {
                foreach (ManagementBaseObject hardInfo in searcher.Get())
                {
                    if (hardInfo.Properties[propKey].Value != null)
                    {
                        values.Add(hardInfo.Properties[propKey].Value.ToString());
                    }
                }
            }
            return values.ToArray();
        }
    }
}
