/*
 * Plain data classes that XmlSerializer fills from the gateway profile XML. A Protocol carries a
 * ModuleInfo, a list of virtual submodules whose ParameterRecordDataItem entries hold Ref
 * parameter definitions, and an array of ProtocolCommand entries with Refs of their own. The
 * classes only store what was read: ProfileService turns them into its own profile types,
 * resolving each TextId through GetwayProfileHelper.GetwayTextIdValue and parsing the PortType and
 * DataType strings into enums. Properties marked XmlAttribute map to attributes and the rest to
 * child elements named after the property. The XmlIgnore'd ...Specified flags record whether an
 * optional attribute was present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace ElvaTia.Extends.ProfileService
{
    /// <summary>
    /// Identity block of a protocol. Name, InfoText and VendorName each carry only a TextId that is
    /// looked up per language. OrderNumber, HardwareRelease and SoftwareRelease carry a literal
    /// Value attribute that is copied as it stands.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ModuleInfo
    {

        /// <summary>
        /// A child element left out of the XML leaves its field null. Name, InfoText and VendorName
        /// must be present for every protocol the service reads, because it reads .TextId on them
        /// without a null check.
        /// </summary>
        private ModuleInfoName nameField;

        private ModuleInfoInfoText infoTextField;

        private ModuleInfoVendorName vendorNameField;

        private ModuleInfoOrderNumber orderNumberField;

        private ModuleInfoHardwareRelease hardwareReleaseField;

        private ModuleInfoSoftwareRelease softwareReleaseField;

        /// <summary>
        /// Parsed as xsd:boolean, so "true", "false", "1" or "0" are accepted. When the attribute
        /// is absent the value stays false.
        /// </summary>
        private bool isBigEndianField;

        public ModuleInfoName Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public ModuleInfoInfoText InfoText
        {
            get
            {
                return this.infoTextField;
            }
            set
            {
                this.infoTextField = value;
            }
        }

        public ModuleInfoVendorName VendorName
        {
            get
            {
                return this.vendorNameField;
            }
            set
            {
                this.vendorNameField = value;
            }
        }

        public ModuleInfoOrderNumber OrderNumber
        {
            get
            {
                return this.orderNumberField;
            }
            set
            {
                this.orderNumberField = value;
            }
        }

        public ModuleInfoHardwareRelease HardwareRelease
        {
            get
            {
                return this.hardwareReleaseField;
            }
            set
            {
                this.hardwareReleaseField = value;
            }
        }

        public ModuleInfoSoftwareRelease SoftwareRelease
        {
            get
            {
                return this.softwareReleaseField;
            }
            set
            {
                this.softwareReleaseField = value;
            }
        }

        /// <summary>
        /// Written as an attribute on the ModuleInfo element itself, while every other member of
        /// this class becomes a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsBigEndian
        {
            get
            {
                return this.isBigEndianField;
            }
            set
            {
                this.isBigEndianField = value;
            }
        }
    }

    /// <summary>
    /// Holds only the TextId key, never the name itself. The shown name is obtained later by
    /// looking this key up in the profile's text table for the current language.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ModuleInfoName
    {

        private string textIdField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId
        {
            get
            {
                return this.textIdField;
            }
            set
            {
                this.textIdField = value;
            }
        }
    }

    /// <summary>
    /// Key for the description text; the service uses it to fill Description for both protocols and
    /// devices.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ModuleInfoInfoText
    {

        private string textIdField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId
        {
            get
            {
                return this.textIdField;
            }
            set
            {
                this.textIdField = value;
            }
        }
    }

    /// <summary>
    /// Vendor text, referenced by id in the same way as the name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ModuleInfoVendorName
    {

        /// <summary>
        /// Null when the TextId attribute is missing. The service passes it straight into the text
        /// lookup without checking it first.
        /// </summary>
        private string textIdField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId
        {
            get
            {
                return this.textIdField;
            }
            set
            {
                this.textIdField = value;
            }
        }
    }

    /// <summary>
    /// Unlike the text classes, Value holds the literal order number. It is copied into
    /// DeviceProfile.OrderNumber without any lookup.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ModuleInfoOrderNumber
    {

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// Literal release string, copied unchanged; nothing here parses or compares it as a version.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ModuleInfoHardwareRelease
    {

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as the hardware release: a raw Value attribute that is copied as it stands.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ModuleInfoSoftwareRelease
    {

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// One parameter record of a virtual submodule. Name supplies the display text and port data,
    /// Const a raw data string, and each Ref one parameter definition with its own ByteOffset.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ParameterRecordDataItem
    {

        private RecordDataItemName nameField;

        private RecordDataItemConst constField;

        /// <summary>
        /// Filled from Ref elements written directly inside the record, in document order, because
        /// of the XmlElement mapping below.
        /// </summary>
        private Ref[] refField;

        /// <summary>
        /// Index is a byte attribute. An XML value outside 0..255 makes deserialization throw
        /// instead of being truncated.
        /// </summary>
        private byte indexField;

        private int lengthField;

        /// <summary>
        /// Required by the service, which reads ConnectAmount and PortNum from it without a null
        /// check.
        /// </summary>
        public RecordDataItemName Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public RecordDataItemConst Const
        {
            get
            {
                return this.constField;
            }
            set
            {
                this.constField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        /// <summary>
        /// With XmlElement("Ref") the XML shape is &lt;ParameterRecordDataItem&gt;&lt;Ref
        /// .../&gt;&lt;Ref .../&gt;&lt;/ParameterRecordDataItem&gt;, with no wrapper element around
        /// the items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Ref")]
        public Ref[] Ref
        {
            get
            {
                return this.refField;
            }
            set
            {
                this.refField = value;
            }
        }
    }

    /// <summary>
    /// Besides the text key, this element carries connection data: ConnectAmount, a PortType given
    /// as an enum name string, and PortNum.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RecordDataItemName
    {

        private string textIdField;

        private int connectAmountField;

        /// <summary>
        /// Kept as a string here and turned into the PortType enum by Enum.Parse in the service.
        /// Enum.Parse is case-sensitive and throws ArgumentException for text that is neither a
        /// member name nor a number. The service skips parsing when the attribute is absent.
        /// </summary>
        private string portTypeField;

        /// <summary>
        /// Byte attribute, so port numbers above 255 cannot be represented and fail at
        /// deserialization.
        /// </summary>
        private byte portNumField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId
        {
            get
            {
                return this.textIdField;
            }
            set
            {
                this.textIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ConnectAmount
        {
            get
            {
                return this.connectAmountField;
            }
            set
            {
                this.connectAmountField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortType
        {
            get
            {
                return this.portTypeField;
            }
            set
            {
                this.portTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte PortNum
        {
            get
            {
                return this.portNumField;
            }
            set
            {
                this.portNumField = value;
            }
        }
    }

    /// <summary>
    /// Constant record data, kept as the raw attribute string with no parsing.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class RecordDataItemConst
    {

        private string dataField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }
    }

    /// <summary>
    /// One collection or release protocol. The service takes record data only from
    /// VirtualSubmoduleList[0], so the list needs at least one item and any further items are not
    /// read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Protocol
    {

        private ModuleInfo moduleInfoField;

        /// <summary>
        /// Has no serialization attribute, so XmlSerializer expects a &lt;VirtualSubmoduleList&gt;
        /// wrapper whose children are named &lt;VirtualSubmoduleItem&gt; after the item type.
        /// </summary>
        private List<VirtualSubmoduleItem> virtualSubmoduleListField;

        private ProtocolCommand[] commandListField;

        private string textIdField;

        private string portTypeField;

        /// <summary>
        /// Backs the ProtocolID attribute. The field's casing differs from the others, but
        /// serialization only looks at the property name.
        /// </summary>
        private int ProtocolIDField;

        public ModuleInfo ModuleInfo
        {
            get
            {
                return this.moduleInfoField;
            }
            set
            {
                this.moduleInfoField = value;
            }
        }

        public List<VirtualSubmoduleItem> VirtualSubmoduleList
        {
            get
            {
                return this.virtualSubmoduleListField;
            }
            set
            {
                this.virtualSubmoduleListField = value;
            }
        }

        /// <summary>
        /// XmlArrayItem gives the shape &lt;CommandList&gt;&lt;Command
        /// .../&gt;&lt;/CommandList&gt;. With IsNullable = false, null entries are left out when
        /// writing instead of being emitted as nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Command", IsNullable = false)]
        public ProtocolCommand[] CommandList
        {
            get
            {
                return this.commandListField;
            }
            set
            {
                this.commandListField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId
        {
            get
            {
                return this.textIdField;
            }
            set
            {
                this.textIdField = value;
            }
        }

        /// <summary>
        /// Stored as text and parsed into the PortType enum for each protocol. Unlike the record
        /// name's PortType, this one is parsed without a null check, so every protocol needs the
        /// attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortType
        {
            get
            {
                return this.portTypeField;
            }
            set
            {
                this.portTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ProtocolID
        {
            get
            {
                return this.ProtocolIDField;
            }
            set
            {
                this.ProtocolIDField = value;
            }
        }
    }

    /// <summary>
    /// One command of a protocol: its read and write flags, data area, length and relation count.
    /// Its Ref entries have the same shape as those of parameter records and are converted by the
    /// same RefInfo method.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ProtocolCommand
    {

        private int commandIdField;

        private Ref[] refField;

        private string textIdField;

        /// <summary>
        /// Byte attribute; a value above 255 in the XML makes deserialization fail.
        /// </summary>
        private byte dataAreaField;

        private bool isReadField;

        private bool isWriteField;

        private int lengthField;

        /// <summary>
        /// Backs RelateAmount, read from the RelateAmount attribute, and stays 0 when that
        /// attribute is absent.
        /// </summary>
        private int relateAmount;   

        [System.Xml.Serialization.XmlElementAttribute("Ref")]
        public Ref[] Ref
        {
            get
            {
                return this.refField;
            }
            set
            {
                this.refField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CommandId
        {
            get
            {
                return this.commandIdField;
            }
            set
            {
                this.commandIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId
        {
            get
            {
                return this.textIdField;
            }
            set
            {
                this.textIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte DataArea
        {
            get
            {
                return this.dataAreaField;
            }
            set
            {
                this.dataAreaField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsRead
        {
            get
            {
                return this.isReadField;
            }
            set
            {
                this.isReadField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsWrite
        {
            get
            {
                return this.isWriteField;
            }
            set
            {
                this.isWriteField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RelateAmount
        {
            get
            {
                return this.relateAmount;
            }
            set
            {
                this.relateAmount = value;
            }
        }
    }

    /// <summary>
    /// Definition of one parameter: text key, data type name, length, byte offset, default and
    /// allowed values, and visibility and address flags. It also holds an optional ValueItemTarget
    /// that names an entry of the profile's value list for drop-down choices.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Ref
    {

        private string textIdField;

        private bool is_MAC_AddressField;

        /// <summary>
        /// XmlSerializer sets this to true only when the Is_MAC_Address attribute was present, and
        /// checks it when writing. While it is false the attribute is omitted, whatever
        /// Is_MAC_Address holds.
        /// </summary>
        private bool is_MAC_AddressFieldSpecified;

        /// <summary>
        /// Must match a ParameterRefType member name exactly, because RefInfo passes it to
        /// Enum.Parse. A missing attribute leaves it null, and Enum.Parse throws on null.
        /// </summary>
        private string dataTypeField;

        /// <summary>
        /// The initializer makes Length 1 when the attribute is absent. For example, &lt;Ref
        /// DataType="..."/&gt; deserializes with Length 1 and LengthSpecified false. When writing,
        /// Length is only emitted if LengthSpecified is true, so setting Length alone does not
        /// produce the attribute.
        /// </summary>
        private int lengthField = 1;

        private bool lengthFieldSpecified;

        private string defaultValueField;

        /// <summary>
        /// Kept as the raw attribute string; RefInfo copies it without parsing.
        /// </summary>
        private string allowedValuesField;

        private bool changeableField;

        private bool visibleField;

        /// <summary>
        /// Defaults to 0 when the attribute is absent; it is copied unchanged into
        /// ParameterRefProfile.ByteOffset.
        /// </summary>
        private int byteOffsetField;

        private bool is_IP_AddressField;

        private bool is_IP_AddressFieldSpecified;

        /// <summary>
        /// RefInfo distinguishes three states. Null (attribute absent) means no drop-down. An empty
        /// string marks a drop-down with no assignment list. A non-empty ID selects entries from
        /// the profile's value list.
        /// </summary>
        private string valueItemTargetField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId
        {
            get
            {
                return this.textIdField;
            }
            set
            {
                this.textIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Is_MAC_Address
        {
            get
            {
                return this.is_MAC_AddressField;
            }
            set
            {
                this.is_MAC_AddressField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Is_MAC_AddressSpecified
        {
            get
            {
                return this.is_MAC_AddressFieldSpecified;
            }
            set
            {
                this.is_MAC_AddressFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DataType
        {
            get
            {
                return this.dataTypeField;
            }
            set
            {
                this.dataTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LengthSpecified
        {
            get
            {
                return this.lengthFieldSpecified;
            }
            set
            {
                this.lengthFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultValue
        {
            get
            {
                return this.defaultValueField;
            }
            set
            {
                this.defaultValueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AllowedValues
        {
            get
            {
                return this.allowedValuesField;
            }
            set
            {
                this.allowedValuesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Changeable
        {
            get
            {
                return this.changeableField;
            }
            set
            {
                this.changeableField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ByteOffset
        {
            get
            {
                return this.byteOffsetField;
            }
            set
            {
                this.byteOffsetField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Is_IP_Address
        {
            get
            {
                return this.is_IP_AddressField;
            }
            set
            {
                this.is_IP_AddressField = value;
            }
        }

        /// <summary>
        /// Same pattern as Is_MAC_AddressSpecified. It tracks whether the Is_IP_Address attribute
        /// appeared and controls whether that attribute is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Is_IP_AddressSpecified
        {
            get
            {
                return this.is_IP_AddressFieldSpecified;
            }
            set
            {
                this.is_IP_AddressFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValueItemTarget
        {
            get
            {
                return this.valueItemTargetField;
            }
            set
            {
                this.valueItemTargetField = value;
            }
        }
    }

    /// <summary>
    /// Groups parameter records under a SubmoduleIdentNumber, which is kept as a string. The
    /// service reads RecordDataList only from the first item of a list.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class VirtualSubmoduleItem
    {

        private ParameterRecordDataItem[] recordDataListField;

        private string submoduleIdentNumberField;

        /// <summary>
        /// Expects &lt;RecordDataList&gt;&lt;ParameterRecordDataItem
        /// .../&gt;&lt;/RecordDataList&gt;; each item becomes one ParameterRecordProfile.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("ParameterRecordDataItem", IsNullable = false)]
        public ParameterRecordDataItem[] RecordDataList
        {
            get
            {
                return this.recordDataListField;
            }
            set
            {
                this.recordDataListField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SubmoduleIdentNumber
        {
            get
            {
                return this.submoduleIdentNumberField;
            }
            set
            {
                this.submoduleIdentNumberField = value;
            }
        }
    }
}
