/*
 * Loads a gateway profile once, in the constructor. It reads the GSD file name from a global
 * config, falling back to a fixed name on failure, decrypts that file to XML text and deserializes
 * it into GetwayProfile. The public methods then map this in-memory profile into device,
 * collection protocol, release protocol and profile-info objects. Every shown text is resolved
 * through GetwayProfileHelper.GetwayTextIdValue with the current language, so changing Language
 * only affects objects built afterwards. Records, commands and Refs all pass through the shared
 * ParameterRecordInfo, CommandInfo and RefInfo helpers, which parse enum strings and build
 * drop-down lists.
 */
using ElvaTia.Common.Utils;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.ProfileService.GSDModel;
using ElvaTia.Extends.ProfileService.Lang;
using NorverioTools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ElvaTia.Extends.ProfileService
{
    [Export(typeof(IProfileService))]
    public partial class ProfileService : IProfileService
    {
        /// <summary>
        /// Get-only and assigned only in the constructor, so the profile is parsed once per
        /// instance. Picking up a changed GSD file needs a new ProfileService.
        /// </summary>
        public GetwayProfile GetwayProfile { get; }

        /// <summary>
        /// Language code passed to every text lookup. It starts as "ZH-CN" and becomes "EN-US" only
        /// when the default UI culture is exactly en-US.
        /// </summary>
        private string _language = "ZH-CN";
        public string Language
        {
            get => _language;
            set
            {
                // string.Equals is ordinal and case-sensitive here, so "en-us" and "EN-US" count
                // as different values.
                if (_language.Equals(value))
                {
                    return;
                }
                _language = value;
            }
        }
        /// <summary>
        /// MEF creates this instance through the Export attribute. The constructor does all file
        /// I/O, may show a blocking message box, and throws if the profile cannot be decrypted or
        /// deserialized, in which case no instance is produced.
        /// </summary>
        public ProfileService()
        {
            // 获取当前程序的运行语言
            if (CultureInfo.DefaultThreadCurrentUICulture.ToString() == "en-US")
            {
                //需更改初始化语言为英文情况下
                this.Language = "EN-US";
            }
            //获取需要加载的xml文件路径
            var xmlPath = "";
            try
            {
                // A relative path, so it resolves against the process's current directory. The GSD
                // path below is built from AppDomain BaseDirectory instead.
                XDocument globalConfig = XDocument.Load(@"Config\GlobalConfig.xml");
                // The GsdName element text is a file name inside the GSD folder. A missing element
                // makes .Value throw, which lands in the catch below.
                xmlPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"GSD\" + globalConfig.Root.Element("GsdName").Value);
            }
            catch (Exception ex)
            {
                // Any failure above, including a missing file or element, is shown to the user.
                // Loading then continues with the fixed default file rather than aborting.
                MessageBox.Show("Loading configuration files Error," + ex.Message);
                xmlPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"GSD\MG-IOT01-V1.0.0.odotld");
            }
            //加载通讯协议配置文件
            string xmlStr = null;
            try
            {
                byte[] key = new byte[16];
                byte[] iv = new byte[32];
                xmlStr = FileDecryptHelper.DecryptXMLFiles(xmlPath, key, iv);
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception whose message is the original ex.ToString()
                // followed by ResourceStringInfo.NoXml.
                throw new Exception(ex.ToString() + ResourceStringInfo.NoXml);
            }
            try
            {
                // On failure, the thrown Exception carries only the XmlError resource message and
                // no inner exception.
                this.GetwayProfile = XmlSerializeHelper.Deserialize<GetwayProfile>(xmlStr);
            }
            catch
            {
                throw new Exception(ResourceStringInfo.XmlError);
            }
        }
        /// <summary>
        /// 获取多个采集协议配置
        /// </summary>
        public IEnumerable<CollectionProtocolProfile> GetCollectionProtocolList(Iot01.Device.Profile.DeviceProfile deviceConfig)
        {
            // Only the first device whose ModuleIdentNumber equals deviceConfig.DeviceId is used;
            // any later device with the same id is never reached.
            GetwayProfileDevice targetDevice = GetwayProfile.DeviceList.Where(m => m.ModuleIdentNumber == deviceConfig.DeviceId).FirstOrDefault();
            if (targetDevice == null) {
                throw new Exception(ResourceStringInfo.NoDeviceInXml);
            }
            List<CollectionProtocolProfile> CollectionProtocolProfileList = new List<CollectionProtocolProfile>();
            // The output keeps the XML order of CollectionProtocolList, one
            // CollectionProtocolProfile per protocol.
            foreach(Protocol Plo in targetDevice.CollectionProtocolList)
            {
                CollectionProtocolProfile collectionProtocolProfile = new CollectionProtocolProfile();
                collectionProtocolProfile.Category = ResourceStringInfo.Getway;
                collectionProtocolProfile.Description = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, Plo.ModuleInfo.InfoText.TextId, _language);
                collectionProtocolProfile.IsBigEndian = Plo.ModuleInfo.IsBigEndian;
                collectionProtocolProfile.Name = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, Plo.ModuleInfo.Name.TextId, _language);
                // Enum.Parse accepts a member name or a numeric string and is case-sensitive. A
                // value that differs from a member name only in case throws ArgumentException,
                // which aborts the whole list.
                collectionProtocolProfile.PortType = (PortType)(Enum.Parse(typeof(PortType), Plo.PortType));
                collectionProtocolProfile.ProtocolID = Plo.ProtocolID;
                collectionProtocolProfile.VendorName = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, Plo.ModuleInfo.VendorName.TextId, _language);
                collectionProtocolProfile.RecordDataItems = new List<ParameterRecordProfile>();
                // Only the first virtual submodule contributes records; an empty
                // VirtualSubmoduleList throws ArgumentOutOfRangeException.
                foreach (ParameterRecordDataItem RDIXml in Plo.VirtualSubmoduleList[0].RecordDataList)
                {
                    //参数记录
                    collectionProtocolProfile.RecordDataItems.Add(ParameterRecordInfo(RDIXml));
                }
                collectionProtocolProfile.Commands = new List<CommandProfile>();
                // Each command goes through CommandInfo, which in turn converts the command's Refs
                // via RefInfo.
                foreach (ProtocolCommand PCXml in Plo.CommandList)
                {
                    //报文信息
                    collectionProtocolProfile.Commands.Add(CommandInfo(PCXml));
                }
                CollectionProtocolProfileList.Add(collectionProtocolProfile);
            }
            return CollectionProtocolProfileList;
        }
        /// <summary>
        /// 获取发布协议
        /// </summary>
        public IEnumerable<ReleaseProtocolProfile> GetReleaseProtocolList(Iot01.Device.Profile.DeviceProfile deviceConfig)
        {
            GetwayProfileDevice targetDevice = GetwayProfile.DeviceList.Where(m => m.ModuleIdentNumber == deviceConfig.DeviceId).FirstOrDefault();
            if (targetDevice == null)
            {
                throw new Exception(ResourceStringInfo.NoDeviceInXml);
            }
            List<ReleaseProtocolProfile> ReleaseProtocolProfileList = new List<ReleaseProtocolProfile>();
            foreach (Protocol Plo in targetDevice.ReleaseProtocolList)
            {
                // Only Name, PortType, ProtocolID, records and commands are filled here. The
                // Description, VendorName and IsBigEndian values from ModuleInfo are not read for
                // release protocols.
                ReleaseProtocolProfile releaseProtocolProfile = new ReleaseProtocolProfile();
                releaseProtocolProfile.Name = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, Plo.ModuleInfo.Name.TextId, _language);
                releaseProtocolProfile.PortType = (PortType)(Enum.Parse(typeof(PortType), Plo.PortType));
                releaseProtocolProfile.ProtocolID = Plo.ProtocolID;
                releaseProtocolProfile.RecordDataItems = new List<ParameterRecordProfile>();
                foreach (ParameterRecordDataItem RDIXml in Plo.VirtualSubmoduleList[0].RecordDataList)
                {
                    //参数记录
                    releaseProtocolProfile.RecordDataItems.Add(ParameterRecordInfo(RDIXml));
                }
                releaseProtocolProfile.Commands = new List<CommandProfile>();
                foreach (ProtocolCommand PCXml in Plo.CommandList)
                {
                    //报文信息
                    releaseProtocolProfile.Commands.Add(CommandInfo(PCXml));
                }
                ReleaseProtocolProfileList.Add(releaseProtocolProfile);
            }
            return ReleaseProtocolProfileList;
        }
        /// <summary>
        /// 获取多个Device配置
        /// </summary>
        public IEnumerable<Iot01.Device.Profile.DeviceProfile> GetDeviceList()
        {
            List<Iot01.Device.Profile.DeviceProfile> deviceProfileList = new List<Iot01.Device.Profile.DeviceProfile>();
            // Builds one DeviceProfile per device, in XML order, with no filtering.
            foreach (GetwayProfileDevice device in GetwayProfile.DeviceList)
            {
                Iot01.Device.Profile.DeviceProfile deviceProfile = new Iot01.Device.Profile.DeviceProfile();
                deviceProfile.Description = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, device.ModuleInfo.InfoText.TextId, _language);
                deviceProfile.DeviceId = device.ModuleIdentNumber;
                deviceProfile.DeviceName = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, device.ModuleInfo.Name.TextId, _language);
                // Release and order numbers are literal Value attributes copied without text
                // lookup, unlike the name, description and vendor.
                deviceProfile.HardwareRelease = device.ModuleInfo.HardwareRelease.Value;
                deviceProfile.IsBigEndian = device.ModuleInfo.IsBigEndian;
                deviceProfile.OrderNumber = device.ModuleInfo.OrderNumber.Value;
                deviceProfile.SoftwareRelease = device.ModuleInfo.SoftwareRelease.Value;
                deviceProfile.VendorName = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, device.ModuleInfo.VendorName.TextId, _language);
                deviceProfile.RecordDataItems = new List<ParameterRecordProfile>();
                // Device-level parameters come from InterfaceBasicParameterInfo, and again only
                // from its first virtual submodule.
                foreach (ParameterRecordDataItem RDIXml in device.InterfaceBasicParameterInfo.VirtualSubmoduleList[0].RecordDataList)
                {
                    //参数记录
                    deviceProfile.RecordDataItems.Add(ParameterRecordInfo(RDIXml));
                }
                deviceProfileList.Add(deviceProfile);
            }
            return deviceProfileList;
        }
        /// <summary>
        /// 获取设备配置信息
        /// </summary>
        public ProfileInfo GetProfileInfo()
        {
            // Seven text ids from the profile root are each resolved in the current language. Each
            // of these elements must be present, since .TextId is read on every one.
            return new ProfileInfo() { AboutInformation = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, GetwayProfile.AboutInformation.TextId, _language), CompanyEmail = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, GetwayProfile.CompanyEmail.TextId, _language), CompanyPhone = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, GetwayProfile.CompanyPhone.TextId, _language), CompanyWebsite = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, GetwayProfile.CompanyWebsite.TextId, _language), CorporateName = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, GetwayProfile.CorporateName.TextId, _language), SoftwareName = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, GetwayProfile.SoftwareName.TextId, _language), SoftwareVersion = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, GetwayProfile.SoftwareVersion.TextId, _language) };
        }
        /// <summary>
        /// 参数记录
        /// </summary>
        private ParameterRecordProfile ParameterRecordInfo(ParameterRecordDataItem ParameterRecordXml)
        {
            // ConnectAmount, Index and Length are copied directly. Name and PortType are set only
            // when their attributes exist, so a record without them keeps the
            // ParameterRecordProfile defaults. The Name element itself is still required.
            ParameterRecordProfile parameterRecordProfile = new ParameterRecordProfile();
            parameterRecordProfile.ConnectAmount = ParameterRecordXml.Name.ConnectAmount;
            parameterRecordProfile.Index = ParameterRecordXml.Index;
            parameterRecordProfile.Length = ParameterRecordXml.Length;
            if (ParameterRecordXml.Name.TextId != null)
            {
                parameterRecordProfile.Name = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, ParameterRecordXml.Name.TextId, _language);
            }
            parameterRecordProfile.PortNum = ParameterRecordXml.Name.PortNum;
            if (ParameterRecordXml.Name.PortType != null)
            {
                parameterRecordProfile.PortType = (PortType)(Enum.Parse(typeof(PortType), ParameterRecordXml.Name.PortType));
            }
            parameterRecordProfile.Refs = new List<ParameterRefProfile>();
            // Refs keep their XML order, and each becomes a ParameterRefProfile through RefInfo.
            foreach (Ref RefXml in ParameterRecordXml.Ref)
            {
                parameterRecordProfile.Refs.Add(RefInfo(RefXml));
            }
            return parameterRecordProfile;
        }
        /// <summary>
        /// 参数Ref
        /// </summary>
        private ParameterRefProfile RefInfo(Ref XmlRef)
        {
            // Fields copy one to one from the XML Ref, and DataType is the only value parsed. The
            // Specified flags are not consulted, so an absent Is_IP_Address reads as false and an
            // absent Length as 1.
            ParameterRefProfile parameterRefProfile = new ParameterRefProfile();
            parameterRefProfile.AllowedValues = XmlRef.AllowedValues;
            parameterRefProfile.ByteOffset = XmlRef.ByteOffset;
            parameterRefProfile.Changeable = XmlRef.Changeable;
            parameterRefProfile.DataType = (ParameterRefType)(Enum.Parse(typeof(ParameterRefType), XmlRef.DataType));
            parameterRefProfile.DefaultValue = XmlRef.DefaultValue;
            parameterRefProfile.IsIPAddress = XmlRef.Is_IP_Address;
            parameterRefProfile.IsMACAddress = XmlRef.Is_MAC_Address;
            parameterRefProfile.Length = XmlRef.Length;
            parameterRefProfile.Name = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, XmlRef.TextId, _language);
            parameterRefProfile.Visible = XmlRef.Visible;
            List<Assign> assigns = new List<Assign>();
            // A null ValueItemTarget sets IsDropDownList false and leaves AssignList unset. An
            // empty string sets it true but also leaves AssignList unset. A non-empty ID sets it
            // true and always assigns a list, possibly an empty one.
            if (XmlRef.ValueItemTarget != null)
            {
                parameterRefProfile.IsDropDownList = true;
                if (!string.IsNullOrEmpty(XmlRef.ValueItemTarget))
                {
                    // A deferred query, evaluated once by Any and again by FirstOrDefault. When
                    // several value items share the ID, only the first is used.
                    var valueItems = GetwayProfile.ValueList.Where(m => m.ID.Equals(XmlRef.ValueItemTarget));
                    if (valueItems.Any())
                    {
                        var xmlAssign = valueItems.FirstOrDefault();
                        RefModel refManager = new RefModel(XmlRef, true, GetwayProfile, 1);
                        foreach (GetwayProfileValueItemAssign value in xmlAssign.Assignments)
                        {
                            // Only assignments whose Content string passes refManager.ValidValue
                            // are offered, each named by its TextId in the current language. For
                            // example, if ValidValue rejects one of three assignments, AssignList
                            // gets two entries.
                            if (refManager.ValidValue(value.Content.ToString()))
                            {
                                assigns.Add(new Assign
                                {
                                    AssinName = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, value.TextId, _language),
                                    Value = value.Content
                                });
                            }
                        }
                    }
                    // Assigned even when no value item matched, so the result is an empty list
                    // rather than null.
                    parameterRefProfile.AssignList = assigns;
                }

            }
            else
            {
                parameterRefProfile.IsDropDownList = false;
            }

            return parameterRefProfile;
        }
        /// <summary>
        /// 报文
        /// </summary>
        private CommandProfile CommandInfo(ProtocolCommand protocolCommandXml)
        {
            // Only CommandName, DataArea, IsRead, RelateAmount, CommandType (taken from CommandId)
            // and Refs are filled. The command's IsWrite and Length are not read here.
            CommandProfile commandProfile = new CommandProfile();
            commandProfile.CommandName = GetwayProfileHelper.GetwayTextIdValue(GetwayProfile, protocolCommandXml.TextId, _language);
            commandProfile.DataArea = protocolCommandXml.DataArea;
            commandProfile.IsRead = protocolCommandXml.IsRead;
            commandProfile.RelateAmount = protocolCommandXml.RelateAmount;
            commandProfile.CommandType = protocolCommandXml.CommandId;
            commandProfile.Refs = new List<ParameterRefProfile>();
            // A command's Refs are converted by the same RefInfo as record Refs, so drop-down
            // building and DataType parsing behave the same for both.
            foreach (Ref RefXml in protocolCommandXml.Ref)
            {
                commandProfile.Refs.Add(RefInfo(RefXml));
            }
            return commandProfile;
        }

        /// <summary>
        /// Public and not readonly, so any code can change this shared value for every user of the
        /// type. It names the GB2312 code page as a string.
        /// </summary>
        public static string Encoding = "GB2312";
    }
}
