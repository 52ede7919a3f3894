/*
 * Tests for ParameterRefModel's value checks and for ParameterModel's record lists. Number builds
 * an Unsigned16 parameter named "P" from an allowed-values string and a default of "1", so each
 * test can see both the accepted value and the value kept after a refusal. Refused assignments
 * throw a plain Exception and leave the previous value in place. The last test builds
 * ParameterModel from VisibleString records and checks that values are written and read back by
 * position.
 */
using System;
using System.Collections.Generic;
using ElvaTia.Extends.Iot01;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.Models;
using Xunit;

namespace ElvaTia.Tests
{
    /// <summary>
    /// The plug-in's parameter editing rules, beneath every parameter view.
    /// </summary>
    public class PluginModelTests
    {
        private static ParameterRefModel Number(string allowedValues, string defaultValue = "1")
        {
            return new ParameterRefModel(new ParameterRefProfile
            {
                Name = "P",
                DataType = ParameterRefType.Unsigned16,
                AllowedValues = allowedValues,
                DefaultValue = defaultValue
            });
        }

        /// <summary>
        /// Allowed values are space-separated single values and inclusive "a..b" ranges, and
        /// surrounding spaces in the input are ignored. With "0..10 20..30", 15 falls in the gap
        /// and is refused, while 25 is accepted. An empty or null list leaves only the type's own
        /// bounds, so 65535 passes for Unsigned16.
        /// </summary>
        [Theory]
        [InlineData("1 5 30..200", "5", true)]
        [InlineData("1 5 30..200", "30", true)]
        [InlineData("1 5 30..200", "200", true)]
        [InlineData("1 5 30..200", " 120 ", true)]
        [InlineData("1 5 30..200", "2", false)]
        [InlineData("1 5 30..200", "201", false)]
        [InlineData("0..10 20..30", "15", false)]
        [InlineData("0..10 20..30", "25", true)]
        [InlineData("", "65535", true)]
        [InlineData(null, "9", true)]
        public void AValueMustBeAnAllowedValueOrInARange(string allowedValues, string value, bool allowed)
        {
            var model = Number(allowedValues);
            if (allowed)
            {
                model.Value = value;
                // The stored value is trimmed, so " 120 " reads back as "120".
                Assert.Equal(value.Trim(), model.Value);
            }
            else
            {
                // Assert.Throws requires exactly Exception, not a subclass, so a change to a more
                // specific exception type breaks these tests.
                Assert.Throws<Exception>(() => model.Value = value);
                // A refused value leaves the default "1" in place.
                Assert.Equal("1", model.Value);
            }
        }

        [Fact]
        public void AnOutOfRangeValueNamesTheAllowedValues()
        {
            var error = Assert.Throws<Exception>(() => Number("1 5 30..200").Value = "7");
            // The expected message is matched exactly, spacing included: the name, a colon, the
            // single values joined by commas and each range written as (low-high).
            Assert.Equal("P:The data is  beyond limits :1,5,(30-200)", error.Message);
            // Text that is not a number gets a message naming the data type rather than the
            // limits.
            Assert.Equal("The data format should be Unsigned16", Assert.Throws<Exception>(() => Number("1").Value = "x").Message);
        }

        [Fact]
        public void ASignedByteTakesNegativeValuesAndRefusesThoseAbove127()
        {
            var model = new ParameterRefModel(new ParameterRefProfile { Name = "P", DataType = ParameterRefType.Integer8, DefaultValue = "-128" });
            model.Value = "127";
            // ThrowsAny accepts any exception type here, unlike the exact Exception checks
            // elsewhere in this class.
            Assert.ThrowsAny<Exception>(() => model.Value = "128");
            Assert.Equal("127", model.Value);
        }

        /// <summary>
        /// Range lists are checked when the model is built, not on assignment; the default "25"
        /// lies inside the ranges used. "30..20" names its own bounds, "20..30 0..10" is refused
        /// naming 30 and 10, and a range with no upper bound is a format error.
        /// </summary>
        [Theory]
        [InlineData("30..20", "AllowedValues:30>20")]
        [InlineData("20..30 0..10", "AllowedValues:30>10")]
        [InlineData("30..", "Allowed values range format error")]
        public void BadlyOrderedOrFormedRangesAreRefusedAtConstruction(string allowedValues, string message)
        {
            Assert.Equal(message, Assert.Throws<Exception>(() => Number(allowedValues, "25")).Message);
        }

        [Theory]
        [InlineData(ParameterRefType.VisibleString, "abcde", null)]
        [InlineData(ParameterRefType.VisibleString, "abcdef", "Data Length Over Limit")]
        [InlineData(ParameterRefType.VisibleString, "ab中", "Contains illegal characters: \"中\"")]
        [InlineData(ParameterRefType.VisibleStringUnicode, "中文", null)]
        [InlineData(ParameterRefType.VisibleStringUnicode, "中文字", "Data Length Over Limit")]
        public void StringsAreLimitedByByteLengthAndCharacters(ParameterRefType type, string value, string error)
        {
            // Length counts bytes. Five one-byte characters fill a VisibleString of 5. Two Unicode
            // characters fill 4 bytes, so a third is over the limit, and VisibleString refuses "中"
            // by quoting it.
            int length = type == ParameterRefType.VisibleString ? 5 : 4;
            var model = new ParameterRefModel(new ParameterRefProfile { Name = "S", DataType = type, Length = length });
            if (error == null)
            {
                model.Value = value;
                Assert.Equal(value, model.Value);
            }
            else
            {
                // Contains is used because only part of the message text is checked.
                Assert.Contains(error, Assert.Throws<Exception>(() => model.Value = value).Message);
            }
        }

        [Fact]
        public void IpAndMacParametersGoThroughTheAddressHelper()
        {
            var ip = new ParameterRefModel(new ParameterRefProfile { IsIPAddress = true, DataType = ParameterRefType.VisibleString, DefaultValue = "192.168.1.254" });
            ip.Value = "127.0.0.1";
            Assert.Equal("不合法IP地址", Assert.Throws<Exception>(() => ip.Value = "127.0.0.256").Message);
            Assert.Equal("127.0.0.1", ip.Value);

            var mac = new ParameterRefModel(new ParameterRefProfile { IsMACAddress = true, DataType = ParameterRefType.VisibleString });
            mac.Value = "00:1A:2B:3C:4D:5E";
            // The MAC parameter takes colon-separated hex and refuses the same address written
            // with hyphens.
            Assert.Equal("不合法MAC地址", Assert.Throws<Exception>(() => mac.Value = "00-1A-2B-3C-4D-5E").Message);
        }

        [Fact]
        public void ADropDownShowsTheNameOfItsValue()
        {
            // ValueString shows the AssinName whose Value matches. With no allowed-values list, 7
            // is still accepted but has no name, so it shows "".
            var model = new ParameterRefModel(new ParameterRefProfile
            {
                IsDropDownList = true,
                DataType = ParameterRefType.Unsigned8,
                DefaultValue = "1",
                AssignList = new List<Assign> { new Assign { AssinName = "Off", Value = 0u }, new Assign { AssinName = "On", Value = 1u } }
            });
            Assert.Equal("On", model.ValueString);
            model.Value = "0";
            Assert.Equal("Off", model.ValueString);
            model.Value = "7";
            Assert.Equal("", model.ValueString);
        }

        /// <summary>
        /// Each default becomes one VisibleString ref of 16 bytes in a record named "Record".
        /// </summary>
        private static ParameterRecordProfile Record(params string[] defaults)
        {
            var refs = new List<ParameterRefProfile>();
            foreach (var value in defaults)
            {
                refs.Add(new ParameterRefProfile { Name = "R", DataType = ParameterRefType.VisibleString, Length = 16, DefaultValue = value });
            }
            return new ParameterRecordProfile { Name = "Record", Refs = refs };
        }

        [Fact]
        public void ParametersAreSetAndReadBackByPosition()
        {
            var model = new ParameterModel(new List<ParameterRecordProfile> { Record("name", "127.0.0.1", "x"), Record("a", "b") });

            // One array for two records only rewrites the first two refs of the first record. The
            // third ref keeps "x" and the second record is untouched.
            model.SetParametersList(new List<string[]> { new[] { "gateway", "10.0.0.1" } });

            Assert.Equal(new[] { "gateway", "10.0.0.1", "x" }, model.GetParametersList()[0]);
            Assert.Equal(new[] { "a", "b" }, model.GetParametersList()[1]);
            Assert.Equal("10.0.0.1", model.ParameterRecordModels[0].ParameterRefModels[1].Value);
            // Three arrays for two records throws.
            Assert.ThrowsAny<Exception>(() => model.SetParametersList(new List<string[]> { new[] { "1" }, new[] { "1" }, new[] { "1" } }));
        }
    }
}
