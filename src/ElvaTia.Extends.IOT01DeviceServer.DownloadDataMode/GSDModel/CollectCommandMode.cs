/*
 * Extends CommandModel with the one-byte command ID and the two-byte storage index of a collection
 * command, and serializes both as bytes in the protocol's byte order.
 */
using ElvaTia.Extends.ProfileService;
using System;
using System.Linq;
using ElvaTia.Extends.Iot01.Device;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    public class CollectCommandMode : CommandModel
    {
        private byte CommandID;

        private ushort IndexID;

        private bool IsBigEndian = false;

        public CollectCommandMode(GetwayProfile Profile, ProtocolCommand Command, bool isBigEndian,ushort IndexID) : base(Profile, Command, isBigEndian)
        {
            this.IndexID = IndexID;
            IsBigEndian = isBigEndian;

            // The cast to byte keeps only the low eight bits of CommandId.
            CommandID = (byte)Command.CommandId;
        }

        public ushort GetSetIndexID
        {
            get
            {
                return IndexID;
            }
            set
            {
                IndexID = value;
            }
        }

        public byte[] GetCommandIDBytes()
        {
            return new byte[] { CommandID };
        }

        public byte[] GeIndexIDBytes()
        {
            // BitConverter emits host order, so the reversal assumes a little-endian host: index
            // 0x0102 gives {0x02,0x01}, or {0x01,0x02} for a big-endian protocol.
            byte[] indexBytes = BitConverter.GetBytes(IndexID);
            return IsBigEndian ? indexBytes.Reverse().ToArray() : indexBytes;
        }
    }
}
