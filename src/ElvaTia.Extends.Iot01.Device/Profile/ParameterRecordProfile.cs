using System;
using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device.Profile
{
    /// <summary>
    /// 参数锁定的记录格式，或第几条的的记录
    /// </summary>
    public class ParameterRecordProfile
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 编号,查找默认条目编号 1，写默认条目编-1
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 结构长度
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// 设备数
        /// </summary>
        public int ConnectAmount { get; set; }
        //Port
        public PortType PortType { get; set; }
        /// <summary>
        /// PortNum goes with PortType. It has no initializer, so it is 0 unless set.
        /// </summary>
        public int PortNum { get; set; }
        /// <summary>
        /// 参数项
        /// </summary>
        public List<ParameterRefProfile> Refs { get; set; }
    }
}
