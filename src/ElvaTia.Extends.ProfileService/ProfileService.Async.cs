using ElvaTia.Extends.Iot01.Device.Profile;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElvaTia.Extends.ProfileService
{
    public partial class ProfileService
    {
        /// <summary>
        /// 获取多个Device配置 (异步)
        /// </summary>
        public Task<IEnumerable<DeviceProfile>> GetDeviceListAsync()
        {
            // The lookup runs on a thread-pool thread. Its exceptions surface only when the task
            // is awaited.
            return Task.Run(() => this.GetDeviceList());
        }

        /// <summary>
        /// 获取多个采集协议配置 (异步)
        /// </summary>
        public Task<IEnumerable<CollectionProtocolProfile>> GetCollectionProtocolListAsync(DeviceProfile deviceConfig)
        {
            // An unknown device id faults the returned task rather than throwing at this call.
            return Task.Run(() => this.GetCollectionProtocolList(deviceConfig));
        }

        /// <summary>
        /// 获取发布协议 (异步)
        /// </summary>
        public Task<IEnumerable<ReleaseProtocolProfile>> GetReleaseProtocolListAsync(DeviceProfile deviceConfig)
        {
            return Task.Run(() => this.GetReleaseProtocolList(deviceConfig));
        }
    }
}
