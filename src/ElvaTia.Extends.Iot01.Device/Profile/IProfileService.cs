/*
 * Declares a profile source with a Language setting that returns ProfileInfo and DeviceProfile
 * lists, and, for one DeviceProfile, its collection and release protocol profiles. Each list has a
 * sync and a Task-based form, and the file also defines PortType.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElvaTia.Extends.Iot01.Device.Profile
{
    public interface IProfileService
    {
        /// <summary>
        /// 语言
        /// </summary>
        string Language { get; set; }
        /// <summary>
        /// 获取设备基本的配置项
        /// </summary>
        ProfileInfo GetProfileInfo();
        /// <summary>
        /// 设备列表
        /// </summary>
        IEnumerable<DeviceProfile> GetDeviceList();
        /// <summary>
        /// Gives the same list as GetDeviceList, wrapped in a Task.
        /// </summary>
        Task<IEnumerable<DeviceProfile>> GetDeviceListAsync();
        /// <summary>
        /// 采集协议列表
        /// </summary>
        IEnumerable<CollectionProtocolProfile> GetCollectionProtocolList(DeviceProfile deviceConfig);
        /// <summary>
        /// Takes a DeviceProfile, such as an entry returned by GetDeviceList, and gives the
        /// collection protocols for that device in a Task.
        /// </summary>
        Task<IEnumerable<CollectionProtocolProfile>> GetCollectionProtocolListAsync(DeviceProfile deviceConfig);
        /// <summary>
        /// 下装协议
        /// </summary>
        IEnumerable<ReleaseProtocolProfile> GetReleaseProtocolList(DeviceProfile deviceConfig);
        /// <summary>
        /// Gives the release protocols for the given DeviceProfile in a Task.
        /// </summary>
        Task<IEnumerable<ReleaseProtocolProfile>> GetReleaseProtocolListAsync(DeviceProfile deviceConfig);
    }
    //连接port类型
    public enum PortType
    {
        /// <summary>
        /// Serial
        /// </summary>
        SerialPort,
        /// <summary>
        /// Ethernet
        /// </summary>
        EthernetPort
    }
}
