using System.Globalization;
using ElvaTia.Extends.Iot01.Sources;
using JaltaRix.DllResouces;
using Xunit;

namespace ElvaTia.Tests
{
    /// <summary>
    /// The language the settings dialog saves: the host sets it as the UI culture, and the texts follow it.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void TextsFollowTheUICulture()
        {
            var found = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("IoT gateway", Lang.IOTGetway);
                Assert.Equal("Search devices", Strings.SesrchDevice);

                CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("物联Getway", Lang.IOTGetway);
                Assert.Equal("搜索设备", Strings.SesrchDevice);
            }
            finally
            {
                CultureInfo.CurrentUICulture = found;
            }
        }
    }
}
