using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device.Profile
{
    //设备描述
    public class DeviceProfile
    {
        /// <summary>
        /// 设备模板Id
        /// </summary>
        public uint DeviceId { get; set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DeviceName { get; set; }
        /// <summary>
        /// 设备描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 设备所属分类
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 厂家名
        /// </summary>
        public string VendorName { get; set; }
        /// <summary>
        /// 订货号
        /// </summary>
        public string OrderNumber { get; set; }
        /// <summary>
        /// 硬件版本
        /// </summary>
        public string HardwareRelease { get; set; }
        /// <summary>
        /// 软件版本
        /// </summary>
        public string SoftwareRelease { get; set; }
        /// <summary>
        /// 大小端定义设置
        /// </summary>
        public bool IsBigEndian { get; set; }
        /// <summary>
        /// 参数结构记录列表
        /// </summary>
        public List<ParameterRecordProfile> RecordDataItems { get; set; }
    }
}
