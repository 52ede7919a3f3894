using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device.Profile
{
    //下装协议描述
    public class ReleaseProtocolProfile
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public int ProtocolID { get; set; }
        /// <summary>
        /// 协议名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 协议所需连接端口类型
        /// </summary>
        public PortType PortType { get; set; }
        /// <summary>
        /// Lists here have no initializer, so they stay null unless the profile source fills them
        /// in.
        /// </summary>
        public List<ParameterRecordProfile> RecordDataItems { get; set; }
        /// <summary>
        /// 命令列表
        /// </summary>
        public List<CommandProfile> Commands { get; set; }

    }
}
