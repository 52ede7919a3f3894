/*
 * Builds one Iot01 collection protocol from raw uploaded bytes. The constructor picks the protocol
 * definition by ID from the device profile. GetCollectionProtocolStringData then decodes the
 * device parameter record and each command slot into string form. Each decoded command is also
 * kept in CommandS, so that list grows with every call and is never cleared.
 */
using IDevicePart.Tools;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.ProfileService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    /// <summary>
    /// 采集协议模型（非Iot01业务模型）
    /// </summary>
    class CollectprotocolModel
    {

        private List<CollectCommandMode> CommandS = new List<CollectCommandMode>();

        public List<CollectCommandMode> GetCommandS
        {
            get
            {
                return CommandS;
            }
        }

        public ParameterModel parameterModel;

        bool IsBigEndian = false;

        GetwayProfile Profile = null;

        Protocol Protocol = null;

        /// <summary>
        /// Only the first entry whose ProtocolID matches is used; if none matches, Protocol and
        /// parameterModel stay null.
        /// </summary>
        public CollectprotocolModel(GetwayProfile profile, int ProtocolID, GetwayProfileDevice DeviceGSD)
        {

            

            //根据协议Iot模块类型获取协议
            foreach (var item in DeviceGSD.CollectionProtocolList)
            {
                if (item.ProtocolID == ProtocolID)
                {
                    // 大端小端
                    IsBigEndian = item.ModuleInfo.IsBigEndian;

                    Profile = profile;

                    Protocol = item;

                    // The parameter model always reads the first virtual submodule of the matched
                    // protocol.
                    parameterModel = new ParameterModel(Profile,
                         item.VirtualSubmoduleList[0],item.ModuleInfo.IsBigEndian);

                   

                    break;
                }
                
            }
           
        }


        /// <summary>
        /// 生成一个命令
        /// </summary>
        /// <param name="commandID">命令ID</param>
        /// <param name="Index">数据存储索引</param>
        /// <param name="DataString">多个参数数据</param>
        public void AddCollectCommandMode(ushort commandID, ushort Index, string[] DataString)
        {
            // Every command with the given ID is added, not just the first; an ID with no match
            // adds nothing and raises no error.
            foreach (var item in Protocol.CommandList)
            {
                if (item.CommandId == commandID)
                {
                    CollectCommandMode collectCommandMode = new CollectCommandMode(Profile, item, IsBigEndian, Index);

                    collectCommandMode.SetRefModelsValue(DataString);

                    CommandS.Add(collectCommandMode);
                }
            }
        }

        public ElvaTia.Extends.Iot01.Device.CollectionCommand  AddCollectCommandModeByDatas(UpCollectionCommandData Datas)
        {
            foreach (var item in Protocol.CommandList)
            {
                if (item.CommandId == Datas.CommandID  )
                {

                    // For big-endian protocols the two index bytes are reversed before
                    // BitConverter reads them, e.g. {0x00,0x05} becomes 5 on a little-endian host.
                    CollectCommandMode collectCommandMode = new CollectCommandMode(Profile,
                       item, IsBigEndian,BitConverter.ToUInt16(IsBigEndian ? Datas.CommandIndex.Reverse().ToArray() : Datas.CommandIndex,0));

                    ElvaTia.Extends.Iot01.Device.CollectionCommand collectionCommand =
                    collectCommandMode.SetRefModelsValueBytes(Datas);

                    CommandS.Add(collectCommandMode);


                    return collectionCommand;
                }
            }
            // Reached only when no command in the protocol has the uploaded CommandID.
            throw new Exception("上传的采集协议的命令与GSD不匹配");
        }

        public ElvaTia.Extends.Iot01.Device.CollectionProtocol GetCollectionProtocolStringData(UpCollectionDeviceData upCollectionDeviceData)
        {
            CollectionProtocol collectionProtocol =
            new CollectionProtocol();

            // ParameterRecord must run before ParameterRecordString so the strings reflect these
            // bytes.
            parameterModel.ParameterRecord(upCollectionDeviceData.DeviceParaData);

            collectionProtocol.Parameters = parameterModel.ParameterRecordString();

            foreach (var item in upCollectionDeviceData.upCollectionCommandDatas)
            {
             // Commands keep the order of upCollectionCommandDatas; any unmatched ID aborts the
             // whole protocol with the exception above.
             collectionProtocol.Commands.Add(AddCollectCommandModeByDatas(item));
            }

            collectionProtocol.ProtocolID = Protocol.ProtocolID;
           

            return collectionProtocol;
        }
    }

}
