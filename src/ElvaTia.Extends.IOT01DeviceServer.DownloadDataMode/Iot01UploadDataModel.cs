/*
 * Decodes a device's downloaded configuration image into an Iot01Device. The constructor loads the
 * gateway profile and finds the device by module ident number. It cuts the image into four
 * consecutive areas, with sizes computed from the profile: parameters, collection slots, ModbusTCP
 * release slots and MQTT release slots. Slots whose first byte is 0 or 255 are skipped as empty,
 * and occupied ones are copied into the small holder classes at the end of the file. Collection
 * commands are grouped by identical device data, and each group and release protocol is turned
 * into string form on Iot01Device, all within the constructor.
 */
using IDevicePart.Tools;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel;
using ElvaTia.Extends.ProfileService;
using System.Collections.Generic;
using System.Linq;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode
{
    /// <summary>
    /// 全局主数据管理类
    /// </summary>
    public class Iot01UploadDataModel
    {   
        /// <summary>
        /// Keeps the full configuration image passed to the constructor; every area below is sliced
        /// from it.
        /// </summary>
        public byte[] datas = new byte[0];

        public byte[] Datas;

        /// <summary>
        /// IDevice Iot01模式下下载数据
        /// </summary>
        public Iot01Device Iot01Device = new Iot01Device();

        private Iot01Device iot01Device = new Iot01Device();

        private ParameterModel parameterModel = null;
        GetwayProfile Profile;
        GetwayProfileDevice DeviceProfile;

        public byte[] ParaDatas = new byte[0];
        public byte[] CollectDatas = new byte[0];
        


        List<CollectprotocolModel> CollectProtocolModels = new List<CollectprotocolModel>();

        public byte[] RelaseDatasModbusTCP = new byte[0];

        public byte[] EnableModbusTCP = new byte[0];

        public byte[] RelaseDatasMQTT = new byte[0];

        public byte[] EnableMQTT = new byte[0];

        /// <summary>
        /// Bytes in one collection slot: the device record length plus the command length plus 3
        /// for the ID byte and the two index bytes.
        /// </summary>
        public int OneCollectDatasLength = 0;

        List<CollectingCommandInfo> CollectingCommandInfoS = new List<CollectingCommandInfo>();

        /// <summary>
        /// 分析IIot文件，加载数据模型
        /// </summary>
        /// <param name="ConfigData">数据</param>
        /// <param name="DeviceID">ID</param>
        public Iot01UploadDataModel(byte[] ConfigData, uint DeviceID)
        {
            datas = ConfigData;

            ProfileService.ProfileService profileService = new ProfileService.ProfileService();

            Profile = profileService.GetwayProfile;

            // Takes the first device whose ModuleIdentNumber equals DeviceID; with no match
            // DeviceProfile stays null and the length computation below throws
            // NullReferenceException.
            foreach (var item in Profile.DeviceList)
            {
                if (item.ModuleIdentNumber == DeviceID)
                {
                    DeviceProfile = item;
                    break;
                }

            }

            // Only the first collection protocol, with its first submodule, record and command,
            // sizes the slots; e.g. a 10-byte record and a 20-byte command give 33-byte slots.
            OneCollectDatasLength = DeviceProfile.CollectionProtocolList[0].VirtualSubmoduleList[0].RecordDataList[0].Length
                + DeviceProfile.CollectionProtocolList[0].CommandList[0].Length + 3;

            parameterModel = new ParameterModel(Profile, DeviceProfile.InterfaceBasicParameterInfo.VirtualSubmoduleList[0], DeviceProfile.ModuleInfo.IsBigEndian);


            int parasLength = 0;

            // The parameter area length is the sum of all records in the first interface
            // submodule, unlike the collection slot, which uses only the first record.
            foreach (var item in DeviceProfile.InterfaceBasicParameterInfo.VirtualSubmoduleList[0].RecordDataList)
            {
                parasLength += item.Length;
            }

            //输出数据包拆分开
            ParaDatas = BytesToolsHelper.MyByteTakeSpecial(datas, 4, parasLength);

            // The collection area always spans 200 slots, e.g. 200 * 33 = 6600 bytes.
            int collectDatasLength = 200 * OneCollectDatasLength;

            // Two bytes between the parameter area and the collection area are skipped, as are the
            // first four bytes of the image before the parameters.
            CollectDatas = BytesToolsHelper.MyByteTakeSpecial(datas, 4 + ParaDatas.Length + 2, collectDatasLength);

            // ModbusTCP area: the first release protocol's first record, followed by 400 slots of
            // the command length plus 5 header bytes each.
            int modbusTCPDataSize = DeviceProfile.ReleaseProtocolList[0].VirtualSubmoduleList[0].RecordDataList[0].Length +
                400 * (DeviceProfile.ReleaseProtocolList[0].CommandList[0].Length + 5);

            RelaseDatasModbusTCP = BytesToolsHelper.MyByteTakeSpecial(datas, 4 + ParaDatas.Length + 2 + CollectDatas.Length, modbusTCPDataSize);

            int MQTTDataCount = 0;

            foreach (var item in DeviceProfile.ReleaseProtocolList[1].VirtualSubmoduleList[0].RecordDataList)
            {
                MQTTDataCount+= (item.Length);

            }

            // MQTT command area: ten slots of the first command, then ten of the second, each slot
            // being its command length plus 2 plus 24 bytes per related point.
            int encapsulationCmdDatalength = 10 * (DeviceProfile.ReleaseProtocolList[1].CommandList[0].Length + 2 + 24 * DeviceProfile.ReleaseProtocolList[1].CommandList[0].RelateAmount)
                + 10 * (DeviceProfile.ReleaseProtocolList[1].CommandList[1].Length + 2 + 24 * DeviceProfile.ReleaseProtocolList[1].CommandList[1].RelateAmount);

            // The MQTT area starts right after the ModbusTCP area and has 2 extra bytes after its
            // records, matching the start of j used when decoding.
            RelaseDatasMQTT = BytesToolsHelper.MyByteTakeSpecial(datas, 4 + ParaDatas.Length + 2 + CollectDatas.Length + RelaseDatasModbusTCP.Length, MQTTDataCount + 2 + encapsulationCmdDatalength);


            #region    数据解析，划分   
            #region    采集协议转换
            List<UpCollectionDeviceData> upCollectionDeviceDatas = new List<UpCollectionDeviceData>();

            UpReleaseMosbusTCPData upRelaseMosbusTCPDatas = new UpReleaseMosbusTCPData();

            UpReleaseMQTTData upRelaseMQTTDatas = new UpReleaseMQTTData();


            #region   采集指令转换为数据模型下载到谁
            int deviceRecordLength = DeviceProfile.CollectionProtocolList[0].VirtualSubmoduleList[0].RecordDataList[0].Length;
            int commandLength = DeviceProfile.CollectionProtocolList[0].CommandList[0].Length;

            List<UpCollectionCommandData> CollectUploadCommands = new List<UpCollectionCommandData>();

            // 每个采集配置数据
            byte[] dataBuffer = new byte[0];

            // Integer division ignores a trailing partial slot.
            for (int i = 0; i < CollectDatas.Length / OneCollectDatasLength; i++)
            {
                dataBuffer = BytesToolsHelper.MyByteTakeSpecial(CollectDatas, i * OneCollectDatasLength, OneCollectDatasLength);

                // A first byte of 0 or 255 marks an empty slot, so only occupied slots become
                // commands.
                if (dataBuffer[0] != 0 && dataBuffer[0] != 255)
                {
                    UpCollectionCommandData upCollectionCommand = new UpCollectionCommandData();

                    upCollectionCommand.CommandID = dataBuffer[0];

                    // Slot layout: byte 0 is the command ID, bytes 1-2 the storage index in
                    // protocol byte order, then the device record, then the command parameters.
                    upCollectionCommand.CommandIndex = BytesToolsHelper.MyByteTakeSpecial(dataBuffer, 1, 2);

                    upCollectionCommand.ItDeviceData = BytesToolsHelper.MyByteTakeSpecial(dataBuffer, 3, deviceRecordLength);

                    upCollectionCommand.CommandParaData = BytesToolsHelper.MyByteTakeSpecial(dataBuffer, 3 + deviceRecordLength, commandLength);

                    CollectUploadCommands.Add(upCollectionCommand);
                }

            }

            // 分装数据
            foreach (var item in CollectUploadCommands)
            {
                // Groups commands by byte-equal device data and keeps first-seen order: data A, B,
                // A give the groups [A: 1st, 3rd] and [B: 2nd].
                if (upCollectionDeviceDatas.Count == 0)
                {
                    UpCollectionDeviceData device = new UpCollectionDeviceData();
                    device.DeviceParaData = item.ItDeviceData;
                    device.upCollectionCommandDatas.Add(item);
                    upCollectionDeviceDatas.Add(device);
                }
                else
                {
                    // i runs one past the last group; reaching i == Count means no group matched,
                    // so a new group is appended, the same as in the empty-list branch above.
                    for (int i = 0; i <= upCollectionDeviceDatas.Count; i++)
                    {
                        if (i == upCollectionDeviceDatas.Count)
                        {

                            UpCollectionDeviceData device = new UpCollectionDeviceData();
                            device.DeviceParaData = item.ItDeviceData;
                            device.upCollectionCommandDatas.Add(item);
                            upCollectionDeviceDatas.Add(device);
                            break;
                        }

                        if (BytesToolsHelper.ByteEquals(upCollectionDeviceDatas[i].DeviceParaData, item.ItDeviceData))
                        {
                            upCollectionDeviceDatas[i].upCollectionCommandDatas.Add(item);
                            break;
                        }
                    }

                }
            }

            #endregion
            #endregion


            #region    输出协议ModbusTCP转换
            int modbusTCPRecordLength = DeviceProfile.ReleaseProtocolList[0].VirtualSubmoduleList[0].RecordDataList[0].Length;
            //数据模型长度

            int slotLength = DeviceProfile.ReleaseProtocolList[0].CommandList[0].Length+5;

            // 数据模型
            upRelaseMosbusTCPDatas.ProtocolParaData = BytesToolsHelper.MyByteTakeSpecial(RelaseDatasModbusTCP, 0, modbusTCPRecordLength);

            // Slots follow the protocol record, and their count is the remaining length divided by
            // the slot size, ignoring any partial tail.
            for (int i =0; i < (RelaseDatasModbusTCP.Length - modbusTCPRecordLength)/ slotLength; i++)
            {
                // A command object is created for every slot but added only when the slot is
                // occupied.
                UpReleaseModbusTCPCommandData command = new UpReleaseModbusTCPCommandData();

                byte[] slot = BytesToolsHelper.MyByteTakeSpecial(RelaseDatasModbusTCP, i * slotLength + modbusTCPRecordLength, slotLength);

                if (slot[0] != 0 && slot[0] != 255)
                {

                    command.CommandID = slot[0];

                    // ModbusTCP slot layout: byte 0 is the command ID, bytes 1-2 the collection
                    // point index, bytes 3-4 are not read here, and the parameters run from byte 5
                    // to the end.
                    command.CollestionPointIndex = BytesToolsHelper.MyByteTakeSpecial(slot, 1, 2);

                    command.CommandParaData = BytesToolsHelper.MyByteTakeSpecial(slot, 5, slot.Length - 5);

                    upRelaseMosbusTCPDatas.upRelaseModbusTCPCommandDatas.Add(command);

                }
            }


            #endregion

            #region    输出协议MQTT转换

            // 配置协议数据模板长度
            int mqttRecordsLength = 0;


            // Record lengths are summed across all records, matching the MQTTDataCount used to
            // size the area.
            foreach (var item in DeviceProfile.ReleaseProtocolList[1].VirtualSubmoduleList[0].RecordDataList)
            {
                mqttRecordsLength = item.Length + mqttRecordsLength;
            }

            upRelaseMQTTDatas.ProtocolParaData = BytesToolsHelper.MyByteTakeSpecial(RelaseDatasMQTT, 0, mqttRecordsLength);


            int relateAmount = DeviceProfile.ReleaseProtocolList[1].CommandList[0].RelateAmount;
            // 数据长度
            int datalength =DeviceProfile.ReleaseProtocolList[1].CommandList[0].Length +2+ relateAmount * 24;

            // Command slots start after the records plus 2 bytes.
            int j =mqttRecordsLength +2;

            // Exactly ten slots of the first MQTT command; j advances by datalength whether or not
            // a slot is occupied.
            for (int i = 0; i < 10; i++)
            {
                byte[] slot = BytesToolsHelper.MyByteTakeSpecial(RelaseDatasMQTT, j, datalength);

                if (slot[0] != 0 && slot[0] != 255)
                {
                    UpReleaseMQTTCommandData UpReleaseMQTT = new UpReleaseMQTTCommandData();

                    UpReleaseMQTT.CommandID = slot[0];

                    // MQTT slot layout: byte 0 is the command ID, bytes 1 to Length the
                    // parameters, one byte at Length+1 is not read, and 24-byte point entries
                    // begin at Length+2.
                    UpReleaseMQTT.CommandParaData = BytesToolsHelper.MyByteTakeSpecial(slot, 1,
                        DeviceProfile.ReleaseProtocolList[1].CommandList[0].Length);

                    int pointsOffset = DeviceProfile.ReleaseProtocolList[1].CommandList[0].Length+1+1;

                    for (int ik = 0; ik < relateAmount; ik++)
                    {
                        byte[] pointEntry = BytesToolsHelper.MyByteTakeSpecial(slot, pointsOffset+24*ik, 24);
                        // A point entry counts only if either of its first two bytes is non-zero;
                        // those two bytes are kept as the point index, and the other 22 are not
                        // read.
                        if(pointEntry[0]!=0|pointEntry[1]!=0)
                        {
                            UpReleaseMQTT.CollestionPointIndexList.Add(BytesToolsHelper.
                                MyByteTakeSpecial(pointEntry,0,2));

                        }
                    }

                    upRelaseMQTTDatas.upRelaseMQTTCommandDatas.Add(UpReleaseMQTT);
                }
                j = j + datalength;
            }

            // Start of the second block of ten slots, directly after the first block.
            j = mqttRecordsLength + 2+datalength*10; 


            #region    MQTT状态
            // The second command's RelateAmount and length size these slots, which are decoded the
            // same way.
            relateAmount = DeviceProfile.ReleaseProtocolList[1].CommandList[1].RelateAmount;
            // 数据长度
            datalength = DeviceProfile.ReleaseProtocolList[1].CommandList[1].Length + 2 + relateAmount * 24;
            

            for (int i = 0; i < 10; i++)
            {
                byte[] slot = BytesToolsHelper.MyByteTakeSpecial(RelaseDatasMQTT, j, datalength);

                if (slot[0] != 0 && slot[0] != 255)
                {
                    UpReleaseMQTTCommandData UpReleaseMQTT = new UpReleaseMQTTCommandData();

                    UpReleaseMQTT.CommandID = slot[0];


                    UpReleaseMQTT.CommandParaData = BytesToolsHelper.MyByteTakeSpecial(slot, 1,
                        DeviceProfile.ReleaseProtocolList[1].CommandList[1].Length);

                    int pointsOffset = DeviceProfile.ReleaseProtocolList[1].CommandList[1].Length+1+1;

                    for (int ik = 0; ik < relateAmount; ik++)
                    {
                        byte[] pointEntry = BytesToolsHelper.MyByteTakeSpecial(slot, pointsOffset + 24 * ik, 24);
                        if (pointEntry[0] != 0 | pointEntry[1] != 0)
                        {
                            UpReleaseMQTT.CollestionPointIndexList.Add(BytesToolsHelper.
                                MyByteTakeSpecial(pointEntry, 0, 2));

                        }
                    }


                    upRelaseMQTTDatas.upRelaseMQTTCommandDatas.Add(UpReleaseMQTT);

                }

                j = j + datalength;

            }
            #endregion

            #endregion



            #endregion


            #region            Ioi协议建立
            // Assembly order: device ID and parameter strings first, then one collection protocol
            // per device-data group, then at most one ModbusTCP and one MQTT release protocol.
            Iot01Device.DeviceId = DeviceID;

            ParameterModel parameterModel1 = new ParameterModel(Profile, DeviceProfile.InterfaceBasicParameterInfo.VirtualSubmoduleList[0],DeviceProfile.ModuleInfo.IsBigEndian);
            // ParameterRecord must precede ParameterRecordString, which renders the bytes just
            // loaded.
            parameterModel1.ParameterRecord(ParaDatas);
            Iot01Device.Parameters =parameterModel1.ParameterRecordString();
            Ref[] collectRecordRefs = DeviceProfile.CollectionProtocolList[0].VirtualSubmoduleList[0].RecordDataList[0].Ref;

            // If the profile record has no "T_ProtocolName" ref, FirstOrDefault returns null and
            // reading ByteOffset throws.
            int protocolNameOffset = collectRecordRefs.Where(_ref => _ref.TextId == "T_ProtocolName").FirstOrDefault().ByteOffset;


            // The list is created locally and so is never null here; with no occupied collection
            // slots this block is skipped.
            if (upCollectionDeviceDatas != null && upCollectionDeviceDatas.Count > 0)
            {
                foreach (var item in upCollectionDeviceDatas)
                {
                    // The protocol ID is the single device-data byte at the T_ProtocolName ref
                    // offset, so each group can select a different collection protocol; a new
                    // model per group keeps their command lists apart.
                    CollectprotocolModel collectprotocolModel = new CollectprotocolModel(Profile,
                       item.DeviceParaData[protocolNameOffset],DeviceProfile);

                    Iot01Device.CollectionProtocolList.Add(collectprotocolModel.
                        GetCollectionProtocolStringData(item));
                }
            }


            // Added only when at least one ModbusTCP slot was occupied, with the fixed protocol ID
            // 1.
            if (upRelaseMosbusTCPDatas.upRelaseModbusTCPCommandDatas.Count()>0)
            {
                RelaseProtocolModelModbusTCP relaseProtocolModelModbusTCP = new RelaseProtocolModelModbusTCP(Profile, 1, DeviceProfile);
                Iot01Device.ReleaseProtocolList.Add(relaseProtocolModelModbusTCP.GetModbusTCPProtocolStringData(upRelaseMosbusTCPDatas));
            }


            if (upRelaseMQTTDatas.upRelaseMQTTCommandDatas.Count()>0)
            {
                // Passed the fixed protocol ID 2 and the RelateAmount of the second command before
                // that of the first.
                RelaseProtocolModelMQTT relaseProtocolModelMQTT = new RelaseProtocolModelMQTT(Profile, 2, DeviceProfile,
                    DeviceProfile.ReleaseProtocolList[1].CommandList[1].RelateAmount, DeviceProfile.ReleaseProtocolList[1].CommandList[0].RelateAmount);

                Iot01Device.ReleaseProtocolList.Add(relaseProtocolModelMQTT.GetMQTTProtocolStringData(upRelaseMQTTDatas));
            }




            #endregion

        }


    }

    /// <summary>
    /// One group of collection commands that share byte-equal device record data, held once in
    /// DeviceParaData.
    /// </summary>
    public class UpCollectionDeviceData
    {
        public byte[] DeviceParaData = new byte[0];

        public List<UpCollectionCommandData> upCollectionCommandDatas = new List<UpCollectionCommandData>();
    }

    /// <summary>
    /// Raw bytes of one occupied collection slot, split into its fields.
    /// </summary>
    public class UpCollectionCommandData
    {
        public byte CommandID;

        // 采集业务ID
        public byte[] CommandIndex = new byte[0];

        /// <summary>
        /// Device record bytes of the slot, compared byte for byte to group the commands.
        /// </summary>
        public byte[] ItDeviceData = new byte[0];

        public byte[] CommandParaData = new byte[0];
    }

    /// <summary>
    /// Raw ModbusTCP release area: the protocol record bytes and each occupied command slot.
    /// </summary>
    public class UpReleaseMosbusTCPData
    {
        /// <summary>
        /// 输出协议参数数据
        /// </summary>
        public byte[] ProtocolParaData = new byte[0];

        /// <summary>
        /// 输出指令数据
        /// </summary>
        public List<UpReleaseModbusTCPCommandData> upRelaseModbusTCPCommandDatas = new List<UpReleaseModbusTCPCommandData>();
    }

    /// <summary>
    /// One occupied ModbusTCP slot; CollestionPointIndex keeps its two bytes in protocol byte order
    /// for CommandModel to decode.
    /// </summary>
    public class UpReleaseModbusTCPCommandData
    {
        public byte CommandID;

        /// <summary>
        /// 采集点ID
        /// </summary>
        public byte[] CollestionPointIndex = new byte[0];

        public byte[] StoreType = new byte[0];

        public byte[] CommandParaData = new byte[0];
    }

    /// <summary>
    /// Raw MQTT release area: the protocol record bytes and the occupied command slots of both
    /// commands, the first command's slots first.
    /// </summary>
    public class UpReleaseMQTTData
    {
        /// <summary>
        /// 输出协议参数数据
        /// </summary>
        public byte[] ProtocolParaData = new byte[0];

        /// <summary>
        /// 输出指令数据
        /// </summary>
        public List<UpReleaseMQTTCommandData> upRelaseMQTTCommandDatas = new List<UpReleaseMQTTCommandData>();
    }

    /// <summary>
    /// One occupied MQTT slot; each list entry is the two-byte index of a non-empty point entry, in
    /// slot order.
    /// </summary>
    public class UpReleaseMQTTCommandData
    {
        public byte CommandID;

        /// <summary>
        /// 采集点ID
        /// </summary>
        public List<byte[]> CollestionPointIndexList = new List<byte[]>();

        public byte[] CommandParaData = new byte[0];

    }
}
