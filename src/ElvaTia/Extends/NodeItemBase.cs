/*
 * Base view model for project tree nodes. Both constructors create empty Children and MenuItems
 * collections and resolve IOutputMessage through ServiceLocator, so the locator must be configured
 * before any subclass is built. Each bindable setter returns early on an unchanged value and
 * otherwise stores through MvvmLight's Set, which raises PropertyChanged under the given name.
 * DisplayName and Icon throw on blank text, while SelectIcon, UserView and TemplateUri are plain
 * auto-properties with no notification.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using ElvaTia.Model;

namespace ElvaTia.Extends
{
    public abstract class NodeItemBase : ViewModelBase, INodeItem
    {
        #region 构造函数

        /// <summary>
        /// 指定名字初始化
        /// </summary>
        /// <param name="displayName">左侧节点显示的名字</param>
        protected NodeItemBase(string displayName)
        {
            Children = new ObservableCollection<INodeItem>();
            MenuItems = new ObservableCollection<IMenu>();
            DisplayName = displayName;
            // Resolved once per node at construction, so every node keeps whatever output sink was
            // registered at that moment.
            OutputMessage = ServiceLocator.Current.GetInstance<IOutputMessage>();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected NodeItemBase()
        {
            Children = new ObservableCollection<INodeItem>();
            MenuItems = new ObservableCollection<IMenu>();
            // This constructor never assigns DisplayName, so the node shows the field default
            // until a subclass sets one.
            OutputMessage = ServiceLocator.Current.GetInstance<IOutputMessage>();
        }
        #endregion

        #region 实现 INodeItem 中的属性

        public virtual object Properties
        {
            get
            {
                // By default the property panel receives the node itself, and overrides can hand
                // it a different object.
                return this;
            }
        }
        private string _displayName = "Default Item";
        public virtual string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                // A null value fails here with NullReferenceException, and whitespace-only text
                // such as "  " trims to "" and reaches the throw.
                string temp = value.Trim();
                if (String.IsNullOrEmpty(temp))
                {
                    throw new Exception("The name can't be empty!");
                }
                // The trimmed text is compared and stored.
                if (_displayName == temp)
                    return;
                // Set raises PropertyChanged for "DisplayName" so the tree label refreshes.
                Set<String>("DisplayName", ref _displayName, temp);
            }
        }
        private bool _isSelect;
        public bool IsSelected
        {
            get
            {
                return _isSelect;
            }
            set
            {
                if (value == _isSelect)
                    return;
                Set<bool>("IsSelected", ref _isSelect, value);
            }
        }
        private bool _isExpand;
        public bool IsExpanded
        {
            get
            {
                return _isExpand;
            }
            set
            {
                if (value == _isExpand)
                    return;
                Set<bool>("IsExpanded", ref _isExpand, value);
            }
        }
        private string _toolTip;
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                // The trimmed text is used only for the equality check, and the untrimmed value is
                // stored. With " tip " passed while "tip" is held, the setter returns early; with
                // "x " passed while "tip" is held, "x " is stored.
                string temp = value.Trim();
                if (_toolTip == temp)
                    return;
                Set<String>("ToolTip", ref _toolTip, value);
            }
        }
        private string _icon;
        public string Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                // As in ToolTip, a blank value throws, and the trimmed text is only compared while
                // the raw value is stored.
                string temp = value.Trim();
                if (String.IsNullOrEmpty(temp))
                {
                    throw new Exception("The icon path can't be empty!");
                }
                if (_icon == temp)
                    return;
                Set<String>("Icon", ref _icon, value);
            }
        }

        /// <summary>
        /// This has no validation or change notification, so a binding does not see later changes.
        /// </summary>
        public string SelectIcon
        {
            get; set;
        }
        protected IOutputMessage OutputMessage { get; }

        /// <summary>
        /// Only the base constructors assign these, so they are never null, and callers change
        /// contents rather than replace them.
        /// </summary>
        public ObservableCollection<INodeItem> Children { get; private set; }

        public ObservableCollection<IMenu> MenuItems { get; private set; }

        public virtual IView UserView { get; set; }

        public Uri TemplateUri { get; set; }


        #endregion
    }
}
