using System.Text.RegularExpressions;

namespace ElvaTia.Common.Utils
{
    /// <summary>
    /// 地址格式校验
    /// </summary>
    public static class ValidHelper
    {
        /// <summary>
        /// 四段十进制的IPv4地址, each part 0 to 255
        /// </summary>
        public static bool IsIpAddress(string value)
        {
            return value != null && Regex.IsMatch(value, @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\z");
        }

        /// <summary>
        /// 六段两位十六进制的MAC地址, joined by the given separator only
        /// </summary>
        public static bool IsMacAddress(string value, char separator)
        {
            string sep = Regex.Escape(separator.ToString());
            return value != null && Regex.IsMatch(value, @"^([0-9A-Fa-f]{2}" + sep + @"){5}[0-9A-Fa-f]{2}\z");
        }
    }
}
