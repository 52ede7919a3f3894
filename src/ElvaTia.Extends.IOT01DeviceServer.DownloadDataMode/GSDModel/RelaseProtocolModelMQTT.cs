using IDevicePart.Tools;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.ProfileService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    /// <summary>
    /// 发布命令关联的采集点
    /// </summary>
    public class CollectCommandInfo
    {
        public UInt16 CollectCommandIndex;
        public byte[] CollectCommandDataPointName = new byte[20];
        public byte[] CollectCommandDataType = new byte[2];
    }

    /// <summary>
    /// 发布协议模型 MQTT: the protocol records, 2 bytes (0), then 10 slots for each of the protocol's two
    /// commands: command ID (1) + command data (command length) + 1 byte (0) + RelateAmount entries of
    /// collection point index (2) + point name (20) + store type (2)
    /// </summary>
    public class RelaseProtocolModelMQTT
    {
        public ParameterModel parameterModel;

        /// <summary>
        /// 每种命令的槽: [0] for CommandList[0], [1] for CommandList[1]
        /// </summary>
        private List<byte[]>[] Slots = new List<byte[]>[] { new List<byte[]>(), new List<byte[]>() };

        /// <summary>
        /// Indexed by command position: [0] belongs to CommandList[0] and [1] to CommandList[1],
        /// the same as Slots.
        /// </summary>
        private int[] RelateAmounts;

        bool IsBigEndian = false;

        GetwayProfile Profile = null;

        Protocol Protocol = null;

        /// <param name="RelateAmount1">关联采集点数 of CommandList[1]</param>
        /// <param name="RelateAmount0">关联采集点数 of CommandList[0]</param>
        public RelaseProtocolModelMQTT(GetwayProfile profile, int ProtocolID, GetwayProfileDevice DeviceGSD, int RelateAmount1, int RelateAmount0)
        {
            Profile = profile;
            Protocol = DeviceGSD.ReleaseProtocolList.First(item => item.ProtocolID == ProtocolID);
            // 大端小端
            IsBigEndian = Protocol.ModuleInfo.IsBigEndian;
            // The constructor takes the amounts in the order (1, 0). They are stored in list order
            // so that RelateAmounts[k] pairs with CommandList[k] and Slots[k].
            RelateAmounts = new int[] { RelateAmount0, RelateAmount1 };
            parameterModel = new ParameterModel(Profile, Protocol.VirtualSubmoduleList[0], IsBigEndian);
        }

        private int SlotLength(int k)
        {
            // Slot length is the ID byte, the command data, one extra byte, then 24 bytes per
            // linked point (index 2 + name 20 + type 2). With a command length of 10 and a
            // RelateAmount of 3 this gives 10 + 2 + 72 = 84 bytes.
            return Protocol.CommandList[k].Length + 2 + 24 * RelateAmounts[k];
        }

        /// <summary>
        /// 生成一个命令 with its linked collection points, at most RelateAmount of them
        /// </summary>
        public void AddRelaseCommandMode(byte commandID, List<CollectCommandInfo> collectCommandInfos, string[] DataString)
        {
            // Only the first two commands are checked. A commandID that matches neither adds
            // nothing, and an ID that matches both adds a slot to each.
            for (int k = 0; k < 2; k++)
            {
                ProtocolCommand item = Protocol.CommandList[k];
                if (item.CommandId == commandID)
                {
                    CommandModel commandModel = new CommandModel(Profile, item, IsBigEndian);
                    commandModel.SetRefModelsValue(DataString);

                    byte[] slot = new byte[] { commandID };
                    // The command data is cut or zero-padded to the command length, so the point
                    // entries always start at the same offset.
                    slot = BytesToolsHelper.MyContat(slot, RelaseProtocolModelModbusTCP.Fit(commandModel.GetDataBytes, item.Length));
                    slot = BytesToolsHelper.MyContat(slot, new byte[1]);
                    foreach (CollectCommandInfo info in collectCommandInfos)
                    {
                        byte[] index = BitConverter.GetBytes(info.CollectCommandIndex);
                        // The index is reversed for big-endian devices so that it follows the same
                        // byte order as the other fields.
                        slot = BytesToolsHelper.MyContat(slot, IsBigEndian ? index.Reverse().ToArray() : index);
                        slot = BytesToolsHelper.MyContat(slot, RelaseProtocolModelModbusTCP.Fit(info.CollectCommandDataPointName, 20));
                        slot = BytesToolsHelper.MyContat(slot, RelaseProtocolModelModbusTCP.Fit(info.CollectCommandDataType, 2));
                    }
                    // The final fit zero-fills unused point entries. Any points beyond
                    // RelateAmount are cut off here.
                    Slots[k].Add(RelaseProtocolModelModbusTCP.Fit(slot, SlotLength(k)));
                }
            }
        }

        /// <summary>
        /// 下载数据: always the records + 2 + 10 slots of each command, unused slots zero
        /// </summary>
        public byte[] GetMQTTDatas
        {
            get
            {
                int recordsLength = Protocol.VirtualSubmoduleList[0].RecordDataList.Sum(m => m.Length);
                // The parameter bytes are fitted to the sum of all records plus 2, so the two
                // bytes after the records are zero unless the parameter bytes are longer.
                byte[] datas = RelaseProtocolModelModbusTCP.Fit(parameterModel.DataBytes, recordsLength + 2);
                for (int k = 0; k < 2; k++)
                {
                    byte[] block = new byte[0];
                    foreach (byte[] slot in Slots[k])
                    {
                        block = BytesToolsHelper.MyContat(block, slot);
                    }
                    // Each command block is fixed at 10 slots, for example 10 * 84 = 840 bytes.
                    // Slots past the tenth are dropped and unused ones stay zero.
                    datas = BytesToolsHelper.MyContat(datas, RelaseProtocolModelModbusTCP.Fit(block, 10 * SlotLength(k)));
                }
                return datas;
            }
        }

        /// <summary>
        /// 上传数据解析为发布协议
        /// </summary>
        public ReleaseProtocol GetMQTTProtocolStringData(UpReleaseMQTTData upReleaseMQTTData)
        {
            ReleaseProtocol releaseProtocol = new ReleaseProtocol();

            parameterModel.ParameterRecord(upReleaseMQTTData.ProtocolParaData);
            releaseProtocol.Parameters = parameterModel.ParameterRecordString();

            foreach (var item in upReleaseMQTTData.upRelaseMQTTCommandDatas)
            {
                // The lookup searches the whole CommandList, not only the first two commands used
                // on download.
                ProtocolCommand command = Protocol.CommandList.FirstOrDefault(m => m.CommandId == item.CommandID);
                if (command == null)
                {
                    // An uploaded command ID that is not in the profile stops the whole parse.
                    throw new Exception("上传的发布协议的命令与GSD不匹配");
                }
                releaseProtocol.Commands.Add(new CommandModel(Profile, command, IsBigEndian).SetRefModelsValueBytes(item));
            }

            releaseProtocol.ProtocolID = Protocol.ProtocolID;

            return releaseProtocol;
        }
    }
}
