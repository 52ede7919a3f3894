/*
 * Holds a display name and a device profile list that is filled once, at construction, from
 * MockService.GetDeviceList; DeviceConfigs has no setter, so the collection instance is never
 * replaced.
 */
using System.Collections.ObjectModel;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.MockConfigService;
using GalaSoft.MvvmLight;
namespace ElvaTia.Extends.Iot01.ViewModel
{
    public class Iot01ProjectViewModel : ViewModelBase
    {
        /// <summary>
        /// A plain auto-property: setting it raises no property-changed notification, while
        /// DeviceConfigs notifies bindings on each Add.
        /// </summary>
        public string DisplayName
        {
            get;
            set;
        } = "New Iot";

        public Iot01ProjectViewModel()
        {
            DeviceConfigs = new ObservableCollection<DeviceProfile>();
            MockService mockService = new MockService();
            foreach (var it in mockService.GetDeviceList())
            {
                DeviceConfigs.Add(it);
            }
        }
        public ObservableCollection<DeviceProfile> DeviceConfigs { get; }
    }

}
