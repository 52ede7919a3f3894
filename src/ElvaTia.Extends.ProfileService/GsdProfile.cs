namespace ElvaTia.Extends.ProfileService {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class GetwayProfile {
        
        private ModuleInfoName softwareNameField;
        
        private ModuleInfoName aboutInformationField;
        
        private ModuleInfoName softwareVersionField;
        
        private ModuleInfoName corporateNameField;
        
        private ModuleInfoName companyPhoneField;
        
        private ModuleInfoName companyEmailField;
        
        private ModuleInfoName companyWebsiteField;
        
        private List<GetwayProfileDevice> deviceListField;
        
        private GetwayProfileValueItem[] valueListField;
        
        private GetwayProfileExternalTextList externalTextListField;
        
        public ModuleInfoName SoftwareName {
            get {
                return this.softwareNameField;
            }
            set {
                this.softwareNameField = value;
            }
        }
        
        public ModuleInfoName AboutInformation {
            get {
                return this.aboutInformationField;
            }
            set {
                this.aboutInformationField = value;
            }
        }
        
        public ModuleInfoName SoftwareVersion {
            get {
                return this.softwareVersionField;
            }
            set {
                this.softwareVersionField = value;
            }
        }
        
        public ModuleInfoName CorporateName {
            get {
                return this.corporateNameField;
            }
            set {
                this.corporateNameField = value;
            }
        }
        
        public ModuleInfoName CompanyPhone {
            get {
                return this.companyPhoneField;
            }
            set {
                this.companyPhoneField = value;
            }
        }
        
        public ModuleInfoName CompanyEmail {
            get {
                return this.companyEmailField;
            }
            set {
                this.companyEmailField = value;
            }
        }
        
        public ModuleInfoName CompanyWebsite {
            get {
                return this.companyWebsiteField;
            }
            set {
                this.companyWebsiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Device", IsNullable=false)]
        public List<GetwayProfileDevice> DeviceList {
            get {
                return this.deviceListField;
            }
            set {
                this.deviceListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ValueItem", IsNullable=false)]
        public GetwayProfileValueItem[] ValueList {
            get {
                return this.valueListField;
            }
            set {
                this.valueListField = value;
            }
        }
        
        public GetwayProfileExternalTextList ExternalTextList {
            get {
                return this.externalTextListField;
            }
            set {
                this.externalTextListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class GetwayProfileDevice {
        
        private ModuleInfo moduleInfoField;
        
        private GetwayProfileDeviceInterfaceBasicParameterInfo interfaceBasicParameterInfoField;
        
        private Protocol[] collectionProtocolListField;
        
        private Protocol[] releaseProtocolListField;
        
        private string textIdField;
        
        private uint moduleIdentNumberField;
        
        public ModuleInfo ModuleInfo {
            get {
                return this.moduleInfoField;
            }
            set {
                this.moduleInfoField = value;
            }
        }
        
        public GetwayProfileDeviceInterfaceBasicParameterInfo InterfaceBasicParameterInfo {
            get {
                return this.interfaceBasicParameterInfoField;
            }
            set {
                this.interfaceBasicParameterInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("CollectionProtocol", IsNullable=false)]
        public Protocol[] CollectionProtocolList {
            get {
                return this.collectionProtocolListField;
            }
            set {
                this.collectionProtocolListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ReleaseProtocol", IsNullable=false)]
        public Protocol[] ReleaseProtocolList {
            get {
                return this.releaseProtocolListField;
            }
            set {
                this.releaseProtocolListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId {
            get {
                return this.textIdField;
            }
            set {
                this.textIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ModuleIdentNumber {
            get {
                return this.moduleIdentNumberField;
            }
            set {
                this.moduleIdentNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class GetwayProfileDeviceModuleInfo {
        
        private ModuleInfoName nameField;
        
        private ModuleInfoInfoText infoTextField;
        
        private ModuleInfoVendorName vendorNameField;
        
        private ModuleInfoOrderNumber orderNumberField;
        
        private ModuleInfoHardwareRelease hardwareReleaseField;
        
        private ModuleInfoSoftwareRelease softwareReleaseField;
        
        private bool isBigEndianField;
        
        public ModuleInfoName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public ModuleInfoInfoText InfoText {
            get {
                return this.infoTextField;
            }
            set {
                this.infoTextField = value;
            }
        }
        
        public ModuleInfoVendorName VendorName {
            get {
                return this.vendorNameField;
            }
            set {
                this.vendorNameField = value;
            }
        }
        
        public ModuleInfoOrderNumber OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        public ModuleInfoHardwareRelease HardwareRelease {
            get {
                return this.hardwareReleaseField;
            }
            set {
                this.hardwareReleaseField = value;
            }
        }
        
        public ModuleInfoSoftwareRelease SoftwareRelease {
            get {
                return this.softwareReleaseField;
            }
            set {
                this.softwareReleaseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsBigEndian {
            get {
                return this.isBigEndianField;
            }
            set {
                this.isBigEndianField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItem {
        
        private GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItem[] recordDataListField;
        
        private string submoduleIdentNumberField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ParameterRecordDataItem", IsNullable=false)]
        public GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItem[] RecordDataList {
            get {
                return this.recordDataListField;
            }
            set {
                this.recordDataListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SubmoduleIdentNumber {
            get {
                return this.submoduleIdentNumberField;
            }
            set {
                this.submoduleIdentNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItem {
        
        private GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItemName nameField;
        
        private RecordDataItemConst constField;
        
        private Ref[] refField;
        
        private byte indexField;
        
        private byte lengthField;
        
        public GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItemName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public RecordDataItemConst Const {
            get {
                return this.constField;
            }
            set {
                this.constField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Ref")]
        public Ref[] Ref {
            get {
                return this.refField;
            }
            set {
                this.refField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItemName {
        
        private string textIdField;
        
        private byte connectAmountField;
        
        private string portTypeField;
        
        private byte portNumField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextId {
            get {
                return this.textIdField;
            }
            set {
                this.textIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte ConnectAmount {
            get {
                return this.connectAmountField;
            }
            set {
                this.connectAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PortType {
            get {
                return this.portTypeField;
            }
            set {
                this.portTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte PortNum {
            get {
                return this.portNumField;
            }
            set {
                this.portNumField = value;
            }
        }
    }
}
