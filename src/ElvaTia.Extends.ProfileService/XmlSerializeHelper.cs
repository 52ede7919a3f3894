using System.IO;
using System.Xml.Serialization;

namespace ElvaTia.Extends.ProfileService
{
    public static class XmlSerializeHelper
    {
        /// <summary>
        /// XML文本反序列化为对象
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                // A null string throws ArgumentNullException from StringReader before any parsing
                // starts.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
