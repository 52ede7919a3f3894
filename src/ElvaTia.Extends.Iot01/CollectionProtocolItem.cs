/*
 * Manages the collection-channel node of an IOT01 project. It builds an add-channel menu from the
 * profiles the profile service returns for the project's device config, then creates, copies and
 * deletes channel children, and hands out command IDs from a shared pool of 1 to 200. Each channel
 * child is kept both in the tree's Children and in CollectionProtocolChildren, so adds, copies and
 * deletes update both lists. GetCollectionProtocolList and SetCollectionProtocolList convert the
 * children to and from plain CollectionProtocol records. The nested properties class recomputes
 * the total command count whenever a channel or its selected commands change.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.Sources;
using ElvaTia.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ElvaTia.Extends.Iot01
{
    public class CollectionProtocolItem : NodeItemBase
    {
        #region  字段
        /// <summary>
        /// Upper bound of the command ID pool; IDs run from 1 to this value inclusive, so at most
        /// 200 commands can hold an ID at once.
        /// </summary>
        public const int MaxIdCount = 200;
        /// <summary>
        /// Pool of unused command IDs, not kept sorted; ApplayCommand takes its minimum and
        /// RemoveCommand appends returned IDs at the end.
        /// </summary>
        private List<int> AvaliableIdList;
        /// <summary>
        /// 重置ID
        /// </summary>
        public void ResetAvaliableIdList()
        {
            // Clearing first drops any IDs still free, so the pool ends up exactly 1..200 whatever
            // was issued before; ApplayCommandList must be cleared alongside, as
            // SetCollectionProtocolList does.
            AvaliableIdList.Clear();
            for (int i = 1; i <= MaxIdCount; i++)
            {
                AvaliableIdList.Add(i);
            }
        }
        /// <summary>
        /// 取消使用取消某个ID
        /// </summary>
        public void DeleteAvaliableIdList(int ID)
        {
            // Removes only the first occurrence; an ID not in the pool is ignored.
            AvaliableIdList.Remove(ID);
        }
        /// <summary>
        /// 添加某个ID供使用
        /// </summary>
        public void AddAvaliableIdList(int ID)
        {
            AvaliableIdList.Add(ID);
        }
        #endregion
        /// <summary>
        /// Reads the project's profile list once through the service locator, so the add menu and
        /// SetCollectionProtocolList both match against that fixed set.
        /// </summary>
        public CollectionProtocolItem(IOT01Project iOT01Project) : base(Lang.CollectionChannel)
        {
            this.IOT01Project = iOT01Project;
            // Must exist before the properties object is built on the next line, because that
            // constructor subscribes to this collection's CollectionChanged.
            CollectionProtocolChildren = new ObservableCollection<CollectionProtocolChild>();
            CollectionProtocolProperties = new CollectionProtocolItemProperties(this);

            var service = ServiceLocator.Current.GetInstance<IProfileService>();
            CollectionProtocols = service.GetCollectionProtocolList(iOT01Project.DeviceConfig);
            var addCommandMenu = new MenuItemBase(Lang.AddCollectionChannel);
            foreach (var item in CollectionProtocols)
            {
                // Each menu entry's callback works on its own profile, so clicking an entry adds a
                // channel of that protocol.
                var collectionP = item;
                addCommandMenu.AddChildMenuItem(item.Name, () =>
                {
                    try
                    {
                        // A refused add (a fifth Ethernet channel) only logs a warning inside the
                        // check; no exception reaches the catch.
                        if (CheckCollectionProtocolChildrenNumber(collectionP))
                        {
                            var child = AddCollectionProtocolChild(collectionP);
                            OutputMessage.InfoMessage(this.DisplayName, string.Format(Lang.CollectionChannel, child.DisplayName));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from building the channel is reported to the output and
                        // not rethrown, so a failed click leaves the menu usable.
                        OutputMessage.ErrorMessage(this, ex.Message);
                    }
                }, true);
            }
            this.MenuItems.Add(addCommandMenu);
            //初始化ID
            this.AvaliableIdList = new List<int>(MaxIdCount);
            ApplayCommandList = new ObservableCollection<CollectionCommandModelSelected>();
            for (int i = 1; i <= MaxIdCount; i++)
            {
                AvaliableIdList.Add(i);
            }
        }

        /// <summary>
        /// 检查所有采集通道，检查以太网口通道数量
        /// </summary>
        private bool CheckCollectionProtocolChildrenNumber(CollectionProtocolProfile NewChildProfile)
        {
            // Only Ethernet profiles are limited; other port types are always accepted.
            if (NewChildProfile.PortType == PortType.EthernetPort)
            {
                // Counts the existing Ethernet children, not the new one: with four present the
                // count 4 is above 3, so the warning is shown and false returned; with three, the
                // new one makes four and is allowed.
                if (CollectionProtocolChildren?.Count > 0)
                {
                    //找到当前PortType为Eth类的子节点通道总数。
                    if ((from val in CollectionProtocolChildren
                         where val.CollectionProtocol.PortType == PortType.EthernetPort
                         select val)?.Count() > 3)
                    {
                        OutputMessage.WarningMessage(this.DisplayName, Lang.MostFourEthernet);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 用来检测重复命令ID ，防止命令ID重复。
        /// </summary>
        public ObservableCollection<CollectionCommandModelSelected> ApplayCommandList { get; }
        public CollectionProtocolItemProperties CollectionProtocolProperties { get; }
        public override object Properties { get => CollectionProtocolProperties; }

        /// <summary>
        /// 设置采集命令ID
        /// </summary>
        /// <returns>采集ID编号</returns>
        public int ApplayCommand(CollectionCommandModelSelected collectionCommand)
        {
            // Example: after IDs 1, 2 and 3 are issued and 2 is returned through RemoveCommand,
            // the pool holds 4..200 plus 2 at the end, and Min() hands out 2 again.
            if (AvaliableIdList.Count > 0)
            {
                var minID = AvaliableIdList.Min();
                ApplayCommandList.Add(collectionCommand);
                AvaliableIdList.Remove(minID);
                return minID;
            }
            else
            {
                // When all 200 IDs are in use the command is not recorded and the caller gets an
                // exception whose message includes the limit.
                throw new Exception(string.Format(Lang.CommandExceededUpperLimit, MaxIdCount.ToString()));
            }
        }
        /// <summary>
        /// 回收ID的使用权。其它地方可以使用该ID了。
        /// </summary>
        public void RemoveCommand(int id)
        {
            // The Contains guard keeps an ID from being returned to the pool twice; an ID already
            // free leaves both lists unchanged.
            if (!AvaliableIdList.Contains(id))
            {
                AvaliableIdList.Add(id);
                // Finds the recorded command by its CommandId; if none matches, FirstOrDefault
                // yields null and Remove leaves the list as it is.
                ApplayCommandList.Remove(ApplayCommandList.Where(a => a.CollectionCommand.CommandId.Equals(id)).FirstOrDefault());
            }
        }
        /// <summary>
        /// 采集通道子节点通道列表，管理的是，通道列表的使用。不进行命令一一对应，以方便以后的通道复制功能
        /// </summary>
        public ObservableCollection<CollectionProtocolChild> CollectionProtocolChildren { get; }
        /// <summary>
        /// 按用户要求添加采集通道
        /// </summary>
        public CollectionProtocolChild AddCollectionProtocolChild(CollectionProtocolProfile collectionProtocolProfile)
        {
            // No Ethernet-limit check here; the menu callback checks before calling, while
            // SetCollectionProtocolList does not.
            CollectionProtocolChild child =
                                   new CollectionProtocolChild(collectionProtocolProfile.Name, this, collectionProtocolProfile);
            this.Children.Add(child);
            CollectionProtocolChildren.Add(child);
            return child;
        }
        /// <summary>
        /// 复制采集通道
        /// </summary>
        public bool CopyCollectionProtocolChild(CollectionProtocolChild collectionProtocolChild)
        {
            // Uses the same Ethernet limit as the menu path and returns false without adding
            // anything when it is reached.
            if (CheckCollectionProtocolChildrenNumber(collectionProtocolChild.CollectionProtocol))
            {
                //增加采集通道
                var child = new CollectionProtocolChild(collectionProtocolChild.DisplayName, this, collectionProtocolChild.CollectionProtocol);
                //增加选择命令
                foreach (var item in collectionProtocolChild.CollectionCommandModelsSelected)
                {
                    //增加命令
                    var newSelectedCommandModel = new CollectionCommandModelSelected(child, item.CommandProfile);
                    //赋值
                    for (int i = 0; i < newSelectedCommandModel.ParameterRefModels.Count; i++)
                    {
                        // Both commands come from the same CommandProfile, so their parameter
                        // lists line up index by index.
                        newSelectedCommandModel.ParameterRefModels[i].Value = item.ParameterRefModels[i].Value;
                    }
                    // The first parameter gets the new command's ID appended; for example a value
                    // Temp with ID 7 becomes Temp(7).
                    newSelectedCommandModel.ParameterRefModels[0].Value = newSelectedCommandModel.ParameterRefModels[0].Value + "(" + newSelectedCommandModel.CollectionCommand.CommandId.ToString() + ")";
                    child.CollectionCommandModelsSelected.Add(newSelectedCommandModel);
                }
                //增加选择参数
                for (int i = 0; i < child.ParameterModel.ParameterRecordModels.Count; i++)
                {
                    // Starts at index 1, so the first parameter of each record keeps the value the
                    // new child gave it; the rest are copied from the source.
                    for (int j = 1; j < child.ParameterModel.ParameterRecordModels[i].ParameterRefModels.Count; j++)
                    {
                        child.ParameterModel.ParameterRecordModels[i].ParameterRefModels[j].Value = collectionProtocolChild.ParameterModel.ParameterRecordModels[i].ParameterRefModels[j].Value;
                    }
                }
                //增加显示控件
                this.Children.Add(child);
                CollectionProtocolChildren.Add(child);
                return true;
            }
            return false;
        }


        /// <summary>
        /// 删除采集通道
        /// </summary>
        public void DeleteCollectionProtocolChild(CollectionProtocolChild collectionProtocolChild)
        {
            // Sent before removal so that a listener on this token can close the view open for
            // this channel.
            Messenger.Default.Send<IView>(collectionProtocolChild.UserView, "DockView_CloseContentView");
            this.Children.Remove(collectionProtocolChild);
            CollectionProtocolChildren.Remove(collectionProtocolChild);
        }

        /// <summary>
        /// 获得通道通讯协议列表
        /// </summary>
        public List<CollectionProtocol> GetCollectionProtocolList()
        {
            // One record per child, in child order, carrying only the protocol ID, parameters and
            // commands; SetCollectionProtocolList rebuilds children in that same order.
            List<CollectionProtocol> collectionProtocols = new List<CollectionProtocol>();
            foreach (var item in CollectionProtocolChildren)
            {
                CollectionProtocol collectionProtocol = new CollectionProtocol();
                collectionProtocol.ProtocolID = item.CollectionProtocol.ProtocolID;
                collectionProtocol.Parameters = item.GetCollectionParameters();
                collectionProtocol.Commands = item.GetCollectionCommands();
                collectionProtocols.Add(collectionProtocol);
            }
            return collectionProtocols;
        }

        /// <summary>
        /// 设置通道配置
        /// </summary>
        public void SetCollectionProtocolList(List<CollectionProtocol> collectionProtocols)
        {
            // Everything is reset first so child indexes start at 0 and match positions in
            // collectionProtocols, and command IDs are issued afresh from 1.
            this.Children.Clear();
            CollectionProtocolChildren.Clear();
            ResetAvaliableIdList();
            ApplayCommandList.Clear();
            // A null or empty list leaves the node with no channels.
            if (collectionProtocols != null && collectionProtocols.Count > 0)
            {
                for (int i = 0; i < collectionProtocols.Count; i++)
                {
                    CollectionProtocolProfile collectionProtocolProfile = new CollectionProtocolProfile();
                    foreach (var profile in CollectionProtocols)
                    {
                        // If several profiles share the ID the last one wins; if none matches, the
                        // empty profile created above is used.
                        if (profile.ProtocolID == collectionProtocols[i].ProtocolID)
                        {
                            collectionProtocolProfile = profile;
                        }
                    }
                    AddCollectionProtocolChild(collectionProtocolProfile);
                    // Indexing by i works because the list was cleared and exactly one child is
                    // added per iteration.
                    CollectionProtocolChildren[i].SetCollectionParameters(collectionProtocols[i].Parameters);
                    CollectionProtocolChildren[i].SetCollectionCommands(collectionProtocols[i].Commands);
                }
            }
        }

        /// <summary>
        /// 定义获取到的通道列表
        /// </summary>
        private IEnumerable<CollectionProtocolProfile> CollectionProtocols { get; }

        public IOT01Project IOT01Project { get; }

        /// <summary>
        /// 采集通道属性,左侧栏属性条显示
        /// </summary>
        public class CollectionProtocolItemProperties : ObservableObject
        {
            private CollectionProtocolItem _collectionProtocolItem;
            public CollectionProtocolItemProperties(CollectionProtocolItem collectionProtocolItem)
            {
                this._collectionProtocolItem = collectionProtocolItem;
                foreach (var item in _collectionProtocolItem.CollectionProtocolChildren)
                {
                    item.CollectionCommandModelsSelected.CollectionChanged +=
                        (s, e) =>
                        {
                            RaisePropertyChanged(nameof(CommandCount));
                        };
                }
                // Channels are added after this runs, so each new channel's command list is hooked
                // as it arrives.
                _collectionProtocolItem.CollectionProtocolChildren.CollectionChanged += (s, e) =>
                {
                    // NewItems is null for removals and clears, so the empty-array fallback avoids
                    // iterating null; the count below is still refreshed in those cases.
                    foreach (CollectionProtocolChild item in e.NewItems ?? new CollectionProtocolChild[0])
                    {
                        item.CollectionCommandModelsSelected.CollectionChanged += (s2, e2) => RaisePropertyChanged(nameof(CommandCount));
                    }
                    RaisePropertyChanged(nameof(CommandCount));
                };
            }

            /// <summary>
            /// 通道名称
            /// </summary>
            [DisplayName("通道名称")]
            public string Name
            {
                get
                {
                    return _collectionProtocolItem.DisplayName;
                }
                set
                {
                    // Surrounding whitespace is removed before comparing, so a name that differs
                    // only in spaces raises no change.
                    var newValue = value.Trim();
                    if (newValue.Equals(_collectionProtocolItem.DisplayName))
                    {
                        return;
                    }
                    _collectionProtocolItem.DisplayName = newValue;
                    RaisePropertyChanged(nameof(Name));
                }
            }
            /// <summary>
            /// 已定义命令数量
            /// </summary>
            [DisplayName("采集命令数量")]
            public int CommandCount
            {
                get
                {
                    // Sums the selected commands over all channels, for example 3 and 5 give 8; it
                    // is computed on each read and not cached.
                    return _collectionProtocolItem.CollectionProtocolChildren.Sum(c => c.CollectionCommandModelsSelected.Count);
                }
            }
            /// <summary>
            /// 命令数量限制
            /// </summary>
            [DisplayName("采集命令数量限制")]
            public int CommandMaxCoutn
            {
                get
                {
                    // Reports the ID pool size, the same limit ApplayCommand enforces.
                    return MaxIdCount;
                }
            }
        }
    }
}
