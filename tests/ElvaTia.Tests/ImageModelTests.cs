/*
 * Round-trips the download image models: single fields between text and bytes, a device parameter
 * block, a collection protocol's command slots, and the Modbus TCP and MQTT release sections. Each
 * section test fills a model, takes its bytes, cuts them into upload records by hand, rebuilds a
 * protocol from those and compares it with the first by JSON. The expected hex strings pin down
 * byte order, padding and slot sizes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode;
using ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel;
using ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel.Lang;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.ProfileService;
using Xunit;

namespace ElvaTia.Tests
{
    public class ImageModelTests
    {
        /// <summary>
        /// The flag is "ip", "mac" or "hex", and any other text sets none; allowed is the
        /// AllowedValues text.
        /// </summary>
        private static RefModel Field(string dataType, int length, string flag, bool bigEndian, string allowed = null)
        {
            var item = new Ref { DataType = dataType, Length = length, AllowedValues = allowed, Is_IP_Address = flag == "ip", Is_MAC_Address = flag == "mac" };
            return new RefModel(item, bigEndian, new GetwayProfile(), 0) { IsHexData = flag == "hex" };
        }

        private static string Json(object value)
        {
            // IncludeFields makes public fields count in the comparison as well as properties.
            return JsonSerializer.Serialize(value, new JsonSerializerOptions { IncludeFields = true });
        }

        private static ReleaseCommand Release(string type, int[] points, params string[] values)
        {
            var command = new ReleaseCommand { CommandType = type };
            command.CollectionCommandIds.AddRange(points);
            command.Parameters.Add(values);
            return command;
        }

        /// <summary>
        /// Little-endian puts the low byte first: -2 as Integer16 is FFFE, written FEFF, and 1.5 as
        /// Float32 is 3FC00000, written 0000C03F. Strings are zero-padded to Length and big-endian
        /// reverses the whole field, so "ab" in four bytes is 61620000 or 00006261.
        /// </summary>
        [Theory]
        [InlineData("Unsigned8", 1, "", false, "200", "C8", "200")]
        [InlineData("Integer8", 1, "", true, "-56", "C8", "-56")]
        [InlineData("BitArea", 1, "", false, "200", "C8", "200")]
        [InlineData("Integer16", 1, "", false, "-2", "FEFF", "-2")]
        [InlineData("Integer16", 1, "", true, "-2", "FFFE", "-2")]
        [InlineData("Unsigned64", 1, "", true, "258", "0000000000000102", "258")]
        [InlineData("Float32", 1, "", false, "1.5", "0000C03F", "1.5")]
        [InlineData("Float64", 1, "", true, "-2.25", "C002000000000000", "-2.25")]
        [InlineData("VisibleString", 4, "", false, "ab", "61620000", "ab")]
        [InlineData("VisibleString", 4, "", true, "ab", "00006261", "ab")]
        [InlineData("VisibleStringUnicode", 4, "", false, "a", "61000000", "a")]
        [InlineData("VisibleStringUnicode", 4, "", true, "a", "00000061", "a")]
        [InlineData("Unsigned8", 4, "ip", true, "192.168.1.10", "C0A8010A", "192.168.1.10")]
        [InlineData("Unsigned8", 6, "mac", false, "00:1A:2b:3C:4D:5E", "001A2B3C4D5E", "00:1A:2B:3C:4D:5E")]
        [InlineData("Unsigned16", 1, "hex", false, "12A", "2A01", "12A")]
        [InlineData("Unsigned32", 1, "hex", true, "1234", "00001234", "1234")]
        public void TextIsWrittenToBytesAndReadBack(string dataType, int length, string flag, bool bigEndian, string text, string hex, string back)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var field = Field(dataType, length, flag, bigEndian);
            field.DatasText = text;
            // Unicode takes two bytes a character, so "a" is 6100; a hex-flagged "12A" is 0x012A,
            // written 2A01; a MAC reads back in upper case.
            Assert.Equal(hex, Convert.ToHexString(field.Datas));
            Assert.Equal(back, field.DatasText);
        }

        /// <summary>
        /// Allowed values "1 3..5 10..20" mean 1, 3 to 5 or 10 to 20 with the bounds included, so 7
        /// and 21 fail while 1, 5 and 10 pass. "123456" is three bytes, too long for Unsigned16,
        /// and "1FF" is no MAC byte.
        /// </summary>
        [Theory]
        [InlineData("Unsigned8", 4, "ip", null, "10.1", "IPError")]
        [InlineData("Unsigned8", 4, "ip", null, "10.1.2.300", "IPError")]
        [InlineData("Unsigned8", 6, "mac", null, "00-1A-2B-3C-4D-5E", "MACError")]
        [InlineData("Unsigned8", 6, "mac", null, "00:1A:2B:3C:4D", "MACError")]
        [InlineData("Unsigned8", 6, "mac", null, "00:1A:2B:3C:4D:1FF", "MACError")]
        [InlineData("Unsigned16", 1, "hex", null, "123456", "DataLengthError")]
        [InlineData("Unsigned8", 1, "", "1 3..5 10..20", "7", "DataExceedingLimit")]
        [InlineData("Integer32", 1, "", "1 3..5 10..20", "21", "DataExceedingLimit")]
        [InlineData("Integer32", 1, "", "1 3..5 10..20", "1", null)]
        [InlineData("Unsigned8", 1, "", "1 3..5 10..20", "5", null)]
        [InlineData("Unsigned8", 1, "", "1 3..5 10..20", "10", null)]
        public void ValuesOutsideTheirFormOrAllowedValuesAreRefused(string dataType, int length, string flag, string allowed, string text, string error)
        {
            var field = Field(dataType, length, flag, false, allowed);
            var thrown = Record.Exception(() => field.DatasText = text);
            // The limit message lists the allowed values as 1,(3-5),(10-20); the other errors are
            // the resource text itself, and null means the value was accepted.
            string expected = error == "DataExceedingLimit" ? string.Format(ResourceStringInfo.DataExceedingLimit, "1,(3-5),(10-20)")
                : error == null ? null : ResourceStringInfo.ResourceManager.GetString(error);
            Assert.Equal(expected, thrown?.Message);
        }

        /// <summary>
        /// Allowed values are checked as the field is built: a downward range, overlapping ranges
        /// or a value with two ".." fail, while ranges that share only the end 10 pass.
        /// </summary>
        [Theory]
        [InlineData("9..3", false)]
        [InlineData("2..10 5..20", false)]
        [InlineData("1..2..3", false)]
        [InlineData("2..10 10..20", true)]
        public void RangesMustRunUpwards(string allowed, bool ok)
        {
            var thrown = Record.Exception(() => Field("Integer16", 1, "", false, allowed));
            Assert.Equal(ok, thrown == null);
            // Only the start of the message is fixed, as the LimitValueError text.
            Assert.True(ok || thrown.Message.StartsWith(ResourceStringInfo.LimitValueError));
        }

        [Fact]
        public void DeviceParametersGoToBytesAndBackToRecords()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var profile = ProfileModelTests.Profile();
            var device = profile.DeviceList[0];
            var model = new ParameterModel(profile, device.InterfaceBasicParameterInfo.VirtualSubmoduleList[0], device.ModuleInfo.IsBigEndian);
            // The values are an IP, a MAC, a 4-byte number, an 8-byte string and a float, as the
            // bytes below show.
            model.SetRefModelsValue(new[] { "10.0.0.2", "00:1A:2B:3C:4D:5E", "115200", "GW-A", "0.5" });
            // The block is little-endian: 115200 is 0001C200, written 00C20100, and 0.5 is
            // 3F000000, written 0000003F. "GW-A" is zero-padded to eight bytes, and the addresses
            // keep their written order.
            Assert.Equal("0A000002" + "001A2B3C4D5E" + "00C20100" + "47572D4100000000" + "0000003F", Convert.ToHexString(model.DataBytes));

            var back = new ParameterModel(profile, device.InterfaceBasicParameterInfo.VirtualSubmoduleList[0], device.ModuleInfo.IsBigEndian);
            back.ParameterRecord(model.DataBytes);
            // Read back, the values come in two rows: the first three and the last two.
            Assert.Equal(new List<string[]> { new[] { "10.0.0.2", "00:1A:2B:3C:4D:5E", "115200" }, new[] { "GW-A", "0.5" } }, back.ParameterRecordString());
        }

        [Fact]
        public void CollectionCommandsGoToSlotsAndBackToTheSameProtocol()
        {
            var profile = ProfileModelTests.Profile();
            var device = profile.DeviceList[0];
            var expected = new CollectionProtocol { ProtocolID = 3, Parameters = { new[] { "3", "17", "500" } } };
            expected.Commands.Add(new CollectionCommand { CommandType = "1", CommandId = 2, Parameters = { new[] { "Temp", "1", "0", "40001" } } });
            expected.Commands.Add(new CollectionCommand { CommandType = "1", CommandId = 5, Parameters = { new[] { "Flow", "2", "1", "40003" } } });

            // Built as Iot01DonwloadDataModel builds each collection protocol and its slots
            var model = new CollectprotocolModel(profile, 3, device);
            // The three values fill the 4-byte record found at slot[3..7], and its first byte is
            // the protocol ID 3.
            model.parameterModel.SetRefModelsValue(expected.Parameters[0]);
            foreach (var command in expected.Commands)
            {
                model.AddCollectCommandMode(ushort.Parse(command.CommandType), (ushort)command.CommandId, command.Parameters[0]);
            }
            // and cut back as Iot01UploadDataModel cuts each slot: ID, index, device record, command data
            var upload = new UpCollectionDeviceData();
            foreach (var command in model.GetCommandS)
            {
                // The command ID (1 byte), the index (2), the shared protocol record (4) and the
                // command's data (24) make the 31-byte slot.
                byte[] slot = command.GetCommandIDBytes().Concat(command.GeIndexIDBytes()).Concat(model.parameterModel.DataBytes).Concat(command.GetDataBytes).ToArray();
                Assert.Equal(4 + 24 + 3, slot.Length);
                // Each slot carries the same record, so the last one stands for the device data.
                upload.DeviceParaData = slot[3..7];
                upload.upCollectionCommandDatas.Add(new UpCollectionCommandData { CommandID = slot[0], CommandIndex = slot[1..3], ItDeviceData = slot[3..7], CommandParaData = slot[7..] });
            }
            // The index is big-endian: ID 5 gives 00 05.
            Assert.Equal(new byte[] { 0, 5 }, upload.upCollectionCommandDatas[1].CommandIndex);

            // The record's first byte, 3, picks the protocol for the rebuild.
            var uploaded = new CollectprotocolModel(profile, upload.DeviceParaData[0], device);
            var back = uploaded.GetCollectionProtocolStringData(upload);
            Assert.Equal(Json(expected), Json(back));
            Assert.Equal(new byte[] { 0, 5 }, uploaded.GetCommandS[1].GeIndexIDBytes());
        }

        [Fact]
        public void ModbusTcpCommandsGoToTheirSectionAndBackToTheSameProtocol()
        {
            var profile = ProfileModelTests.Profile();
            var device = profile.DeviceList[0];
            var expected = new ReleaseProtocol { ProtocolID = 1, Parameters = { new[] { "502", "7" } } };
            expected.Commands.Add(Release("1", new[] { 2 }, "100"));
            expected.Commands.Add(Release("1", new[] { 5 }, "101"));

            var model = new RelaseProtocolModelModbusTCP(profile, 1, device);
            model.parameterModel.SetRefModelsValue(expected.Parameters[0]);
            // Each command takes a type, a point index, its parameter row and a 2-byte data type.
            model.AddRelaseCommandMode(1, 2, new[] { "100" }, new byte[] { 1, 0 });
            model.AddRelaseCommandMode(1, 5, new[] { "101" }, new byte[] { 2, 1 });
            byte[] section = model.GetModbusTCPDatas;

            // The size Iot01UploadDataModel cuts: the record, 400 slots of command length + 5
            Assert.Equal(3 + 400 * (2 + 5), section.Length);
            // The record holds 502 as F601 and 7 as 07. A slot is the command ID, the point index
            // low byte first (0200), the data type (0100) and the value 100 as 6400.
            Assert.Equal("F60107" + "01020001006400" + "01050002016500", Convert.ToHexString(section[..17]));
            var upload = new UpReleaseMosbusTCPData { ProtocolParaData = section[..3] };
            for (int i = 0; i < 400; i++)
            {
                // Slot i spans 3 + 7i to 10 + 7i.
                byte[] slot = section[(3 + i * 7)..(10 + i * 7)];
                // A first byte of 0 or 255 marks a slot with no command.
                if (slot[0] != 0 && slot[0] != 255)
                {
                    // Bytes 3..5, the data type, are left out; the value is at 5..7.
                    upload.upRelaseModbusTCPCommandDatas.Add(new UpReleaseModbusTCPCommandData { CommandID = slot[0], CollestionPointIndex = slot[1..3], CommandParaData = slot[5..] });
                }
            }

            var back = new RelaseProtocolModelModbusTCP(profile, 1, device).GetModbusTCPProtocolStringData(upload);
            Assert.Equal(Json(expected), Json(back));
        }

        [Fact]
        public void MqttCommandsGoToTheirSectionAndBackToTheSameProtocol()
        {
            var profile = ProfileModelTests.Profile();
            var device = profile.DeviceList[0];
            var commands = device.ReleaseProtocolList[1].CommandList;
            var expected = new ReleaseProtocol { ProtocolID = 2, Parameters = { new[] { "127.0.0.1", "1883" }, new[] { "gw-1" } } };
            expected.Commands.Add(Release("1", new[] { 2, 5 }, "gw/data"));
            // Type 1 refers to two collection points and type 2 to one.
            expected.Commands.Add(Release("2", new[] { 5 }, "60"));
            var points = new List<CollectCommandInfo>
            {
                new CollectCommandInfo { CollectCommandIndex = 2, CollectCommandDataPointName = Encoding.ASCII.GetBytes("Temp"), CollectCommandDataType = new byte[] { 1, 0 } },
                new CollectCommandInfo { CollectCommandIndex = 5, CollectCommandDataPointName = Encoding.ASCII.GetBytes("Flow"), CollectCommandDataType = new byte[] { 2, 1 } },
            };

            var model = new RelaseProtocolModelMQTT(profile, 2, device, commands[1].RelateAmount, commands[0].RelateAmount);
            model.parameterModel.SetRefModelsValue(expected.Parameters.SelectMany(m => m).ToArray());
            // Type 2 goes in first, yet the rebuild lists type 1 first, as expected does, because
            // the section holds the type 1 slots before the type 2 slots.
            model.AddRelaseCommandMode(2, points.Skip(1).ToList(), new[] { "60" });
            model.AddRelaseCommandMode(1, points, new[] { "gw/data" });
            byte[] section = model.GetMQTTDatas;

            // The size Iot01UploadDataModel cuts: the records, 2 bytes, 10 slots of each command
            int[] slotLength = { 8 + 2 + 24 * 3, 2 + 2 + 24 * 1 };
            // The section is 14 record bytes, 2 more bytes, ten 82-byte type 1 slots (ID, 8 data
            // bytes, one byte, three 24-byte point blocks) and ten 28-byte type 2 slots: 14 + 2 +
            // 820 + 280 = 1116.
            Assert.Equal(14 + 2 + 10 * slotLength[0] + 10 * slotLength[1], section.Length);
            // The first point block starts at 16 + 10 = 26: the index 0002 big-endian, the ASCII
            // name Temp, 16 zero bytes and the data type 0100.
            Assert.Equal("0002" + Convert.ToHexString(Encoding.ASCII.GetBytes("Temp")) + new string('0', 32) + "0100", Convert.ToHexString(section[26..50]));
            var upload = new UpReleaseMQTTData { ProtocolParaData = section[..14] };
            int j = 16;
            for (int k = 0; k < 2; k++)
            {
                for (int i = 0; i < 10; i++, j += slotLength[k])
                {
                    byte[] slot = section[j..(j + slotLength[k])];
                    if (slot[0] != 0 && slot[0] != 255)
                    {
                        var command = new UpReleaseMQTTCommandData { CommandID = slot[0], CommandParaData = slot[1..(1 + commands[k].Length)] };
                        // Point blocks start after the ID, the data and one more byte, and repeat
                        // every 24 bytes.
                        for (int p = commands[k].Length + 2; p < slot.Length; p += 24)
                        {
                            // A zero index marks an empty block, so type 1 keeps two of its three
                            // blocks.
                            if (slot[p] != 0 | slot[p + 1] != 0)
                            {
                                command.CollestionPointIndexList.Add(slot[p..(p + 2)]);
                            }
                        }
                        upload.upRelaseMQTTCommandDatas.Add(command);
                    }
                }
            }

            // The rebuild splits the 14 record bytes back into the two parameter rows.
            var back = new RelaseProtocolModelMQTT(profile, 2, device, commands[1].RelateAmount, commands[0].RelateAmount).GetMQTTProtocolStringData(upload);
            Assert.Equal(Json(expected), Json(back));
        }
    }
}
