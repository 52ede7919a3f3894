namespace ElvaTia.Extends.Iot01.GsdConfigService {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class GetwayProfile {
        
        private GetwayProfileSoftwareName softwareNameField;
        
        private GetwayProfileAboutInformation aboutInformationField;
        
        private GetwayProfileSoftwareVersion softwareVersionField;
        
        private GetwayProfileCorporateName corporateNameField;
        
        private GetwayProfileCompanyPhone companyPhoneField;
        
        private GetwayProfileCompanyEmail companyEmailField;
        
        private GetwayProfileCompanyWebsite companyWebsiteField;
        
        private GetwayProfileDevice[] deviceListField;
        
        private GetwayProfileValueItem[] valueListField;
        
        private GetwayProfileExternalTextList externalTextListField;
        
        public GetwayProfileSoftwareName SoftwareName {
            get {
                return this.softwareNameField;
            }
            set {
                this.softwareNameField = value;
            }
        }
        
        public GetwayProfileAboutInformation AboutInformation {
            get {
                return this.aboutInformationField;
            }
            set {
                this.aboutInformationField = value;
            }
        }
        
        public GetwayProfileSoftwareVersion SoftwareVersion {
            get {
                return this.softwareVersionField;
            }
            set {
                this.softwareVersionField = value;
            }
        }
        
        public GetwayProfileCorporateName CorporateName {
            get {
                return this.corporateNameField;
            }
            set {
                this.corporateNameField = value;
            }
        }
        
        public GetwayProfileCompanyPhone CompanyPhone {
            get {
                return this.companyPhoneField;
            }
            set {
                this.companyPhoneField = value;
            }
        }
        
        public GetwayProfileCompanyEmail CompanyEmail {
            get {
                return this.companyEmailField;
            }
            set {
                this.companyEmailField = value;
            }
        }
        
        public GetwayProfileCompanyWebsite CompanyWebsite {
            get {
                return this.companyWebsiteField;
            }
            set {
                this.companyWebsiteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Device", IsNullable=false)]
        public GetwayProfileDevice[] DeviceList {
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
        
        private GetwayProfileDeviceModuleInfo moduleInfoField;
        
        private GetwayProfileDeviceInterfaceBasicParameterInfo interfaceBasicParameterInfoField;
        
        private GetwayProfileDeviceCollectionProtocol[] collectionProtocolListField;
        
        private GetwayProfileDeviceReleaseProtocol[] releaseProtocolListField;
        
        private string textIdField;
        
        private string moduleIdentNumberField;
        
        public GetwayProfileDeviceModuleInfo ModuleInfo {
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
        public GetwayProfileDeviceCollectionProtocol[] CollectionProtocolList {
            get {
                return this.collectionProtocolListField;
            }
            set {
                this.collectionProtocolListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ReleaseProtocol", IsNullable=false)]
        public GetwayProfileDeviceReleaseProtocol[] ReleaseProtocolList {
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
        public string ModuleIdentNumber {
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
        
        private GetwayProfileDeviceModuleInfoName nameField;
        
        private GetwayProfileDeviceModuleInfoInfoText infoTextField;
        
        private GetwayProfileDeviceModuleInfoVendorName vendorNameField;
        
        private GetwayProfileDeviceModuleInfoOrderNumber orderNumberField;
        
        private GetwayProfileDeviceModuleInfoHardwareRelease hardwareReleaseField;
        
        private GetwayProfileDeviceModuleInfoSoftwareRelease softwareReleaseField;
        
        private bool isBigEndianField;
        
        public GetwayProfileDeviceModuleInfoName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public GetwayProfileDeviceModuleInfoInfoText InfoText {
            get {
                return this.infoTextField;
            }
            set {
                this.infoTextField = value;
            }
        }
        
        public GetwayProfileDeviceModuleInfoVendorName VendorName {
            get {
                return this.vendorNameField;
            }
            set {
                this.vendorNameField = value;
            }
        }
        
        public GetwayProfileDeviceModuleInfoOrderNumber OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        public GetwayProfileDeviceModuleInfoHardwareRelease HardwareRelease {
            get {
                return this.hardwareReleaseField;
            }
            set {
                this.hardwareReleaseField = value;
            }
        }
        
        public GetwayProfileDeviceModuleInfoSoftwareRelease SoftwareRelease {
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
        
        private GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItemConst constField;
        
        private GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItemRef[] refField;
        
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
        
        public GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItemConst Const {
            get {
                return this.constField;
            }
            set {
                this.constField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Ref")]
        public GetwayProfileDeviceInterfaceBasicParameterInfoVirtualSubmoduleListVirtualSubmoduleItemParameterRecordDataItemRef[] Ref {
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
