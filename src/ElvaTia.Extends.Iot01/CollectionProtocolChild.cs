/*
 * Models one collection channel in the project tree: its channel-level parameters, the commands
 * its profile offers, and the commands the user has selected. The constructor names the channel
 * after its profile's default name plus a per-protocol counter, builds the available command
 * wrappers, and registers copy, delete and rename menu items. Get/SetCollectionCommands and
 * Get/SetCollectionParameters move selected commands and channel parameters to and from plain
 * arrays for saving and loading. OneButtonPublishing and AutoAdd link selected commands to release
 * commands on the release channel whose ProtocolID is 1, creating that channel when absent and
 * computing addresses from the AutoAddRelase settings.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json.Linq;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.Models;
using ElvaTia.Extends.Iot01.Sources;
using ElvaTia.Extends.Iot01.Views;
using ElvaTia.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ElvaTia.Extends.Iot01
{
    public class CollectionProtocolChild : NodeItemBase , IRenameable
    {
        /// <summary>
        /// Adds one release command per selected collection command, in selection order, and
        /// relates each to its collection command. It does not check whether earlier runs already
        /// added some.
        /// </summary>
        public ICommand OneButtonPublishing
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // A project with no release channel at all gets one built from the release
                        // profile whose ProtocolID is 1.
                        if(CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren.Count == 0)
                        {
                            ReleaseProtocolProfile releaseProtocolProfile = CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocols.Where(p => p.ProtocolID == 1).FirstOrDefault();
                            CollectionProtocolItem.IOT01Project.ReleaseProtocol.AddReleaseProtocolChild(releaseProtocolProfile);
                        }
                        // A second check covers projects that already have release channels but
                        // none with ProtocolID 1.
                        if (CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren.Count >0)
                        {
                            bool hasModbusChannel = false;
                            foreach (var item in CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren)
                            {
                                if (item.ReleaseProtocolProfile.ProtocolID == 1)
                                {
                                    hasModbusChannel = true;
                                    break;
                                }
                            }
                            if (!hasModbusChannel)
                            {
                                ReleaseProtocolProfile releaseProtocolProfile = CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocols.Where(p => p.ProtocolID == 1).FirstOrDefault();
                                CollectionProtocolItem.IOT01Project.ReleaseProtocol.AddReleaseProtocolChild(releaseProtocolProfile);
                            }
                        }
                        int commandCount = 0;
                        if (CollectionCommandModelsSelected != null)
                            commandCount = CollectionCommandModelsSelected.Count();

                        // Only the first release channel with ProtocolID 1 receives commands,
                        // because of the break below.
                        foreach (var item in CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren)
                        {
                            if(item.ReleaseProtocolProfile.ProtocolID == 1)
                            {
                                // The first available release command of that channel acts as the
                                // template. Each AddReleaseCommand call appends a selected release
                                // command, whose parameters are then set through the last entry of
                                // ReleaseProtocolModelSelecteds.
                                ReleaseCommandModelAvaliable avaliableCommand = item.ReleaseProtocolModelAvaliables.FirstOrDefault();

                                for (int i = 0; i < commandCount; i++)
                                {
                                    avaliableCommand.AddReleaseCommand();
                                    item.ReleaseProtocolModelSelecteds[item.ReleaseProtocolModelSelecteds.Count-1].ParameterRefModels[1].Value = AutoAddRelaseModbusArea.ToString();
                                    // The address is i * interval + start, computed as int. For
                                    // example, start 100, interval 2 and three commands give 100,
                                    // 102 and 104.
                                    item.ReleaseProtocolModelSelecteds[item.ReleaseProtocolModelSelecteds.Count-1].ParameterRefModels[2].Value = ( i * AutoAddRelaseModbusInterval + AutoAddRelaseModbusStarAddress).ToString();
                                    item.ReleaseProtocolModelSelecteds[item.ReleaseProtocolModelSelecteds.Count - 1].RelateCollectionCommand(CollectionCommandModelsSelected[i]);
                                }
                                break;
                            }
                        }
                    }
                    catch (Exception excep)
                    {
                        MessageBox.Show(excep.Message);
                    }
                });
            }
        }
        private bool autoAddRelase;
        /// <summary>
        /// These defaults are used for the area value written into parameter 1 and the step between
        /// consecutive addresses.
        /// </summary>
        private int autoAddRelaseModbusArea = 4;
        private ushort autoAddRelaseModbusStarAddress;
        private ushort autoAddRelaseModbusInterval = 1;
        public bool AutoAddRelase { get=>autoAddRelase; set { autoAddRelase = value; RaisePropertyChanged("AutoAddRelase");} }
        public int AutoAddRelaseModbusArea { get => autoAddRelaseModbusArea; set { autoAddRelaseModbusArea = value; RaisePropertyChanged("AutoAddRelaseModbusArea"); } }
        public ushort AutoAddRelaseModbusStarAddress { get => autoAddRelaseModbusStarAddress; set { autoAddRelaseModbusStarAddress = value; RaisePropertyChanged("AutoAddRelaseModbusStarAddress"); } }
        public ushort AutoAddRelaseModbusInterval { get => autoAddRelaseModbusInterval; set { autoAddRelaseModbusInterval = value; RaisePropertyChanged("AutoAddRelaseModbusInterval"); } }
        public override string DisplayName
        {
            get
            {
                // The name is stored as the first value of the first parameter record, so renaming
                // and loading parameters share the same storage.
                return ParameterModel.ParameterRecordModels[0].ParameterRefModels[0].Value;
            }
            set
            {
                // Trimming happens before the empty check, so a name made only of spaces is
                // rejected with an exception.
                string trimmed = value.Trim();
                if (string.IsNullOrEmpty(trimmed))
                {
                    throw new Exception("The name can't be empty!");
                }
                // An unchanged name returns early without raising DisplayName.
                if (ParameterModel.ParameterRecordModels[0].ParameterRefModels[0].Value == trimmed)
                {
                    return;
                }
                ParameterModel.ParameterRecordModels[0].ParameterRefModels[0].Value = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        public string GetCurrentName()
        {
            return DisplayName;
        }

        /// <summary>
        /// Trims the new name and skips the setter when it already equals the current name. The
        /// setter still throws on an empty result.
        /// </summary>
        public void SetCurrentName(string newname)
        {
            string name = newname.Trim();
            if (name.Equals(DisplayName))
            {
                return;
            }
            DisplayName = name;
        }

        /// <summary>
        /// Every name is accepted here, so only the DisplayName setter rejects blank names.
        /// </summary>
        public bool IsNameValid(string name)
        {
            return true;
        }

        public CollectionProtocolChild(string displayName, CollectionProtocolItem collectionProtocolItem, CollectionProtocolProfile collectionProtocol)
        {
            CollectionProtocol = collectionProtocol;
            CollectionProtocolItem = collectionProtocolItem;
            ParameterModel = new ParameterModel(CollectionProtocol.RecordDataItems);
            // Counts existing channels with the same ProtocolID to build a suffix. For example,
            // two such siblings give i = 3 and the name "<default>_3".
            int i = 1;

            if (collectionProtocolItem.CollectionProtocolChildren != null)
            {
                foreach (var item in collectionProtocolItem.CollectionProtocolChildren)
                {
                    if (item.CollectionProtocol.ProtocolID == collectionProtocol.ProtocolID)
                    {
                        i++;
                    }
                }
            }

            // The setter can run this early because ParameterModel has already been built from the
            // profile's RecordDataItems.
            DisplayName = ParameterModel.ParameterRecordModels[0].ParameterRefModels[0].Value + "_" + i.ToString();
            CollectionCommandModels = new ObservableCollection<CollectionCommandModelAvaliable>();
            CollectionCommandModelsSelected = new ObservableCollection<CollectionCommandModelSelected>();
            // The view binds directly to this object as its DataContext.
            UserView = new CollectionChildView { DataContext = this };
            foreach (var item in collectionProtocol.Commands)
            {
                CollectionCommandModels.Add(new CollectionCommandModelAvaliable(this, item));
            }
            // Built after CollectionCommandModelsSelected exists, because the properties object
            // subscribes to that collection's CollectionChanged.
            ProtocolChildProperties = new CollectionProtocolChildProperties(this);

            MenuItems.Add(new MenuItemBase(Lang.CopyAndPasteTheChannel, () =>
            {
                try
                {
                    // The message is written only when CopyCollectionProtocolChild returns true.
                    if (collectionProtocolItem.CopyCollectionProtocolChild(this))
                    {
                        OutputMessage.InfoMessage(Lang.CollectionChannel, String.Format(Lang.CopyCompleted, DisplayName));
                    }
                }
                catch (Exception ex)
                {
                    OutputMessage.ErrorMessage(Lang.CollectionChannel, String.Format(Lang.CopyError, this.DisplayName));
                    MessageBox.Show(ex.Message);
                }
            }, true));

            MenuItems.Add(new MenuItemBase(Lang.DeleteTheChannel, () =>
            {
                try
                {
                    // Each DeleteCommand removes its model from this collection, so deleting index
                    // 0 repeatedly empties the list and releases every command id before the
                    // channel itself is removed.
                    while (CollectionCommandModelsSelected.Count > 0)
                    {
                        CollectionCommandModelsSelected[0].DeleteCommand.Execute(null);
                    }
                    collectionProtocolItem.DeleteCollectionProtocolChild(this);
                    OutputMessage.InfoMessage(this, String.Format(Lang.DeleteCompleted, DisplayName));
                }
                catch (Exception ex)
                {
                    OutputMessage.ErrorMessage(this, String.Format(Lang.DeleteError, DisplayName));
                    MessageBox.Show(ex.Message);
                }
            }, true));
            MenuItems.Add(new MenuItemBase(Lang.Rename, () =>
            {
                ShowRenameWindow(this);
            }));

        }
        #region 重命名

        private void ShowRenameWindow(IRenameable renameable)
        {
            RenameWindow renameWindow = new RenameWindow(renameable)
            {
                Owner = Application.Current.MainWindow
            };
            renameWindow.ShowDialog();
        }

        #endregion

        /// <summary>
        /// Copies each selected command's current values into its CollectionCommand as a single-row
        /// Parameters list, then returns those same CollectionCommand objects rather than copies.
        /// </summary>
        public List<CollectionCommand> GetCollectionCommands()
        {
            List<CollectionCommand> collectionCommands = new List<CollectionCommand>();
            foreach (var item in CollectionCommandModelsSelected)
            {
                string[] values = new string[item.ParameterRefModels.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = item.ParameterRefModels[i].Value;
                }
                item.CollectionCommand.Parameters = new List<string[]>() { values };
                collectionCommands.Add(item.CollectionCommand);
            }
            return collectionCommands;
        }

        /// <summary>
        /// Rebuilds the selected commands from saved data; each saved command is matched by
        /// CommandType to an available profile. A saved type without a matching profile is skipped.
        /// </summary>
        public void SetCollectionCommands(List<CollectionCommand> collectionCommands)
        {
            // Cleared models are dropped directly, without running their DeleteCommand.
            CollectionCommandModelsSelected.Clear();

            for (int i = 0; i < collectionCommands.Count; i++)
            {
                foreach (var command in CollectionCommandModels)
                {
                    // int.Parse throws on a saved type that is not numeric. The first profile with
                    // an equal type wins.
                    if (command.CommandProfile.CommandType == int.Parse(collectionCommands[i].CommandType))
                    {
                        CollectionCommandModelSelected collectionCommandModelSelected = new CollectionCommandModelSelected(this, command.CommandProfile);
                        CollectionCommandModelsSelected.Add(collectionCommandModelSelected);
                        // Saved values overwrite the constructor's defaults by index, including
                        // the id suffix on offset-zero refs. A saved row longer than the profile's
                        // refs throws.
                        for (int j = 0; j < collectionCommands[i].Parameters[0].Count(); j++)
                        {
                            collectionCommandModelSelected.ParameterRefModels[j].Value = collectionCommands[i].Parameters[0][j];
                        }
                        // The constructor reserved a fresh id. When it differs from the saved one,
                        // the fresh id goes back through AddAvaliableIdList and the saved id is
                        // adopted and taken out through DeleteAvaliableIdList.
                        if (collectionCommandModelSelected.CollectionCommand.CommandId != collectionCommands[i].CommandId)
                        {
                            CollectionProtocolItem.AddAvaliableIdList(collectionCommandModelSelected.CollectionCommand.CommandId);
                            collectionCommandModelSelected.CollectionCommand.CommandId = collectionCommands[i].CommandId;
                            CollectionProtocolItem.DeleteAvaliableIdList(collectionCommands[i].CommandId);
                        }
                        // Keeps the saved type text as it was, instead of the one the constructor
                        // derived from the profile.
                        collectionCommandModelSelected.CollectionCommand.CommandType = collectionCommands[i].CommandType;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one string array per parameter record, in record order. SetCollectionParameters
        /// reads them back in the same order.
        /// </summary>
        public List<string[]> GetCollectionParameters()
        {
            List<string[]> result = new List<string[]>();
            foreach (var item in ParameterModel.ParameterRecordModels)
            {
                result.Add(item.GetParameters());
            }
            return result;
        }

        /// <summary>
        /// Values must hold at least as many arrays as there are records, or indexing throws.
        /// </summary>
        public void SetCollectionParameters(List<string[]> Values)
        {
            for (int i = 0; i < ParameterModel.ParameterRecordModels.Count(); i++)
            {
                ParameterModel.ParameterRecordModels[i].SetParameters(Values[i]);
            }
            // Raised because record 0 holds the channel name.
            RaisePropertyChanged("DisplayName");
        }

        /// <summary>
        /// Links one newly added collection command to a new release command, but only while
        /// AutoAddRelase is on. It makes sure a release channel with ProtocolID 1 exists first,
        /// just as OneButtonPublishing does.
        /// </summary>
        public void AutoAdd(CollectionCommandModelSelected collectionCommand)
        {
            if (AutoAddRelase)
            {
                #region 添加通讯协议
                if (CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren.Count == 0)
                {
                    ReleaseProtocolProfile releaseProtocolProfile = CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocols.Where(p => p.ProtocolID == 1).FirstOrDefault();
                    CollectionProtocolItem.IOT01Project.ReleaseProtocol.AddReleaseProtocolChild(releaseProtocolProfile);
                }
                if (CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren.Count > 0)
                {
                    bool hasModbusChannel = false;
                    foreach (var item in CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren)
                    {
                        if (item.ReleaseProtocolProfile.ProtocolID == 1)
                        {
                            hasModbusChannel = true;
                            break;
                        }
                    }
                    if (!hasModbusChannel)
                    {
                        ReleaseProtocolProfile releaseProtocolProfile = CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocols.Where(p => p.ProtocolID == 1).FirstOrDefault();
                        CollectionProtocolItem.IOT01Project.ReleaseProtocol.AddReleaseProtocolChild(releaseProtocolProfile);
                    }
                }
                #endregion

                // The count already includes the command being linked, because callers add it to
                // CollectionCommandModelsSelected before calling this method.
                int commandCount = 0;
                if (CollectionCommandModelsSelected != null)
                    commandCount = CollectionCommandModelsSelected.Count();

                foreach (var item in CollectionProtocolItem.IOT01Project.ReleaseProtocol.ReleaseProtocolChildren)
                {
                    if (item.ReleaseProtocolProfile.ProtocolID == 1)
                    {
                        ReleaseCommandModelAvaliable avaliableCommand = item.ReleaseProtocolModelAvaliables.FirstOrDefault();
                        avaliableCommand.AddReleaseCommand();
                        item.ReleaseProtocolModelSelecteds[item.ReleaseProtocolModelSelecteds.Count - 1].ParameterRefModels[1].Value = AutoAddRelaseModbusArea.ToString();
                        // The address is (count - 1) * interval + start, which matches the address
                        // OneButtonPublishing gives the same index. For example, start 0, interval
                        // 1 and a third command give address 2.
                        item.ReleaseProtocolModelSelecteds[item.ReleaseProtocolModelSelecteds.Count - 1].ParameterRefModels[2].Value = ((commandCount - 1) * AutoAddRelaseModbusInterval + AutoAddRelaseModbusStarAddress).ToString();
                        item.ReleaseProtocolModelSelecteds[item.ReleaseProtocolModelSelecteds.Count - 1].RelateCollectionCommand(collectionCommand);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends a selected command built from the profile, then passes it to AutoAdd, which does
        /// nothing unless AutoAddRelase is set.
        /// </summary>
        public CollectionCommandModelSelected AddCollectionCommandModelSelected(CommandProfile commandProfile)
        {
            CollectionCommandModelSelected collectionCommand = new CollectionCommandModelSelected(this, commandProfile);
            CollectionCommandModelsSelected.Add(collectionCommand);
            AutoAdd(collectionCommand);
            return collectionCommand;
        }

        public CollectionProtocolChildProperties ProtocolChildProperties { get; }
        public override object Properties => ProtocolChildProperties;
        public ObservableCollection<CollectionCommandModelSelected> CollectionCommandModelsSelected { get; }
        public ObservableCollection<CollectionCommandModelAvaliable> CollectionCommandModels { get; }

        public ParameterModel ParameterModel { get; set; }
        public CollectionProtocolProfile CollectionProtocol { get; }
        public CollectionProtocolItem CollectionProtocolItem { get; }

        /// <summary>
        /// Exposes read-only channel facts for display. The DisplayName attributes supply their
        /// labels.
        /// </summary>
        public class CollectionProtocolChildProperties : ObservableObject
        {
            CollectionProtocolChild _collectionProtocolChild;
            public CollectionProtocolChildProperties(CollectionProtocolChild collectionProtocolChild)
            {
                _collectionProtocolChild = collectionProtocolChild;
                // CommandCount has no backing field, so the handler below raises its change
                // whenever the selected list changes.
                _collectionProtocolChild.CollectionCommandModelsSelected.CollectionChanged += CollectionCommandModelsSelected_CollectionChanged;
            }

            private void CollectionCommandModelsSelected_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                RaisePropertyChanged("CommandCount");
            }

            [DisplayName("命令条数")]
            public int CommandCount
            {
                get
                {
                    return _collectionProtocolChild.CollectionCommandModelsSelected.Count;
                }
            }
            [DisplayName("通道类型")]
            public string CommandType
            {
                get
                {
                    return _collectionProtocolChild.CollectionProtocol.Name;
                }
            }
            [DisplayName("通道描述")]
            public string CommandDescription
            {
                get
                {
                    return _collectionProtocolChild.CollectionProtocol.Description;
                }
            }
        }
    }
}
