// Stand-in for the maker's IDevicePart.Tools library, written from its callers in this program.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

namespace IDevicePart.Tools
{
    /// <summary>
    /// 字节数组工具
    /// </summary>
    public static class BytesToolsHelper
    {
        /// <summary>
        /// 连接两个数组, first then second
        /// </summary>
        public static byte[] MyContat(byte[] first, byte[] second)
        {
            return first.Concat(second).ToArray();
        }

        /// <summary>
        /// 截取 length bytes from start; what lies past the end is left out, so an empty input gives an empty result
        /// </summary>
        public static byte[] MyByteTakeSpecial(byte[] bytes, int start, int length)
        {
            return bytes.Skip(start).Take(length).ToArray();
        }

        /// <summary>
        /// 两个数组内容相同
        /// </summary>
        public static bool ByteEquals(byte[] a, byte[] b)
        {
            return a != null && b != null && a.SequenceEqual(b);
        }

        /// <summary>
        /// MD5 of the bytes, 16 bytes
        /// </summary>
        public static byte[] GetMD5HashFromBytes(byte[] bytes)
        {
            return MD5.HashData(bytes);
        }

        /// <summary>
        /// "1A2B" to { 0x1A, 0x2B }; an odd count of digits takes a leading 0, spaces are ignored
        /// </summary>
        public static byte[] HexStringToByteArray(this string hex)
        {
            hex = hex.Replace(" ", "");
            if (hex.Length % 2 != 0)
            {
                hex = "0" + hex;
            }
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return bytes;
        }

        /// <summary>
        /// MAC bytes as "00:1A:2B:3C:4D:5E"
        /// </summary>
        public static string MyMACToString(byte[] mac)
        {
            return string.Join(":", mac.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// "192.168.1.10" or "1.0.2.3" to its bytes, one a part
        /// </summary>
        public static byte[] MyStringToVersion(string value)
        {
            return value.Split('.').Select(byte.Parse).ToArray();
        }

        /// <summary>
        /// bytes as dotted decimal, "192.168.1.10" or "1.0.2.3"
        /// </summary>
        public static string MyVerToString(byte[] bytes)
        {
            return string.Join(".", bytes);
        }
    }
}
