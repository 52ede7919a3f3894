namespace ElvaTia.Extends.Iot01.Device.Profile
{
    //配置文件的基本信息
    public class ProfileInfo
    {
        /// <summary>
        /// Plain text properties with no validation; each stays null until set.
        /// </summary>
        public string SoftwareName { get; set; }
        public string SoftwareVersion { get; set; }
        public string AboutInformation { get; set; }
        public string CorporateName { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyEmail { get; set; }
        public string CompanyWebsite { get; set; }
    }
}
