/*
 * Models one gateway project in the tree: it holds a parameter model plus collection and publish
 * channel nodes, and moves their combined state to and from an Iot01Device snapshot.
 * GetDeviceParameters gathers that snapshot for download to the gateway, for export to a .ljp file
 * and as the request body of an upload. SetDeviceParameters applies a snapshot read back from the
 * gateway or from a file. The menu items built in the constructor drive these paths, and download,
 * upload and import report failures through OutputMessage instead of throwing.
 */
namespace ElvaTia.Extends.Iot01
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using GalaSoft.MvvmLight.Messaging;
    using Newtonsoft.Json;
    using ElvaTia.Extends.Iot01.Device;
    using ElvaTia.Extends.Iot01.Device.Profile;
    using ElvaTia.Extends.Iot01.Models;
    using ElvaTia.Extends.Iot01.Sources;
    using ElvaTia.Extends.Iot01.Views;
    using ElvaTia.Model;
    using System.IO;
    using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
    using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
    using CommonServiceLocator;
    using Newtonsoft.Json.Converters;
    public class IOT01Project : ProjectBase
    {
        public IOT01Project(string displayName, DeviceProfile deviceConfig) : base(displayName, deviceConfig.DeviceName)
        {
            try
            {
                // Set first: ReleaseProtocolItem's constructor reads DeviceConfig from this
                // project to look up its publish protocols.
                this.DeviceConfig = deviceConfig;
                this.IsExpanded = true;
                this.IOT01ProjectProperties = new IOT01ProjectProperties(this);
                this.CollectionProtocol = new CollectionProtocolItem(this);
                this.ReleaseProtocol = new ReleaseProtocolItem(this);
                // Tree order is collection node first, publish node second.
                Children.Add(CollectionProtocol);
                Children.Add(ReleaseProtocol);
                MenuItemBase mDownload = new MenuItemBase(Lang.Downlaod, async () =>
                {
                    try
                    {
                        // Progress<T> posts each report to the context captured at creation, so
                        // these handlers run on the thread that started the download.
                        Progress<string> progress_Output = new Progress<string>();
                        Progress<ProgressState_Update> progress_state = new Progress<ProgressState_Update>();
                        progress_Output.ProgressChanged += (s, n) =>
                        {
                            OutputMessage.InfoMessage(this, n);
                        };

                        progress_state.ProgressChanged += (s, n) =>
                         {
                             // Integer percentage, logged only when even: Current 37 of Total 200
                             // gives 3700/200 = 18 and is logged as 18%, while 39 of 200 gives 19
                             // and is skipped.
                             if (n.Current * 100 / n.Total % 2 == 0)
                                 OutputMessage.InfoMessage(this, Lang.HaveDownload + (n.Current * 100 / n.Total).ToString() + "%");
                         };

                        // The same snapshot is written to Config.txt in the working directory
                        // before it is sent, so it stays on disk even if sending fails.
                        var configuation = this.GetDeviceParameters();
                        System.IO.File.WriteAllText("Config.txt", JsonConvert.SerializeObject(configuation));

                        IDeviceService deviceService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDeviceService>();

                        // When no device service is registered the catch below reports it.
                        if (deviceService == null) throw new Exception("No IDeviceService is registered: nothing was sent to the gateway.");
                        // Address and port come from the properties panel, where the port has no
                        // setter and stays at 1024.
                        await deviceService.SetDeviceAsync(this.IOT01ProjectProperties.IpAddress, this.IOT01ProjectProperties.Port, configuation, progress_Output, progress_state);
                    }
                    catch (Exception ex)
                    {

                        OutputMessage.ErrorMessage(this.DisplayName, ex.Message);
                    }
                });


                MenuItemBase mUpload = new MenuItemBase(Lang.Upload, async () =>
                {
                    Upload();
                });
                MenuItemBase mExport = new MenuItemBase(Lang.Export, () =>
                {
                    SaveProject();
                });

                MenuItemBase mImport = new MenuItemBase(Lang.Import, () =>
                {
                    ImportProject();
                });
                MenuItemBase mDelete = new MenuItemBase(Lang.DeleteProject, () =>
                {
                    DeleteProject();
                });
                // Menu order is upload, download, export, import, delete, whatever order the items
                // were built in.
                MenuItems.Add(mUpload);
                MenuItems.Add(mDownload);
                MenuItems.Add(mExport);
                MenuItems.Add(mImport);
                MenuItems.Add(mDelete);
                // One record model per profile record; this order is the one GetParametersList and
                // SetParametersList use.
                this.ParameterModel = new ParameterModel(deviceConfig.RecordDataItems);

                this.UserView = new IOT01ProjectParameterView() { DataContext = this };

            }
            catch (Exception)
            {
                throw;
            }
        }

        public ParameterModel ParameterModel { get; set; }

        public DeviceProfile DeviceConfig { get; }
        public ReleaseProtocolItem ReleaseProtocol { get; }

        public CollectionProtocolItem CollectionProtocol { get; }

        public IOT01ProjectProperties IOT01ProjectProperties { get; }
        public override object Properties { get { return IOT01ProjectProperties; } }

        public void DeleteProject()
        {
            // The delete itself is left to whichever recipient listens on this message token; this
            // method only announces it.
            Messenger.Default.Send<IProject>(this, "ViewModel_DeleteProject");
        }

        /// <summary>
        /// async void: callers, including AutoCreateProject, cannot await it, and any exception is
        /// caught and logged here instead of reaching them.
        /// </summary>
        public async void Upload()
        {
            try
            {
                Progress<string> progress_Output = new Progress<string>();
                Progress<ProgressState_Update> progress_state = new Progress<ProgressState_Update>();
                progress_Output.ProgressChanged += (s, n) =>
                {
                    OutputMessage.InfoMessage(this, n);
                };

                progress_state.ProgressChanged += (s, n) =>
                {
                    // Logged only at whole multiples of ten percent: 45 of 150 gives 4500/150 = 30
                    // and is logged, and 46 of 150 also truncates to 30 and is logged again.
                    if (n.Current * 100 / n.Total % 10 == 0)
                        OutputMessage.InfoMessage(this, Lang.HaveUpload + (n.Current * 100 / n.Total).ToString() + "%");
                };

                // The local configuration is sent along with the read request; when no device
                // service is registered the catch below reports it.
                Iot01Device iot01Device = GetDeviceParameters();
                IDeviceService deviceService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IDeviceService>();

                if (deviceService == null) throw new Exception("No IDeviceService is registered: nothing was read from the gateway.");
                iot01Device = await deviceService.GetIot01DeviceAsync(this.IOT01ProjectProperties.IpAddress, this.IOT01ProjectProperties.Port, iot01Device, progress_Output, progress_state);

                // A null result leaves the project untouched and logs nothing.
                if (iot01Device != null)
                {
                    SetDeviceParameters(iot01Device);
                    // The IP address is taken from the second entry of the first parameter record;
                    // a read-back with no records throws here and is reported by the catch below.
                    this.IOT01ProjectProperties.IpAddress = iot01Device.Parameters[0][1];
                    OutputMessage.InfoMessage(this, Lang.UploadSuccessful);
                }
            }
            catch (Exception ex)
            {

                OutputMessage.ErrorMessage(this.DisplayName, ex.Message);
            }
        }

        public void SaveProject()
        {
            // Nothing is written if the dialog is cancelled; a failed write is not caught here.
            SaveFileDialog saveFileDialog = new SaveFileDialog() { Filter = "LJP文件 | *.ljp" };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Iot01Device iot01Device = GetDeviceParameters();
                System.IO.File.WriteAllText(saveFileDialog.FileName, JsonConvert.SerializeObject(iot01Device));
                OutputMessage.InfoMessage(this, Lang.ExportedConfigurationFile + saveFileDialog.FileName);
            }
        }

        public void ImportProject()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog() { Filter = "LJP | *.ljp" };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // StringEnumConverter lets enum fields stored as names be read back; a
                    // malformed file lands in the catch and is logged as a warning with the full
                    // exception text.
                    Iot01Device iot01Device = JsonConvert.DeserializeObject<Iot01Device>(System.IO.File.ReadAllText(openFileDialog.FileName), new StringEnumConverter());
                    OutputMessage.InfoMessage(this, Lang.ImportedConfigurationFile + openFileDialog.FileName);
                    // The import message is logged before the values are applied, so it appears
                    // even when applying them then fails.
                    SetDeviceParameters(iot01Device);
                    this.IOT01ProjectProperties.IpAddress = iot01Device.Parameters[0][1];
                }
                catch (Exception ex)
                {

                    OutputMessage.WarningMessage(this, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Same steps as ImportProject, but for a path given by the caller;
        /// Iot01ProjectManager.DropInProjectFlies calls it on a newly built project.
        /// </summary>
        public void DropInProject(string FileName)
        {
            try
            {
                Iot01Device iot01Device = JsonConvert.DeserializeObject<Iot01Device>(System.IO.File.ReadAllText(FileName), new StringEnumConverter());
                OutputMessage.InfoMessage(this, Lang.ImportedConfigurationFile + FileName);
                SetDeviceParameters(iot01Device);
                this.IOT01ProjectProperties.IpAddress = iot01Device.Parameters[0][1];
            }
            catch (Exception ex)
            {

                OutputMessage.WarningMessage(this, ex.ToString());
            }
        }

        private Iot01Device GetDeviceParameters()
        {
            Iot01Device iot01Device = new Iot01Device();
            // DeviceId comes from the profile and not from any loaded file, so every snapshot
            // carries this project's own device id.
            iot01Device.DeviceId = DeviceConfig.DeviceId;       //设备Id
            iot01Device.Parameters = ParameterModel.GetParametersList();//参数
            iot01Device.CollectionProtocolList = CollectionProtocol.GetCollectionProtocolList();//采集协议
            iot01Device.ReleaseProtocolList = ReleaseProtocol.GetReleaseProtocolList();//发布协议
            iot01Device.DeviceRemarks = IOT01ProjectProperties.DeviceRemarks;
            return iot01Device;
        }

        private void SetDeviceParameters(Iot01Device iot01Device)
        {
            // Open editor views are closed first, because the channel nodes behind them are
            // replaced by the Set calls below.
            Messenger.Default.Send(this.UserView, "DockView_CloseContentView");
            if (CollectionProtocol.CollectionProtocolChildren != null)
                foreach (CollectionProtocolChild collectionProtocolChild in CollectionProtocol.CollectionProtocolChildren)
                    Messenger.Default.Send(collectionProtocolChild.UserView, "DockView_CloseContentView");
            if (ReleaseProtocol.ReleaseProtocolChildren != null)
                foreach (ReleaseProtocolChild releaseProtocolChild in ReleaseProtocol.ReleaseProtocolChildren)
                    Messenger.Default.Send(releaseProtocolChild.UserView, "DockView_CloseContentView");

            // Parameters are applied by position, so the snapshot's records must follow the
            // profile's record order.
            this.ParameterModel.SetParametersList(iot01Device.Parameters);
            this.CollectionProtocol.SetCollectionProtocolList(iot01Device.CollectionProtocolList);
            this.ReleaseProtocol.SetReleaseProtocolList(iot01Device.ReleaseProtocolList);
            // Setting the remark also rewrites the project's DisplayName as name(remark) through
            // the properties setter.
            IOT01ProjectProperties.DeviceRemarks = iot01Device.DeviceRemarks;
        }
    }
}
