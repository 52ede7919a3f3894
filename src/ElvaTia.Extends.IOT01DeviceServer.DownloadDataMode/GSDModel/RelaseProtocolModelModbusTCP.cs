using IDevicePart.Tools;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.ProfileService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    /// <summary>
    /// 发布协议模型 Modbus TCP: the protocol record, then 400 slots of
    /// command ID (1) + collection point index (2) + store type (2) + command data (command length)
    /// </summary>
    public class RelaseProtocolModelModbusTCP
    {
        public ParameterModel parameterModel;

        private List<byte[]> Slots = new List<byte[]>();

        bool IsBigEndian = false;

        GetwayProfile Profile = null;

        Protocol Protocol = null;

        public RelaseProtocolModelModbusTCP(GetwayProfile profile, int ProtocolID, GetwayProfileDevice DeviceGSD)
        {
            Profile = profile;
            Protocol = DeviceGSD.ReleaseProtocolList.First(item => item.ProtocolID == ProtocolID);
            // 大端小端
            IsBigEndian = Protocol.ModuleInfo.IsBigEndian;
            parameterModel = new ParameterModel(Profile, Protocol.VirtualSubmoduleList[0], IsBigEndian);
        }

        private int SlotLength
        {
            // Every slot is sized from CommandList[0]: ID 1 + index 2 + type 2 + command data. A
            // command length of 10 gives 15 bytes.
            get { return Protocol.CommandList[0].Length + 5; }
        }

        /// <summary>
        /// 生成一个命令, linked to the collection point at CollectCommandIndex (0: none)
        /// </summary>
        public void AddRelaseCommandMode(byte commandID, UInt16 CollectCommandIndex, string[] DataString, byte[] CollectCommandDataType)
        {
            // Each matching entry in CommandList adds its own slot, so repeated IDs in the profile
            // give repeated slots.
            foreach (var item in Protocol.CommandList)
            {
                if (item.CommandId == commandID)
                {
                    CommandModel commandModel = new CommandModel(Profile, item, IsBigEndian);
                    commandModel.SetRefModelsValue(DataString);

                    byte[] index = BitConverter.GetBytes(CollectCommandIndex);
                    byte[] slot = new byte[] { commandID };
                    slot = BytesToolsHelper.MyContat(slot, IsBigEndian ? index.Reverse().ToArray() : index);
                    slot = BytesToolsHelper.MyContat(slot, Fit(CollectCommandDataType, 2));
                    // The command data is not fitted on its own. The final fit cuts or pads the
                    // whole slot, so data longer than CommandList[0].Length loses its tail.
                    slot = BytesToolsHelper.MyContat(slot, commandModel.GetDataBytes);
                    Slots.Add(Fit(slot, SlotLength));
                }
            }
        }

        /// <summary>
        /// 下载数据: always the record length + 400 slots, unused slots zero
        /// </summary>
        public byte[] GetModbusTCPDatas
        {
            get
            {
                // Only the first record's length is reserved for the parameters, even if the
                // submodule lists more records.
                byte[] datas = Fit(parameterModel.DataBytes, Protocol.VirtualSubmoduleList[0].RecordDataList[0].Length);
                foreach (byte[] slot in Slots)
                {
                    datas = BytesToolsHelper.MyContat(datas, slot);
                }
                // The section is always the record plus 400 slots, for example 16 + 400 * 15 =
                // 6016. Slots past 400 are dropped and unused ones are zero.
                return Fit(datas, Protocol.VirtualSubmoduleList[0].RecordDataList[0].Length + 400 * SlotLength);
            }
        }

        /// <summary>
        /// 上传数据解析为发布协议
        /// </summary>
        public ReleaseProtocol GetModbusTCPProtocolStringData(UpReleaseMosbusTCPData upReleaseMosbusTCPData)
        {
            ReleaseProtocol releaseProtocol = new ReleaseProtocol();

            parameterModel.ParameterRecord(upReleaseMosbusTCPData.ProtocolParaData);
            releaseProtocol.Parameters = parameterModel.ParameterRecordString();

            foreach (var item in upReleaseMosbusTCPData.upRelaseModbusTCPCommandDatas)
            {
                ProtocolCommand command = Protocol.CommandList.FirstOrDefault(m => m.CommandId == item.CommandID);
                if (command == null)
                {
                    throw new Exception("上传的发布协议的命令与GSD不匹配");
                }
                releaseProtocol.Commands.Add(new CommandModel(Profile, command, IsBigEndian).SetRefModelsValueBytes(item));
            }

            releaseProtocol.ProtocolID = Protocol.ProtocolID;

            return releaseProtocol;
        }

        /// <summary>
        /// 截取或补零到 length 字节
        /// </summary>
        internal static byte[] Fit(byte[] bytes, int length)
        {
            // The padding is the target length minus the input length, clamped at zero, so a
            // longer input gets no padding and is only taken up to length.
            return BytesToolsHelper.MyContat(BytesToolsHelper.MyByteTakeSpecial(bytes, 0, length), new byte[Math.Max(0, length - bytes.Length)]);
        }
    }
}
