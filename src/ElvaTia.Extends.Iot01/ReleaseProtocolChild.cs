/*
 * Manages one channel node that lets a user build a list of commands from a protocol profile and
 * save or restore it. The channel turns each profile command into an available template, and
 * adding a template puts a new selected item into the shared ReleaseProtocolModelSelecteds list.
 * Each selected item holds a ReleaseCommand record, its parameter values and links to collection
 * commands found elsewhere in the project. GetReleaseCommandList and SetRelaseCommands move data
 * between those items and ReleaseCommand records, and GetRelaseParameters and SetRelaseParameters
 * do the same for the channel's parameter records. Each link subscribes to its collection
 * command's delete event, so deleting that command also removes the link.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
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
using System.Windows.Controls;
using System.Windows.Input;

namespace ElvaTia.Extends.Iot01
{
    /// <summary>
    /// The IRenameable members GetCurrentName, SetCurrentName and IsNameValid are what
    /// ShowRenameWindow hands to RenameWindow.
    /// </summary>
    public class ReleaseProtocolChild : NodeItemBase, IRenameable
    {
        /// <summary>
        /// Object the Properties override returns; each getter reads the owning channel's live
        /// state, so no value is cached here.
        /// </summary>
        public class ReleaseProtocolChildProperties : ObservableObject
        {
            ReleaseProtocolChild _releaseProtocolChild;
            
            public ReleaseProtocolChildProperties(ReleaseProtocolChild releaseProtocolChild)
            {
                _releaseProtocolChild = releaseProtocolChild;

                // Any add, remove or clear on the selected list re-raises CommandCount, so a bound
                // view picks up the new count.
                _releaseProtocolChild.ReleaseProtocolModelSelecteds.CollectionChanged += ReleaseCommandModelsSelected_CollectionChanged;
                
                
            }

            private void ReleaseCommandModelsSelected_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                // Only CommandCount can change, because the profile behind the other two getters
                // is set once in the channel constructor and has a private setter.
                RaisePropertyChanged("CommandCount");
            }

            
            [DisplayName("命令条数")]
            public int CommandCount
            {
                get
                {
                    return _releaseProtocolChild.ReleaseProtocolModelSelecteds.Count;
                }
            }
            [DisplayName("通道描述")]
            public string CommandDescription
            {
                get
                {
                    // Reads the profile's Name on every access.
                    return _releaseProtocolChild.ReleaseProtocolProfile.Name;
                }
            }
         [DisplayName("通道类型")]
            public string CommandType
            {
                get
                {
                    return _releaseProtocolChild.ReleaseProtocolProfile.Name;
                }
            }

        }
        /// <summary>
        /// Backing field for NotMqtt; the constructor sets it from the profile's protocol id.
        /// </summary>
        bool notMqtt = false;
        public string GetCurrentName()
        {
            return this.DisplayName;
        }

        /// <summary>
        /// Trims the input, so "  Ch1 " becomes "Ch1", and skips the assignment when the trimmed
        /// name equals the current one; a null argument throws at Trim.
        /// </summary>
        public void SetCurrentName(string newname)
        {
            string modifyName = newname.Trim();
            if (modifyName.Equals(this.DisplayName))
            {
                return;
            }
            this.DisplayName = modifyName;
        }

        /// <summary>
        /// Accepts every name, so an all-blank input reaches SetCurrentName and becomes an empty
        /// DisplayName unless the name is already empty.
        /// </summary>
        public bool IsNameValid(string name)
        {
            return true;
        }

        public ReleaseProtocolChild(string displayName, ReleaseProtocolItem releaseProtocolItem, ReleaseProtocolProfile releaseProtocolProfile) : base(displayName)
        {
            this.ReleaseProtocolItem = releaseProtocolItem;
            this.ReleaseProtocolProfile = releaseProtocolProfile;
            ParameterModel = new ParameterModel(releaseProtocolProfile.RecordDataItems);
            ReleaseProtocolModelAvaliables = new ObservableCollection<ReleaseCommandModelAvaliable>();
            ReleaseProtocolModelSelecteds = new ObservableCollection<ReleaseCommandModelSelected>();
            foreach (var commmandProfile in releaseProtocolProfile.Commands)
            {
                // Each template keeps this channel so its AddCommand appends to this channel's
                // selected list.
                ReleaseProtocolModelAvaliables.Add(new ReleaseCommandModelAvaliable(this, commmandProfile));
            }
            ProtocolChildProperties = new ReleaseProtocolChildProperties(this);
            // The view is built once the lists it binds exist: they raise no change when assigned.
            // Only protocol id 2 selects the MQTT view. Every other id, including unknown ones,
            // gets the Modbus TCP view.
            this.NotMqtt = this.ReleaseProtocolProfile.ProtocolID != 2;
            if (NotMqtt)
            {
                this.UserView = new ReleaseProtocolView_ModbusTcp() { DataContext = this };
            }
            else
            { 
            this.UserView = new ReleaseProtocolView_Mqtt() { DataContext = this };
            }

            // Copy failures are logged and shown in a message box instead of leaving the menu
            // handler.
            this.MenuItems.Add(new MenuItemBase(Lang.CopyAndPasteTheChannel, () =>
            {
                try
                {
                    ReleaseProtocolItem.CopyRelaseProtocolChild(this);
                    OutputMessage.InfoMessage(this, String.Format(Lang.CopyCompleted, DisplayName));
                }
                catch (Exception err)
                {
                    OutputMessage.ErrorMessage(this, String.Format(Lang.CopyError,DisplayName));
                    System.Windows.MessageBox.Show(err.Message);
                }
            }, false));
            this.MenuItems.Add(new MenuItemBase(Lang.DeleteTheChannel, () =>
            {
                try
                {
                    // Each item is removed through its own DeleteCommand rather than Clear, so its
                    // links unsubscribe from collection command delete events first; the loop
                    // always takes index 0 because each delete removes that item and shifts the
                    // list.
                    while (ReleaseProtocolModelSelecteds.Count > 0)
                    {
                        ReleaseProtocolModelSelecteds[0].DeleteCommand.Execute(null);
                    }                  
                    // The channel is detached from its parent only after its command list has been
                    // emptied.
                    ReleaseProtocolItem.DeleteReleaseProtocolChild(this);
                    OutputMessage.InfoMessage(this, String.Format(Lang.DeleteCompleted, DisplayName));
                }
                catch (Exception err)
                {
                    OutputMessage.ErrorMessage(this, String.Format(Lang.DeleteError,DisplayName));

                    System.Windows.MessageBox.Show(err.Message);
                }
            }, false));
            this.MenuItems.Add(new MenuItemBase(Lang.Rename, () =>
            {
                ShowRenameWindow(this);
            }, false));
        }

        /// <summary>
        /// Shows the dialog modally with the main window as its owner, so the dialog stays above
        /// that window until it is closed.
        /// </summary>
        private  void ShowRenameWindow(IRenameable renameable)
        {
            var renameWindow = new RenameWindow(renameable) { Owner = Application.Current.MainWindow };
            renameWindow.ShowDialog();
        }
        /// <summary>
        /// The setter raises NotMqtt on every assignment, even when the value is unchanged.
        /// </summary>
        public bool NotMqtt
        {
            get
            {
                return notMqtt;
            }

            set
            {
                notMqtt = value;
                RaisePropertyChanged("NotMqtt");
            }
        }

        /// <summary>
        /// 返回ReleaseCommand
        /// </summary>
        /// <returns></returns>
        public List<ReleaseCommand> GetReleaseCommandList()
        {
            // Rewrites each selected item's own ReleaseCommand in place and returns those same
            // instances. For example, an item linked to collection commands 3 and 7 whose
            // parameter values are "A" and "10" ends with CollectionCommandIds [3,7] and
            // Parameters [["A","10"]].
            List<ReleaseCommand> result = new List<ReleaseCommand>();
            foreach (ReleaseCommandModelSelected releaseCommandModel in ReleaseProtocolModelSelecteds)
            {
                // A fresh list is made on each call so repeated saves don't append the same ids
                // twice.
                releaseCommandModel.ReleaseCommand.CollectionCommandIds = new List<int>();
                foreach (RelateCollectionCommand relate in releaseCommandModel.RelateCollectionCommandList)
                {
                    releaseCommandModel.ReleaseCommand.CollectionCommandIds.Add(relate.CollectionCommandModelSelected.CollectionCommand.CommandId);
                }

                string[] parameter = new string[releaseCommandModel.ParameterRefModels.Count];
                for (int i = 0; i < parameter.Length; i++)
                {
                    parameter[i] = releaseCommandModel.ParameterRefModels[i].Value;
                }
                // Parameters always holds exactly one row, which matches SetRelaseCommands reading
                // only Parameters[0].
                releaseCommandModel.ReleaseCommand.Parameters = new List<string[]> { parameter };
                result.Add(releaseCommandModel.ReleaseCommand);
            }
            return result;
        }

        /// <summary>
        /// 设定ReleaseCommand
        /// </summary>
        /// <param name="relaseCommands"></param>
        public void SetRelaseCommands(List<ReleaseCommand> relaseCommands)
        {
            // Restoring replaces the whole selection. Saved commands are processed in order, and
            // for each one the first available template whose CommandType equals int.Parse of the
            // saved type adds a new selected command; a saved type with no template is skipped.
            ReleaseProtocolModelSelecteds.Clear();
            // int.Parse throws FormatException on a non-numeric saved type, and nothing here
            // catches it, so the restore stops partway with the selection already cleared.
            for (int i = 0; i < relaseCommands.Count; i++)
            {
                foreach (var avaliable in ReleaseProtocolModelAvaliables)
                {
                    if (avaliable.CommandProfile.CommandType == int.Parse(relaseCommands[i].CommandType))
                    {
                        ReleaseCommandModelSelected newselected = new ReleaseCommandModelSelected(this, avaliable.CommandProfile);
                        ReleaseProtocolModelSelecteds.Add(newselected);
                        // The loop runs over the saved row's length, so the saved row must not be
                        // longer than the template's parameter list or the indexer throws.
                        for (int t = 0; t < relaseCommands[i].Parameters[0].Count(); t++)
                        {
                            // These saved values overwrite the defaults, including the numbered
                            // suffix the constructor added to offset-0 parameters.
                            newselected.ParameterRefModels[t].Value = relaseCommands[i].Parameters[0][t];
                        }
                        // Keeps the saved string exactly: a saved "05" matches a template of type
                        // 5 but stays "05", replacing the "5" the constructor set.
                        newselected.ReleaseCommand.CommandType = relaseCommands[i].CommandType;
                        // Each saved id is looked up across every collection channel's selected
                        // commands in order; the first match wins, and an id with no match is
                        // dropped silently.
                        foreach (var cId in relaseCommands[i].CollectionCommandIds)
                        {
                            bool searching = true;
                            // Both loops stop at the first match, once searching becomes false.
                            for (int m = 0; m < ReleaseProtocolItem.IOT01Project.CollectionProtocol.CollectionProtocolChildren.Count && searching; m++)
                            {
                                for (int n = 0; n < ReleaseProtocolItem.IOT01Project.CollectionProtocol.CollectionProtocolChildren[m].CollectionCommandModelsSelected.Count && searching; n++)
                                {
                                    if (cId == ReleaseProtocolItem.IOT01Project.CollectionProtocol.CollectionProtocolChildren[m].CollectionCommandModelsSelected[n].CollectionCommand.CommandId)
                                    {
                                        // Unlike the interactive add paths, this restore step
                                        // checks neither RelateAmount nor duplicates.
                                        newselected.RelateCollectionCommandList.Add(new RelateCollectionCommand(newselected, ReleaseProtocolItem.IOT01Project.CollectionProtocol.CollectionProtocolChildren[m].CollectionCommandModelsSelected[n]));
                                        searching = false;
                                    }
                                }
                            }

                        }
                        // Only the first matching template is used for each saved command.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one array per parameter record in ParameterRecordModels order, the same order
        /// SetRelaseParameters relies on.
        /// </summary>
        public List<string[]> GetRelaseParameters()
        {
            List<string[]> values = new List<string[]>();
            foreach (ParameterRecordModel parameter in ParameterModel.ParameterRecordModels)
            {
                values.Add(parameter.GetParameters());
            }
            return values;
        }
        public void SetRelaseParameters(List<string[]> Values)
        {
            // Values are matched to records by position: fewer values than records throws, and
            // extra values are ignored.
            for (int i = 0; i < ParameterModel.ParameterRecordModels.Count(); i++)
            {
                ParameterModel.ParameterRecordModels[i].SetParameters(Values[i]);
            }   
        }
        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        public ReleaseProtocolChildProperties ProtocolChildProperties { get; private set; }

        public override object Properties
        {
            get
            {
                return ProtocolChildProperties;
            }
        }

        public ParameterModel ParameterModel { get; set; }
        public ReleaseProtocolProfile ReleaseProtocolProfile { get; private set; }
        public ReleaseProtocolItem ReleaseProtocolItem { get; private set; }
        public ObservableCollection<ReleaseCommandModelSelected> ReleaseProtocolModelSelecteds { get; private set; }
        public ObservableCollection<ReleaseCommandModelAvaliable> ReleaseProtocolModelAvaliables { get; private set; }
    }

    /// <summary>
    /// One command picked for a channel; it owns its ReleaseCommand record, its parameter values
    /// and its links to collection commands, which are capped at CommandProfile.RelateAmount.
    /// </summary>
    public class ReleaseCommandModelSelected : INotifyPropertyChanged
    {
        ReleaseProtocolChild _releaseProtocolChild;
        public string Relatesymbol{
            get
            {
                return "<-->";
            }
        }
       

        /// <summary>
        /// Parameters at ByteOffset 0 get a space and the position this item will take. The count
        /// is read before the caller adds the item, so with two items already selected a default
        /// "Cmd" becomes "Cmd 3".
        /// </summary>
        public ReleaseCommandModelSelected(ReleaseProtocolChild releaseProtocolChild, CommandProfile commandProfile)
        {
            _releaseProtocolChild = releaseProtocolChild;
            this.CommandProfile = commandProfile;
            this.ReleaseCommand = new ReleaseCommand();
            ReleaseCommand.CollectionCommandIds = new List<int>();
            ReleaseCommand.CommandType = commandProfile.CommandType.ToString();
            RelateCollectionCommandList = new ObservableCollection<RelateCollectionCommand>();
            ParameterRefModels = new ObservableCollection<ParameterRefModel>();
            foreach (ParameterRefProfile parameterRef in commandProfile.Refs)
            {
                ParameterRefModels.Add(new ParameterRefModel(parameterRef));
                if (parameterRef.ByteOffset == 0)
                {
                    ParameterRefModels[ParameterRefModels.Count - 1].Value = ParameterRefModels[ParameterRefModels.Count - 1].Value + " " + (_releaseProtocolChild.ReleaseProtocolModelSelecteds.Count + 1).ToString();
                }
            }
        }
        /// <summary>
        /// GetReleaseCommandList fills this record's ids and parameters at save time.
        /// </summary>
        public ReleaseCommand ReleaseCommand { get; private set; }
        public ICommand DeleteCommand
        {
            get
            {
                // Each read of this property returns a new RelayCommand. The item's links are
                // removed first, so none stays subscribed to a collection command's delete event.
                return new RelayCommand(() =>
                {
                    // ToList takes a snapshot because each DeleteRelateCommand removes from this
                    // list, and changing a collection while enumerating it throws
                    // InvalidOperationException.
                    foreach (RelateCollectionCommand relate in RelateCollectionCommandList.ToList())
                    {
                        relate.DeleteRelateCommand.Execute(null);
                    }
                    _releaseProtocolChild.ReleaseProtocolModelSelecteds.Remove(this);
                }, false);
            }
        }
        /// <summary>
        /// Builds a new item from the same profile, copies every value, and then appends "(n)" to
        /// the first one, where n is the count before the copy is added: "Cmd 1" with three items
        /// selected becomes "Cmd 1(3)". A profile with no parameters makes index 0 throw, and that
        /// error is caught and shown.
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        ReleaseCommandModelSelected newCommand = new ReleaseCommandModelSelected(_releaseProtocolChild, this.CommandProfile);
                        for (int i = 0; i < newCommand.ParameterRefModels.Count; i++)
                        {
                            newCommand.ParameterRefModels[i].Value = ParameterRefModels[i].Value;
                        }
                        newCommand.ParameterRefModels[0].Value = ParameterRefModels[0].Value + "(" + _releaseProtocolChild.ReleaseProtocolModelSelecteds.Count.ToString() +")";
                        foreach (RelateCollectionCommand relate in RelateCollectionCommandList)
                        {
                            // New links are built for the copy so it holds its own delete
                            // subscriptions; the Any check keeps the copy free of duplicates.
                            if (!newCommand.RelateCollectionCommandList.Any(r => r.CollectionCommandModelSelected.Equals(relate.CollectionCommandModelSelected)))
                            {
                                newCommand.RelateCollectionCommandList.Add(new RelateCollectionCommand(newCommand, relate.CollectionCommandModelSelected));
                            }
                        }
                        _releaseProtocolChild.ReleaseProtocolModelSelecteds.Add(newCommand);
                    }
                    catch (Exception err)
                    {

                        MessageBox.Show(err.Message);
                    }
                }, false);
            }
        }
        public ObservableCollection<RelateCollectionCommand> RelateCollectionCommandList { get; private set; }
        public CommandProfile CommandProfile { get; private set; }
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The getter is computed from the list count, and the setter ignores its value and only
        /// raises the change. Assigning false after removing one of two links therefore still reads
        /// true.
        /// </summary>
        public bool HaveRelate
        {
            get { 
                if (RelateCollectionCommandList == null)
                {
                    return false;
                }
                return RelateCollectionCommandList.Count > 0 ; }
            set {  
                RaisePropertyChanged("HaveRelate");
            }
        }
        public ObservableCollection<ParameterRefModel> ParameterRefModels { get; private set; }

        /// <summary>
        /// Null is ignored, and a duplicate is skipped silently. When the count has reached
        /// RelateAmount a message shows instead: with RelateAmount 2 and two links, a third add
        /// only shows the message.
        /// </summary>
        public ICommand AddRelateCollectionCommand
        {
            get
            {
                return new RelayCommand<CollectionCommandModelSelected>((CollectionCommandModelSelected collectionSelect) => {
                    if (collectionSelect != null)
                    {
                        if (this.CommandProfile.RelateAmount > this.RelateCollectionCommandList.Count)
                        {
                            if (!RelateCollectionCommandList.Any(r => r.CollectionCommandModelSelected.Equals(collectionSelect)))
                            {
                                RelateCollectionCommandList.Add(new RelateCollectionCommand(this, collectionSelect));
                                HaveRelate = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show(String.Format(Lang.RelateAmountIs, this.CommandProfile.RelateAmount.ToString()));
                        }
                    }
                },false);
            }
        }
        /// <summary>
        /// Adds every selected command of the given collection channel, checking the limit per
        /// command. With RelateAmount 1 and four new commands you get one link and three message
        /// boxes.
        /// </summary>
        public ICommand AddAllRelateCollectionCommand
        {
            get
            {
                return new RelayCommand<CollectionProtocolChild>((CollectionProtocolChild collectionChildSelect) => {
                    if (collectionChildSelect != null)
                    {
                        foreach (CollectionCommandModelSelected collectionCommand in collectionChildSelect.CollectionCommandModelsSelected)
                        {
                            if (this.CommandProfile.RelateAmount > this.RelateCollectionCommandList.Count)
                            {
                                if (!RelateCollectionCommandList.Any(r => r.CollectionCommandModelSelected.Equals(collectionCommand)))
                                {
                                    RelateCollectionCommandList.Add(new RelateCollectionCommand(this, collectionCommand));
                                    HaveRelate = true;
                                }
                            }
                            else
                            {
                                MessageBox.Show(String.Format(Lang.RelateAmountIs, this.CommandProfile.RelateAmount.ToString()));
                            }
                        }
                    }
                }, false);
            }
        }
        /// <summary>
        /// Same rules as AddRelateCollectionCommand, callable directly from code.
        /// </summary>
        public void RelateCollectionCommand(CollectionCommandModelSelected collectionSelect)
        {
            if (collectionSelect != null)
            {
                if (this.CommandProfile.RelateAmount > this.RelateCollectionCommandList.Count)
                {
                    if (!RelateCollectionCommandList.Any(r => r.CollectionCommandModelSelected.Equals(collectionSelect)))
                    {
                        RelateCollectionCommandList.Add(new RelateCollectionCommand(this, collectionSelect));
                        HaveRelate = true;
                    }
                }
                else
                {
                    MessageBox.Show(String.Format(Lang.RelateAmountIs, this.CommandProfile.RelateAmount.ToString()));
                }
            }
        }
        /// <summary>
        /// These label properties return localized strings for the item's bound buttons.
        /// </summary>
        public string Cancel
        {
            get
            {
                return Lang.Cancel;
            }
        }
        public string CopyAndPaste
        {
            get
            {
                return Lang.CopyAndPaste;
            }
        }
        public string Delete
        {
            get
            {
                return Lang.Delete;
            }
        }
        public string Add
        {
            get
            {
                return Lang.Add;
            }
        }
    }
    /// <summary>
    /// A link from a selected command to a collection command; it subscribes at construction, so
    /// deleting the collection command removes the link.
    /// </summary>
    public class RelateCollectionCommand
    {
        ReleaseCommandModelSelected _releaseCommandModelSelected;
        public RelateCollectionCommand(ReleaseCommandModelSelected releaseCommandModelSelected, CollectionCommandModelSelected collectionCommandModelSelected)
        {
            _releaseCommandModelSelected = releaseCommandModelSelected;
            this.CollectionCommandModelSelected = collectionCommandModelSelected;
            this.CollectionCommandModelSelected.OnDeleteCommandExecute += CollectionCommandModelSelected_OnDeleteCommandExecute;
        }

        /// <summary>
        /// Ignores the argument and runs the same removal as a user delete.
        /// </summary>
        private void CollectionCommandModelSelected_OnDeleteCommandExecute(object obj)
        {
            this.DeleteRelateCommand.Execute(null);
        }

        public CollectionCommandModelSelected CollectionCommandModelSelected { get; private set; }
        
        /// <summary>
        /// Finds the collection command's parameter named by either its English or its Chinese
        /// label; the first match is returned, and null when there is none.
        /// </summary>
        public ParameterRefModel StoreType
        {
            get
            {
                for (int i = 0; i < CollectionCommandModelSelected.ParameterRefModels.Count; i++)
                {
                    if (CollectionCommandModelSelected.ParameterRefModels[i].ParameterRef.Name == "Store data type" || CollectionCommandModelSelected.ParameterRefModels[i].ParameterRef.Name == "存储类型")
                    {
                        return CollectionCommandModelSelected.ParameterRefModels[i];
                    }
                }
                return null;
            }
        }
   

        /// <summary>
        /// The same name lookup as StoreType, for the start-address parameter.
        /// </summary>
        public ParameterRefModel StarAddress
        {
            get
            {
                for (int i = 0; i < CollectionCommandModelSelected.ParameterRefModels.Count; i++)
                {
                    if (CollectionCommandModelSelected.ParameterRefModels[i].ParameterRef.Name == "Star address" || CollectionCommandModelSelected.ParameterRefModels[i].ParameterRef.Name == "起始地址")
                    {
                        return CollectionCommandModelSelected.ParameterRefModels[i];
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Unsubscribes first, then removes the link and raises HaveRelate; the false is ignored by
        /// the setter, and the getter recounts. Running it twice is harmless, since -= and Remove
        /// do nothing for a missing entry.
        /// </summary>
        public ICommand DeleteRelateCommand
        {
            get {
             return new RelayCommand(() =>
                    {
                    this.CollectionCommandModelSelected.OnDeleteCommandExecute -= CollectionCommandModelSelected_OnDeleteCommandExecute;
                    _releaseCommandModelSelected.RelateCollectionCommandList.Remove(this);
                    _releaseCommandModelSelected.HaveRelate = false;
                    },false);
            }
            
        }

        public string Cancel
        {
            get
            {
                return Lang.Cancel;
            }
        }
        public string CopyAndPaste
        {
            get
            {
                return Lang.CopyAndPaste;
            }
        }
        public string Delete
        {
            get
            {
                return Lang.Delete;
            }
        }
        public string Add
        {
            get
            {
                return Lang.Add;
            }
        }
    }
    /// <summary>
    /// One template per profile command; AddCommand and AddReleaseCommand both append a new
    /// selected item built from it and show any error in a message box.
    /// </summary>
    public class ReleaseCommandModelAvaliable
    {
        ReleaseProtocolChild _releaseProtocolChild;
        public string Cancel
        {
            get
            {
                return Lang.Cancel;
            }
        }
        public string CopyAndPaste
        {
            get
            {
                return Lang.CopyAndPaste;
            }
        }
        public string Delete
        {
            get
            {
                return Lang.Delete;
            }
        }
        public string Add
        {
            get
            {
                return Lang.Add;
            }
        }
        public ReleaseCommandModelAvaliable(ReleaseProtocolChild releaseProtocolChild, CommandProfile commandProfile)
        {
            _releaseProtocolChild = releaseProtocolChild;
            this.CommandProfile = commandProfile;
        }
        public CommandProfile CommandProfile { get; private set; }
        public ICommand AddCommand
        {
            get
            {
                return new RelayCommand(() => {
                    try
                    {
                        // The new item's constructor reads the count before this Add, so it is
                        // numbered as the next position.
                        _releaseProtocolChild.ReleaseProtocolModelSelecteds.Add(new ReleaseCommandModelSelected(this._releaseProtocolChild, this.CommandProfile));
                    }
                    catch (Exception err)
                    {
                        System.Windows.MessageBox.Show(err.Message);
                    }
                },false);
            }
        }

        public void AddReleaseCommand()
        {
            try
            {
                _releaseProtocolChild.ReleaseProtocolModelSelecteds.Add(new ReleaseCommandModelSelected(this._releaseProtocolChild, this.CommandProfile));
            }
            catch (Exception err)
            {
                System.Windows.MessageBox.Show(err.Message);
            }
        }
    }
}
