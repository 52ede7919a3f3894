namespace ElvaTia.Extends.Iot01
{
    using System.ComponentModel;
    using ElvaTia.Extends.Iot01.Device.Profile;
    /// <summary>
    /// Property-grid object for a project; the display names are shown to the user.
    /// </summary>
    public class IOT01ProjectProperties
    {
        private IOT01Project iot01;
        string deviceRemarks = "";
        public IOT01ProjectProperties(IOT01Project iOT01) => this.iot01 = iOT01;

        [DisplayName("IP地址")]
        public string IpAddress { get; set; } = "192.168.1.254";

        [DisplayName("配置端口")]
        public int Port { get; } = 1024;

        [DisplayName("设备类型")]
        public string DeviceType { get { return this.iot01.ProjectType; } }

        [DisplayName("备注信息")]
        public string DeviceRemarks
        {
            get { return deviceRemarks; }
            // The remark is kept in the project display name as "name(remark)". The old
            // "(remark)" suffix is stripped first, so repeated edits do not stack suffixes.
            set
            {
                var name = iot01.DisplayName;
                if (deviceRemarks != null && deviceRemarks != "" && name.EndsWith("(" + deviceRemarks + ")"))
                {
                    // Only the suffix is removed; the base name keeps its own text.
                    name = name.Substring(0, name.Length - deviceRemarks.Length - 2);
                }
                deviceRemarks = value;
                iot01.DisplayName = (deviceRemarks != "") ? name + "(" + deviceRemarks + ")" : name;
            }
        }
    }
}
