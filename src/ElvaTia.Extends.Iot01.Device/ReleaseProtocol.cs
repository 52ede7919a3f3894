using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device
{
    //下装协议
    public class ReleaseProtocol
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public int ProtocolID { get; set; }
        /// <summary>
        ///参数表参数项
        /// </summary>
        /// <remarks>
        /// [0] 名称
        /// [1] 参数值（字符形式）
        /// </remarks>
        public List<string[]> Parameters = new List<string[]>();
        /// <summary>
        /// 指令列表
        /// </summary>
        public List<ReleaseCommand> Commands = new List<ReleaseCommand>();
    }
}
