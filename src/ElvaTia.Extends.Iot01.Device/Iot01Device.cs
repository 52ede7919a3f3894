using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device
{
    /// <summary>
    /// Parameters holds [name, value-as-text] pairs. The lists start empty and non-null, and
    /// DeviceRemarks starts as "".
    /// </summary>
    public class Iot01Device
    {
        /// <summary>
        /// 设备模板Id
        /// </summary>
        public uint DeviceId { get; set; }
        /// <summary>
        ///参数表参数项
        /// </summary>
        /// <remarks>
        /// [0] 名称
        /// [1] 参数值（字符形式）
        /// </remarks>
        public List<string[]> Parameters = new List<string[]>();
        /// <summary>
        /// 采集协议列表
        /// </summary>
        public List<CollectionProtocol> CollectionProtocolList = new List<CollectionProtocol>();
        //下装协议列表
        public List<ReleaseProtocol> ReleaseProtocolList = new List<ReleaseProtocol>();
        /// <summary>
        /// 设备备注
        /// </summary>
        public string DeviceRemarks { get; set; } = "";
    }
}
