using System.Collections.Generic;
using System.Xml.Serialization;

namespace ElvaTia.Extends.ProfileService
{
    /// <summary>
    /// 设备基本参数: the records of the device's own parameters
    /// </summary>
    public partial class GetwayProfileDeviceInterfaceBasicParameterInfo
    {
        public List<VirtualSubmoduleItem> VirtualSubmoduleList { get; set; }
    }

    /// <summary>
    /// 下拉框的取值列表, named by ID and used by a Ref's ValueItemTarget
    /// </summary>
    public partial class GetwayProfileValueItem
    {
        [XmlArrayItem("Assign", IsNullable = false)]
        public GetwayProfileValueItemAssign[] Assignments { get; set; }

        [XmlAttribute]
        public string ID { get; set; }
    }

    /// <summary>
    /// 一个取值: the value and the text id of its display text
    /// </summary>
    public partial class GetwayProfileValueItemAssign
    {
        [XmlAttribute]
        public uint Content { get; set; }

        [XmlAttribute]
        public string TextId { get; set; }
    }

    /// <summary>
    /// 文本表: each text of the profile, once for each language
    /// </summary>
    public partial class GetwayProfileExternalTextList
    {
        [XmlElement("Text")]
        public GetwayProfileExternalTextListText[] Text { get; set; }
    }

    /// <summary>
    /// 一条文本, e.g. &lt;Text TextId="T_Name" Language="EN-US" Value="Name" /&gt;
    /// </summary>
    public partial class GetwayProfileExternalTextListText
    {
        [XmlAttribute]
        public string TextId { get; set; }

        [XmlAttribute]
        public string Language { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
