/*
 * Manages the publish channels of one gateway project as a tree node, building each channel from a
 * publish protocol profile offered for the project's device profile. Adding through a profile is
 * refused when a channel with that ProtocolID already exists. GetReleaseProtocolList and
 * SetReleaseProtocolList convert the channels to and from ReleaseProtocol records for the
 * project's device snapshot. Children and ReleaseProtocolChildren are kept in step by every add,
 * copy and delete. The nested properties class recounts publish commands whenever a channel or its
 * command list changes.
 */
namespace ElvaTia.Extends.Iot01
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using CommonServiceLocator;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using ElvaTia.Extends.Iot01.Device;
    using ElvaTia.Extends.Iot01.Device.Profile;
    using ElvaTia.Extends.Iot01.Models;
    using ElvaTia.Extends.Iot01.Sources;
    using ElvaTia.Model;

    public class ReleaseProtocolItem : NodeItemBase
    {
        public ReleaseProtocolItem(IOT01Project iOT01Project) : base(Lang.PublishChannel)
        {
            this.IOT01Project = iOT01Project;

            this.ReleaseProtocolChildren = new ObservableCollection<ReleaseProtocolChild>();

            // The offered protocols depend on the device profile, which is why the owning project
            // must set DeviceConfig before building this node.
            IProfileService profileService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IProfileService>();
            this.ReleaseProtocols = profileService.GetReleaseProtocolList(this.IOT01Project.DeviceConfig);

            MenuItemBase menuItem = new MenuItemBase(Lang.AddPublishChannel);
            foreach (var item in ReleaseProtocols)
            {
                // Each submenu item adds a channel of its own profile; a null result means a
                // duplicate was refused and is logged as a warning.
                ReleaseProtocolProfile rp = item;
                menuItem.Children.Add(new MenuItemBase(rp.Name + Lang.Channel, () =>
                  {
                      try
                      {
                          var child = AddReleaseProtocolChild(rp);
                          if (child != null)
                              this.OutputMessage.InfoMessage(this.DisplayName, child.DisplayName + " " + Lang.AddCompleted + "!");
                          else
                              this.OutputMessage.WarningMessage(this.DisplayName, rp.Name + Lang.AddFail + "！");

                      }
                      catch (System.Exception ex)
                      {
                          this.OutputMessage.ErrorMessage(this, ex.Message);
                      }
                  }, true));
            }
            MenuItems.Add(menuItem);

            ReleaseProtocolProperties = new ReleaseProtocolItemProperties(this);
        }
        public ReleaseProtocolItemProperties ReleaseProtocolProperties { get; }

        public override object Properties { get { return ReleaseProtocolProperties; } }
        #region 核心功能
        public List<ReleaseProtocol> GetReleaseProtocolList()
        {
            // One record per channel, in channel order, carrying the profile's ProtocolID with
            // that channel's parameters and commands.
            List<ReleaseProtocol> RelaseProtocolList = new List<ReleaseProtocol>();
            foreach (var releaseProtocolChild in this.ReleaseProtocolChildren)
            {
                ReleaseProtocol releaseProtocol = new ReleaseProtocol();
                releaseProtocol.ProtocolID = releaseProtocolChild.ReleaseProtocolProfile.ProtocolID;
                releaseProtocol.Parameters = releaseProtocolChild.GetRelaseParameters();
                releaseProtocol.Commands = releaseProtocolChild.GetReleaseCommandList();
                RelaseProtocolList.Add(releaseProtocol);
            }
            return RelaseProtocolList;
        }

        public void SetReleaseProtocolList(List<ReleaseProtocol> relaseProtocols)
        {
            // Both lists are cleared together so that index i of ReleaseProtocolChildren below is
            // the channel just added for record i.
            this.ReleaseProtocolChildren.Clear();
            this.Children.Clear();

            if (relaseProtocols != null && relaseProtocols.Count > 0)
            {
                for (int i = 0; i < relaseProtocols.Count; i++)
                {
                    // This overload skips the duplicate check, so repeated IDs in the records
                    // produce repeated channels; an ID missing from ReleaseProtocols throws.
                    this.AddReleaseProtocolChild(relaseProtocols[i].ProtocolID);
                    this.ReleaseProtocolChildren[i].SetRelaseParameters(relaseProtocols[i].Parameters);
                    this.ReleaseProtocolChildren[i].SetRelaseCommands(relaseProtocols[i].Commands);
                }
            }
        }
        public ObservableCollection<ReleaseProtocolChild> ReleaseProtocolChildren { get; }

        public ReleaseProtocolChild AddReleaseProtocolChild(ReleaseProtocolProfile releaseProtocolProfile)
        {
            // If a channel with the same ProtocolID exists, a message box is shown and null is
            // returned with nothing added.
            if (ReleaseProtocolChildren != null && ReleaseProtocolChildren.Count > 0)
            {
                var releaseChild = ReleaseProtocolChildren.Where(C => C.ReleaseProtocolProfile.ProtocolID == releaseProtocolProfile.ProtocolID);
                if (releaseChild != null && releaseChild.Count() > 0)
                {
                    MessageBox.Show(string.Format(Lang.JustAddOneChannel, releaseProtocolProfile.Name));
                    return null;
                }
            }

            ReleaseProtocolChild releaseProtocolChild = new ReleaseProtocolChild(releaseProtocolProfile.Name, this, releaseProtocolProfile);
            this.Children.Add(releaseProtocolChild);
            this.ReleaseProtocolChildren.Add(releaseProtocolChild);
            return releaseProtocolChild;
        }

        /// <summary>
        /// Builds a new channel on the same profile and copies selected commands, their parameter
        /// values by index, their collection-command links and the channel parameter values by
        /// nested index; sharing a profile keeps the index ranges aligned. No duplicate check is
        /// made, so the copy carries the original's ProtocolID.
        /// </summary>
        public void CopyRelaseProtocolChild(ReleaseProtocolChild relaseProtocolChild)
        {
            ReleaseProtocolChild child = new ReleaseProtocolChild(relaseProtocolChild.DisplayName, this, relaseProtocolChild.ReleaseProtocolProfile);
            foreach (var item in relaseProtocolChild.ReleaseProtocolModelSelecteds)
            {
                ReleaseCommandModelSelected releaseCommandModelSelected = new ReleaseCommandModelSelected(child, item.CommandProfile);
                for (int i = 0; i < releaseCommandModelSelected.ParameterRefModels.Count; i++)
                {
                    releaseCommandModelSelected.ParameterRefModels[i].Value = item.ParameterRefModels[i].Value;
                }
                child.ReleaseProtocolModelSelecteds.Add(releaseCommandModelSelected);
                foreach (var relateCollection in item.RelateCollectionCommandList)
                {
                    // A link is added only if no existing link points to the same collection
                    // command, compared with Equals.
                    if (!releaseCommandModelSelected.RelateCollectionCommandList.Any(r => r.CollectionCommandModelSelected.Equals(relateCollection.CollectionCommandModelSelected)))
                        releaseCommandModelSelected.RelateCollectionCommandList.Add(new RelateCollectionCommand(releaseCommandModelSelected, relateCollection.CollectionCommandModelSelected));

                }
            }
            for (int i = 0; i < child.ParameterModel.ParameterRecordModels.Count; i++)
            {
                for (int j = 0; j < child.ParameterModel.ParameterRecordModels[i].ParameterRefModels.Count; j++)
                {
                    child.ParameterModel.ParameterRecordModels[i].ParameterRefModels[j].Value = relaseProtocolChild.ParameterModel.ParameterRecordModels[i].ParameterRefModels[j].Value;
                }
            }
            this.Children.Add(child);
            this.ReleaseProtocolChildren.Add(child);
        }

        public ReleaseProtocolChild AddReleaseProtocolChild(int protocolId)
        {
            // Looks up the profile by id among the offered protocols; used when rebuilding
            // channels from stored records.
            var rp = ReleaseProtocols.Where(p => p.ProtocolID == protocolId).FirstOrDefault();
            if (rp == null)
            {
                throw new System.Exception(Lang.NoPublicProtocol);
            }
            ReleaseProtocolChild releaseProtocolChild = new ReleaseProtocolChild(rp.Name, this, rp);
            this.Children.Add(releaseProtocolChild);
            this.ReleaseProtocolChildren.Add(releaseProtocolChild);
            return releaseProtocolChild;
        }
        public void DeleteReleaseProtocolChild(ReleaseProtocolChild releaseProtocolChild)
        {
            // The channel's open view is closed before the node leaves both lists.
            Messenger.Default.Send<IView>(releaseProtocolChild.UserView, "DockView_CloseContentView");
            this.Children.Remove(releaseProtocolChild);
            this.ReleaseProtocolChildren.Remove(releaseProtocolChild);
        }
        public IEnumerable<ReleaseProtocolProfile> ReleaseProtocols { get; }
        #endregion
        public IOT01Project IOT01Project { get; }

        public class ReleaseProtocolItemProperties : ObservableObject
        {
            private ReleaseProtocolItem _releaseProtocolItem;
            /// <summary>
            /// Hooks the command list of each channel, those that exist when this is built and those
            /// added later, so CommandCount is refreshed by every command change.
            /// </summary>
            public ReleaseProtocolItemProperties(ReleaseProtocolItem releaseProtocolItem)
            {
                _releaseProtocolItem = releaseProtocolItem;
                // Hooks channels already present; when built from ReleaseProtocolItem's
                // constructor this list is still empty.
                foreach (var item in _releaseProtocolItem.ReleaseProtocolChildren)
                {
                    item.ReleaseProtocolModelSelecteds.CollectionChanged += ReleaseProtocolModelSelecteds_CollectionChanged;
                }
                _releaseProtocolItem.ReleaseProtocolChildren.CollectionChanged += (s, e) =>
                {
                    // NewItems is null for removals and for resets such as Clear, hence the empty
                    // array.
                    foreach (ReleaseProtocolChild item in e.NewItems ?? new ReleaseProtocolChild[0])
                    {
                        item.ReleaseProtocolModelSelecteds.CollectionChanged += ReleaseProtocolModelSelecteds_CollectionChanged;
                    }
                    // Adding or removing a channel changes the total too, so every list change
                    // refreshes the count.
                    ReleaseProtocolModelSelecteds_CollectionChanged(s, e);
                };
            }

            private void ReleaseProtocolModelSelecteds_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                RaisePropertyChanged("CommandCount");
            }

            [DisplayName("通道名称")]
            public string Name
            {
                get
                {
                    return _releaseProtocolItem.DisplayName;
                }
                set
                {
                    // The name is trimmed before comparing, so whitespace-only edits to an
                    // unchanged name raise no notification.
                    var name = value.Trim();
                    if (name.Equals(_releaseProtocolItem.DisplayName))
                        return;
                    _releaseProtocolItem.DisplayName = name;
                    RaisePropertyChanged("Name");
                }
            }
            [DisplayName("发布命令数量")]
            public int CommandCount
            {
                get
                {
                    // Total selected commands over all channels: channels holding 2 and 3 commands
                    // give 5, and no channels give 0.
                    return _releaseProtocolItem.ReleaseProtocolChildren.Sum(r => r.ReleaseProtocolModelSelecteds.Count);
                }
            }
        }
    }
}
