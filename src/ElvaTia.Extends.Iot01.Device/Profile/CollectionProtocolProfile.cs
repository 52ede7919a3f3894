using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device.Profile
{
    //采集协议描述
    public class CollectionProtocolProfile
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public int ProtocolID { get; set; }
        /// <summary>
        /// 协议类别名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 协议所需连接端口类型
        /// </summary>
        public PortType PortType { get; set; }
        /// <summary>
        /// 大小端定义设置
        /// </summary>
        public bool IsBigEndian { get; set; }
        /// <summary>
        /// 协议描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 厂家名
        /// </summary>
        public string VendorName { get; set; }
        /// <summary>
        /// 协议所属分类
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 参数结构记录列表
        /// </summary>
        public List<ParameterRecordProfile> RecordDataItems { get; set; }
        /// <summary>
        /// 指令列表
        /// </summary>
        public List<CommandProfile> Commands { get; set; }
    }
    /// <summary>
    /// 命令
    /// </summary>
    public class CommandProfile
    {
        /// <summary>
        /// 命令类型
        /// </summary>
        public int CommandType { get; set; }
        /// <summary>
        /// 命令名称
        /// </summary>
        public string CommandName { get; set; }
        /// <summary>
        /// 参数集合引用
        /// </summary>
        public int DataArea { get; set; }
        /// <summary>
        /// 是否是读命令
        /// </summary>
        public bool IsRead { get; set; }
        /// <summary>
        /// 关联指令数
        /// </summary>
        public int RelateAmount { get; set; }
        /// <summary>
        /// 参数项
        /// </summary>
        public List<ParameterRefProfile> Refs { get; set; }
    }
}
