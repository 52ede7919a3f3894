// Stand-in for the maker's NorverioTools CRC helper, written from its callers in this program.
namespace NorverioTools
{
    /// <summary>
    /// CRC of the gateway's UDP frames
    /// </summary>
    public static class CRCHelper
    {
        /// <summary>
        /// CRC-16/Modbus (polynomial 0xA001 reflected, start 0xFFFF), low byte first
        /// </summary>
        public static byte[] GetCRC(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return new byte[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
        }
    }
}
