/*
 * Offers a creation form for gateway projects and builds IOT01Project instances three ways. The
 * first uses a profile and name picked by the user. The second takes a device model name and IP
 * address and reads from the gateway at once. The third uses a configuration file path matched to
 * a profile by device id. The profile list is loaded once in the constructor; SelectedDeviceConfig
 * and DisplayName feed CanCreate.
 */
namespace ElvaTia.Extends.Iot01
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Windows;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using ElvaTia.Extends.Iot01.Device.Profile;
    using ElvaTia.Extends.Iot01.Sources;
    using ElvaTia.Extends.Iot01.Views;
    using ElvaTia.Model;
    using CommonServiceLocator;

    /// <summary>
    /// NonShared creation gives each MEF import its own manager, so selection and name state are
    /// not shared between importers.
    /// </summary>
    [Export(typeof(IProjectManager))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class Iot01ProjectManager : ProjectManagerBase
    {
        private DeviceProfile _deviceConfig;
        private string _displayName = "";
        [ImportingConstructor]
        public Iot01ProjectManager(IOutputMessage outputMessage) : base(Lang.IOTGetway)
        {
            OutputMessage = outputMessage;
            DeviceConfigs = new ObservableCollection<Device.Profile.DeviceProfile>();
            // A failed profile lookup is shown in the output pane and in a message box; the
            // manager is still built, with an empty profile list.
            try
            {
                IProfileService profileService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IProfileService>();
                IEnumerable<DeviceProfile> profiles = profileService.GetDeviceList();
                foreach (var profile in profiles)
                {
                    DeviceConfigs.Add(profile);
                }

            }
            catch (Exception ex)
            {
                outputMessage.ErrorMessage(this, ex.Message);
                MessageBox.Show(ex.Message);
            }
            this.UserView = new ProjectManagerView() { DataContext = this };
        }

        public DeviceProfile SelectedDeviceConfig
        {
            get
            {
                return this._deviceConfig;
            }
            set
            {
                if (this._deviceConfig != value)
                {
                    this._deviceConfig = value;
                    RaisePropertyChanged("SelectedDeviceConfig");
                    RaisePropertyChanged("CanCreate");
                    // Choosing a profile replaces the typed name with the device name; a null
                    // selection keeps the typed name.
                    if (this._deviceConfig != null)
                        this.DisplayName = this._deviceConfig.DeviceName;
                }
            }
        }

        public ObservableCollection<DeviceProfile> DeviceConfigs { get; }

        public override bool CanCreate
        {
            get
            {
                string message;
                // Needs both a selected profile and a valid name.
                return this.SelectedDeviceConfig != null && this.ValidDisplayName(this.DisplayName, out message);
            }
        }

        public IOutputMessage OutputMessage { get; }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                // The trimmed value is compared, but the value as given is stored and notified
                // before validation, so an invalid name is kept and the exception only reports the
                // broken rule.
                if (value.Trim() != this._displayName)
                {
                    this._displayName = value;
                    RaisePropertyChanged("DisplayName");
                    RaisePropertyChanged("CanCreate");
                    if (!this.ValidDisplayName(this._displayName, out string message))
                    {
                        throw new Exception(message);
                    }
                }
            }
        }

        private bool ValidDisplayName(string displayName, out string message)
        {
            // Accepted lengths are 5 to 30 characters inclusive: "abcd" fails and a 30-character
            // name passes.
            if (displayName.Length < 5)
            {
                message = "最短为5个字符";
                return false;
            }
            if (displayName.Length > 30)
            {
                message = "最长30个字符";
                return false;
            }
            message = "";
            return true;
        }

        public override Model.IProject CreateProject()
        {
            return new IOT01Project(DisplayName, SelectedDeviceConfig);
        }

        /// <summary>
        /// The first profile whose DeviceName equals Type is used; because Upload is async void,
        /// the project is returned before the read finishes. An unknown Type throws.
        /// </summary>
        public override IProject AutoCreateProject(string Type, string IP)
        {
            foreach (var item in DeviceConfigs)
            {
                if (item.DeviceName == Type)
                {
                    IOT01Project project = new IOT01Project(Type, item);
                    project.IOT01ProjectProperties.IpAddress = IP;
                    project.Upload();
                    return project;
                }
            }
            throw new Exception("No such model!");

        }

        public override IProject DropInProjectFlies(string FilePath)
        {
            // The file is read here only for its DeviceId and read again by DropInProject; a parse
            // error at this step reaches the caller, while errors inside DropInProject are logged
            // as warnings.
            string jsonStr = File.ReadAllText(FilePath);
            var iot01 = JsonConvert.DeserializeObject<Device.Iot01Device>(jsonStr, new StringEnumConverter());
            foreach (var item in DeviceConfigs)
            {
                if (item.DeviceId == iot01.DeviceId)
                {
                    // The project is named after the matched profile's device name, not after the
                    // file.
                    IOT01Project project = new IOT01Project(item.DeviceName, item);
                    project.DropInProject(FilePath);
                    return project;
                }
            }
            throw new Exception("No such model!");

        }
    }
}
