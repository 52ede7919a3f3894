/*
 * Checks ParameterRefValidHelper.ParameterRefValid, which returns quietly for an acceptable value
 * and throws otherwise. Address flags are tried before the data type, each numeric type takes its
 * bound and refuses one step past it, strings pass, and an unknown type gets a fixed message.
 */
using System;
using System.Globalization;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.Device.Tools;
using Xunit;

namespace ElvaTia.Tests
{
    public class DeviceModelTests
    {
        private static void Valid(ParameterRefProfile profile, string value)
        {
            ParameterRefValidHelper.ParameterRefValid(profile, value);
        }

        [Fact]
        public void IpAndMacAddressesAreCheckedBeforeTheType()
        {
            // The IP flag wins over Unsigned8, so a dotted address passes even though it is no
            // single byte, while a part of 256 or only three parts fail.
            var ip = new ParameterRefProfile { IsIPAddress = true, DataType = ParameterRefType.Unsigned8 };
            Valid(ip, "192.168.1.254");
            Assert.Throws<Exception>(() => Valid(ip, "192.168.1.256"));
            Assert.Throws<Exception>(() => Valid(ip, "192.168.1"));

            // A MAC needs six colon-separated hex pairs in either letter case; dashes or only five
            // pairs fail.
            var mac = new ParameterRefProfile { IsMACAddress = true };
            Valid(mac, "00:1A:2b:3C:4D:5E");
            Assert.Throws<Exception>(() => Valid(mac, "00-1A-2B-3C-4D-5E"));
            Assert.Throws<Exception>(() => Valid(mac, "00:1A:2B:3C:4D"));
        }

        [Theory]
        [InlineData(ParameterRefType.BitArea, "255", "256")]
        [InlineData(ParameterRefType.Integer8, "-128", "128")]
        [InlineData(ParameterRefType.Unsigned8, "255", "256")]
        [InlineData(ParameterRefType.Integer16, "-32768", "32768")]
        [InlineData(ParameterRefType.Integer32, "2147483647", "-2147483649")]
        [InlineData(ParameterRefType.Integer64, "-9223372036854775808", "9223372036854775808")]
        [InlineData(ParameterRefType.Unsigned16, "65535", "-1")]
        [InlineData(ParameterRefType.Unsigned32, "4294967295", "4294967296")]
        [InlineData(ParameterRefType.Unsigned64, "18446744073709551615", "18446744073709551616")]
        [InlineData(ParameterRefType.Float32, "1.5", "x")]
        [InlineData(ParameterRefType.Float64, "-2.25", "1,2,x")]
        public void NumbersAreCheckedAgainstTheirTypesRange(ParameterRefType type, string inRange, string outOfRange)
        {
            // Invariant culture lets "1.5" and "-2.25" parse with a dot as the decimal sign on any
            // machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var profile = new ParameterRefProfile { DataType = type };
            Valid(profile, inRange);
            // ThrowsAny also accepts exceptions derived from Exception, unlike Throws<Exception>
            // above, which needs that exact type.
            Assert.ThrowsAny<Exception>(() => Valid(profile, outOfRange));
        }

        [Fact]
        public void StringsPassAndAnUnknownTypeIsRefused()
        {
            Valid(new ParameterRefProfile { DataType = ParameterRefType.VisibleString }, "any text");
            // A null value passes for a string type as well.
            Valid(new ParameterRefProfile { DataType = ParameterRefType.VisibleStringUnicode }, null);
            var error = Assert.Throws<Exception>(() => Valid(new ParameterRefProfile { DataType = (ParameterRefType)99 }, "1"));
            Assert.Equal("类型不合法", error.Message);
        }
    }
}
