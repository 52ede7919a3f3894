namespace JaltaRix.DllResouces {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaltaRix.DllResouces.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查找类似 Cancel 的本地化字符串。
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 中文 的本地化字符串。
        /// </summary>
        public static string Chinese {
            get {
                return ResourceManager.GetString("Chinese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Config 的本地化字符串。
        /// </summary>
        public static string Config {
            get {
                return ResourceManager.GetString("Config", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置设备IP配置失败 的本地化字符串。
        /// </summary>
        public static string ConfigNetFail {
            get {
                return ResourceManager.GetString("ConfigNetFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置设备IP配置成功 的本地化字符串。
        /// </summary>
        public static string ConfigNetSuccess {
            get {
                return ResourceManager.GetString("ConfigNetSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 端口配置 的本地化字符串。
        /// </summary>
        public static string ConfigurePort {
            get {
                return ResourceManager.GetString("ConfigurePort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 返回数据校验错误,应为：{2} {3},错误码({0} {1}),正确码应为 的本地化字符串。
        /// </summary>
        public static string CRCError {
            get {
                return ResourceManager.GetString("CRCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备类型 的本地化字符串。
        /// </summary>
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 DNS服务器1 的本地化字符串。
        /// </summary>
        public static string DNSServerIP {
            get {
                return ResourceManager.GetString("DNSServerIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 DNS服务器2 的本地化字符串。
        /// </summary>
        public static string DNSServerIP_Spare {
            get {
                return ResourceManager.GetString("DNSServerIP_Spare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 下载 的本地化字符串。
        /// </summary>
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 启用DHCP 的本地化字符串。
        /// </summary>
        public static string EnableDHCP {
            get {
                return ResourceManager.GetString("EnableDHCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 English 的本地化字符串。
        /// </summary>
        public static string English {
            get {
                return ResourceManager.GetString("English", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误码为 的本地化字符串。
        /// </summary>
        public static string ErrCode {
            get {
                return ResourceManager.GetString("ErrCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 通信数据长度不为{0},为 的本地化字符串。
        /// </summary>
        public static string ErrDataLength {
            get {
                return ResourceManager.GetString("ErrDataLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在执行 的本地化字符串。
        /// </summary>
        public static string Executing {
            get {
                return ResourceManager.GetString("Executing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 执行状态 的本地化字符串。
        /// </summary>
        public static string ExecutionState {
            get {
                return ResourceManager.GetString("ExecutionState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网关 的本地化字符串。
        /// </summary>
        public static string GatwaytIP {
            get {
                return ResourceManager.GetString("GatwaytIP", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 GSD地址 的本地化字符串。
        /// </summary>
        public static string GSDPath {
            get {
                return ResourceManager.GetString("GSDPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 硬件版本 的本地化字符串。
        /// </summary>
        public static string HardwareVersion {
            get {
                return ResourceManager.GetString("HardwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 IP地址 的本地化字符串。
        /// </summary>
        public static string IP {
            get {
                return ResourceManager.GetString("IP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 语言 的本地化字符串。
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 灯光控制 的本地化字符串。
        /// </summary>
        public static string LightControl {
            get {
                return ResourceManager.GetString("LightControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备点灯失败 的本地化字符串。
        /// </summary>
        public static string LightFail {
            get {
                return ResourceManager.GetString("LightFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 灯光 的本地化字符串。
        /// </summary>
        public static string Lighting {
            get {
                return ResourceManager.GetString("Lighting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备点灯成功 的本地化字符串。
        /// </summary>
        public static string LightSuccess {
            get {
                return ResourceManager.GetString("LightSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 MAC地址 的本地化字符串。
        /// </summary>
        public static string MAC {
            get {
                return ResourceManager.GetString("MAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 消息 的本地化字符串。
        /// </summary>
        public static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重启网卡需要管理员权限才能执行 的本地化字符串。
        /// </summary>
        public static string NeedAdministrator {
            get {
                return ResourceManager.GetString("NeedAdministrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置参数后请设备重新上电使配置生效 的本地化字符串。
        /// </summary>
        public static string NeedReset {
            get {
                return ResourceManager.GetString("NeedReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网卡 的本地化字符串。
        /// </summary>
        public static string NetworkCard {
            get {
                return ResourceManager.GetString("NetworkCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备未回复 的本地化字符串。
        /// </summary>
        public static string NoResponse {
            get {
                return ResourceManager.GetString("NoResponse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确定 的本地化字符串。
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 参数设置 的本地化字符串。
        /// </summary>
        public static string ParameterSetting {
            get {
                return ResourceManager.GetString("ParameterSetting", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请选择模块 的本地化字符串。
        /// </summary>
        public static string PleaseSelectModule {
            get {
                return ResourceManager.GetString("PleaseSelectModule", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 请选择要配置的模块的网络端口 的本地化字符串。
        /// </summary>
        public static string PleaseSelectNetworkCard {
            get {
                return ResourceManager.GetString("PleaseSelectNetworkCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使能后请设备 重启 生效 的本地化字符串。
        /// </summary>
        public static string RestartFailure {
            get {
                return ResourceManager.GetString("RestartFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 搜索 的本地化字符串。
        /// </summary>
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 搜索完成 的本地化字符串。
        /// </summary>
        public static string SearchFinish {
            get {
                return ResourceManager.GetString("SearchFinish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在搜索 的本地化字符串。
        /// </summary>
        public static string Searching {
            get {
                return ResourceManager.GetString("Searching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 搜索完成，未找到设备 的本地化字符串。
        /// </summary>
        public static string SearchNoDevice {
            get {
                return ResourceManager.GetString("SearchNoDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 搜索设备 的本地化字符串。
        /// </summary>
        public static string SesrchDevice {
            get {
                return ResourceManager.GetString("SesrchDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 软件版本 的本地化字符串。
        /// </summary>
        public static string SoftwareConfig {
            get {
                return ResourceManager.GetString("SoftwareConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 软件版本 的本地化字符串。
        /// </summary>
        public static string SoftwareVersion {
            get {
                return ResourceManager.GetString("SoftwareVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 子网掩码 的本地化字符串。
        /// </summary>
        public static string SubnetMask {
            get {
                return ResourceManager.GetString("SubnetMask", resourceCulture);
            }
        }
    }
}
