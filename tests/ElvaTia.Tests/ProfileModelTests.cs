/*
 * Tests that read the GSD profile copied beside the test assembly and check its text lookup by
 * language, the drop-down assignments, and the bytes each field type writes. They also check that
 * the global config file is shipped. The UI-culture test sets CurrentUICulture and does not
 * restore it, which relies on the tests running one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ElvaTia.Extends.ProfileService;
using Xunit;
using ImageRefModel = ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel.RefModel;
using ProfileRefModel = ElvaTia.Extends.ProfileService.GSDModel.RefModel;

namespace ElvaTia.Tests
{
    public class ProfileModelTests
    {
        /// <summary>
        /// The tests' small GSD profile, read as ProfileService reads the decrypted text.
        /// </summary>
        public static GetwayProfile Profile()
        {
            // GsdProfile.xml and Config/GlobalConfig.xml must be copied to the output folder, or
            // these tests fail to load them.
            return XmlSerializeHelper.Deserialize<GetwayProfile>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GsdProfile.xml")));
        }

        [Theory]
        [InlineData("zh-CN", "ZH-CN", "网关", "9600 波特")]
        [InlineData("en-US", "EN-US", "Gateway", "9600 baud")]
        public void TextsAreReadInTheProgramsLanguage(string culture, string language, string deviceName, string firstBaud)
        {
            // The helper is given the upper-case language code ("ZH-CN"), while GetTextByTextID
            // picks the language from the UI culture set here.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            var profile = Profile();
            var device = profile.DeviceList.Single(m => m.ModuleIdentNumber == 1000u);
            Assert.Equal(deviceName, GetwayProfileHelper.GetwayTextIdValue(profile, device.ModuleInfo.Name.TextId, language));
            Assert.Equal(deviceName, profile.GetTextByTextID(device.TextId));
            // An unknown text id gives null.
            Assert.Null(profile.GetTextByTextID("T_Missing"));

            // A drop-down's assignments carry the uint value and its text.
            var baud = new ImageRefModel(device.InterfaceBasicParameterInfo.VirtualSubmoduleList[0].RecordDataList[0].Ref[2], false, profile, 0);
            // Content holds boxed uint values, so the expected array uses uint literals. 9600
            // compared with 9600u would not be equal.
            Assert.Equal(new object[] { 9600u, 19200u, 115200u }, baud.ItemAssignList.Select(m => m.Content));
            Assert.Equal(firstBaud, baud.ItemAssignList[0].Text);
        }

        [Fact]
        public void DropDownOptionsOutsideTheAllowedValuesAreLeftOut()
        {
            // ProfileService.RefInfo keeps an assignment only where RefModel.ValidValue passes it.
            var profile = Profile();
            var baud = profile.DeviceList[0].InterfaceBasicParameterInfo.VirtualSubmoduleList[0].RecordDataList[0].Ref[2];
            // The profile's allowed values for this ref leave out 19200, so only 9600 and 115200
            // pass ValidValue.
            var refModel = new ProfileRefModel(baud, true, profile, 1);
            var kept = profile.ValueList.Single(m => m.ID == baud.ValueItemTarget).Assignments.Where(m => refModel.ValidValue(m.Content.ToString()));
            Assert.Equal(new[] { 9600u, 115200u }, kept.Select(m => m.Content));
        }

        [Theory]
        [InlineData("Unsigned32", 1, false, false, "9600", "80250000", "9600")]
        [InlineData("Unsigned8", 4, true, true, "192.168.1.10", "C0A8010A", "192.168.1.10")]
        [InlineData("Integer8", 1, false, true, "-56", "C8", "-56")]
        [InlineData("BitArea", 1, false, false, "200", "C8", "200")]
        [InlineData("VisibleString", 4, false, true, "ab", "00006261", "ab")]
        [InlineData("VisibleStringUnicode", 4, false, true, "a", "00000061", "a")]
        public void TextIsWrittenToBytesAndReadBack(string dataType, int length, bool ip, bool bigEndian, string text, string hex, string back)
        {
            var field = new ProfileRefModel(new Ref { DataType = dataType, Length = length, Is_IP_Address = ip }, bigEndian, new GetwayProfile(), 0);
            field.DatasText = text;
            Assert.Equal(hex, Convert.ToHexString(field.Datas));
            Assert.Equal(back, field.DatasText);
        }

        [Fact]
        public void GlobalConfigShipsWithTheProfileService()
        {
            // The config is expected to set the language to zh-CN and to name a GSD file ending in
            // ".odotld".
            var config = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Config", "GlobalConfig.xml"));
            Assert.Equal("zh-CN", config.Root.Element("language").Value);
            Assert.EndsWith(".odotld", config.Root.Element("GsdName").Value);
        }
    }
}
