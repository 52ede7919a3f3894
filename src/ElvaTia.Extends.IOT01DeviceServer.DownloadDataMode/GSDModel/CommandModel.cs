/*
 * Models one protocol command as a list of RefModel fields built from the command's Ref
 * definitions and sorted by byte offset. Values enter either as strings through SetRefModelsValue
 * or as a raw parameter byte block through the SetRefModelsValueBytes overloads. Those overloads
 * cut the block into consecutive per-field slices and return collection or release results holding
 * each field's DatasText. GetDataBytes joins the fields' Datas back into bytes in RefNum order.
 */
using ElvaTia.Extends.ProfileService;
using System.Collections.Generic;
using System.Linq;
using ElvaTia.Extends.Iot01.Device;
using System;
using IDevicePart.Tools;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    public class CommandModel
    {
        /// <summary>
        /// Ref ref数据模型
        /// </summary>
        public List<RefModel> refModels = new List<RefModel>();

        private GetwayProfile profile;

        private ProtocolCommand protocolCommand;

        private bool IsBigEndian = false;

        public CommandModel(GetwayProfile Profile, ProtocolCommand Command,bool isBigEndian)
        {
            profile = Profile;

            IsBigEndian = isBigEndian;

            protocolCommand = Command;

            // 转为RefModel
            foreach (var item in Command.Ref.OrderBy(a=>a.ByteOffset))
            {
                // The fourth argument is the position in Ref sorted by byte offset, so the first
                // field gets 0, the next 1, and so on.
                refModels.Add(new RefModel(item, IsBigEndian, profile,refModels.Count));
            }

            // Re-sorted by the RefModel's own ByteOffset; all setters below index refModels in
            // this order.
            refModels = refModels.OrderBy(a => a.ByteOffset).ToList();
        }


        public void SetRefModelsValue(string[] values)
        {
            // values[i] goes to the i-th field in offset order; fewer values leave the remaining
            // fields untouched, and more values than fields throw ArgumentOutOfRangeException.
            for (int i = 0; i < values.Count(); i++)
            {
               refModels[i].DatasText = values[i];
            }

        }

        public byte[] GetDataBytes
        {
            get
            {
                // Starts empty, so a command with no fields yields a zero-length array.
                byte[] buffer = new byte[0];

                foreach (var item in refModels.OrderBy(a => a.RefNum))
                {
                 buffer = BytesToolsHelper.MyContat(buffer, item.Datas);


                }

                return buffer;
            }
        }

        #region    将命令数据解析到模型中
        /// <summary>
        /// 通过命令发送解析
        /// </summary>
        /// <param name="values">命令byte数据组</param>
        public  ElvaTia.Extends.Iot01.Device.CollectionCommand SetRefModelsValueBytes(UpCollectionCommandData values)
        {
            CollectionCommand collectionCommand = new CollectionCommand();
           
            int offset = 0;

            // Fields are sliced back to back from CommandParaData: lengths 2, 4 and 1 read from
            // offsets 0, 2 and 6.
            for (int i = 0; i < refModels.Count; i++)
            {
                refModels[i].Datas = BytesToolsHelper.MyByteTakeSpecial(
                    values.CommandParaData, offset, refModels[i].BytedatasLength);

                offset += refModels[i].BytedatasLength;
            }

            // CommandType carries the protocol's numeric command ID as text, while CommandId holds
            // the uploaded storage index.
            collectionCommand.CommandType = protocolCommand.CommandId.ToString();

            // The command index is in the protocol's byte order, as CollectCommandMode writes it.
            collectionCommand.CommandId = BitConverter.ToInt16(IsBigEndian ? values.CommandIndex.Reverse().ToArray() : values.CommandIndex,0);


            // Collects each field's DatasText after its Datas was set above, keeping offset order.
            string[] refV = new string[refModels.Count];

            for (int i = 0; i < refModels.Count; i++)
            {
                refV[i] = refModels[i].DatasText;
            }

            // One string array per command, with one entry per field.
            collectionCommand.Parameters.Add(refV);

            return collectionCommand;
        }

        public ReleaseCommand SetRefModelsValueBytes(UpReleaseModbusTCPCommandData values)
        {
            ReleaseCommand releaseCommand = new ReleaseCommand();

            int offset = 0;

            for (int i = 0; i < refModels.Count; i++)
            {
                refModels[i].Datas = BytesToolsHelper.MyByteTakeSpecial(
                    values.CommandParaData, offset, refModels[i].BytedatasLength);

                offset += refModels[i].BytedatasLength;
            }

            releaseCommand.CommandType = protocolCommand.CommandId.ToString();


            // The reversed array is written back into values, so after the call
            // CollestionPointIndex holds the reversed bytes, and a second call would reverse it
            // again.
            values.CollestionPointIndex = IsBigEndian ?
                values.CollestionPointIndex.Reverse().ToArray() : values.CollestionPointIndex;

            // Read as a signed Int16, so an index of 0x8000 or above comes out negative.
            releaseCommand.CollectionCommandIds .Add ( BitConverter.ToInt16( values.CollestionPointIndex  ,0));

            string[] refV = new string[refModels.Count];

            for (int i = 0; i < refModels.Count; i++)
            {
                refV[i] = refModels[i].DatasText;
            }

            releaseCommand.Parameters.Add(refV);

            return releaseCommand;
        }

        public ReleaseCommand SetRefModelsValueBytes(UpReleaseMQTTCommandData values)
        {
            ReleaseCommand releaseCommand = new ReleaseCommand();

            int offset = 0;

            for (int i = 0; i < refModels.Count; i++)
            {
                refModels[i].Datas = BytesToolsHelper.MyByteTakeSpecial(
                    values.CommandParaData, offset, refModels[i].BytedatasLength);

                offset += refModels[i].BytedatasLength;
            }

            releaseCommand.CommandType = protocolCommand.CommandId.ToString();

            foreach (var item in values.CollestionPointIndexList)
            {
                // Unlike the ModbusTCP overload, the reversal goes into a local copy and the input
                // list is left unchanged.
                byte[] b = IsBigEndian ?item.Reverse().ToArray() :item;

                // Each point index becomes one entry in CollectionCommandIds, in list order.
                releaseCommand.CollectionCommandIds.Add(BitConverter.ToInt16(b, 0));
            }

            string[] refV = new string[refModels.Count];

            for (int i = 0; i < refModels.Count; i++)
            {
                refV[i] = refModels[i].DatasText;
            }

            releaseCommand.Parameters.Add(refV);

            return releaseCommand;
        }
        #endregion
    }
}
