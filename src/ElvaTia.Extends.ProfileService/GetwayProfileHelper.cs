using System.Globalization;
using System.Linq;

namespace ElvaTia.Extends.ProfileService
{
    public partial class GetwayProfile
    {
        /// <summary>
        /// 文本ID对应的文本, in the language of the program: "EN-US" when its UI culture is en-US, else "ZH-CN"
        /// </summary>
        public string GetTextByTextID(string textId)
        {
            return GetwayProfileHelper.GetwayTextIdValue(this, textId, CultureInfo.CurrentUICulture.Name == "en-US" ? "EN-US" : "ZH-CN");
        }
    }

    public static class GetwayProfileHelper
    {
        /// <summary>
        /// 文本ID在某语言("ZH-CN", "EN-US")下的文本, from the profile's ExternalTextList; null when it has none
        /// </summary>
        public static string GetwayTextIdValue(GetwayProfile profile, string textId, string language)
        {
            return profile.ExternalTextList?.Text?.FirstOrDefault(m => m.TextId == textId && m.Language == language)?.Value;
        }
    }
}
