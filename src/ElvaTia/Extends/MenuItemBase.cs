using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ElvaTia.Model;

namespace ElvaTia.Extends
{
    /// <summary>
    /// 菜单项: a named entry whose Command runs its action; sub-entries go in Children.
    /// </summary>
    public class MenuItemBase : ObservableObject, IMenu
    {
        /// <summary>
        /// 只有名字的菜单项, a parent of sub-entries
        /// </summary>
        public MenuItemBase(string menuName) : this(menuName, null)
        {
        }

        public MenuItemBase(string menuName, Action action) : this(menuName, action, false)
        {
        }

        /// <summary>
        /// RelayCommand holds its action weakly: keepTargetAlive must be true where the action is a
        /// closure over locals, which nothing else keeps alive.
        /// </summary>
        public MenuItemBase(string menuName, Action action, bool keepTargetAlive)
        {
            this.MenuName = menuName;
            this.Children = new ObservableCollection<IMenu>();
            if (action != null)
            {
                this.Command = new RelayCommand(action, keepTargetAlive);
            }
        }

        /// <summary>
        /// 添加子菜单
        /// </summary>
        public MenuItemBase AddChildMenuItem(string menuName, Action action, bool keepTargetAlive)
        {
            var child = new MenuItemBase(menuName, action, keepTargetAlive);
            this.Children.Add(child);
            return child;
        }

        private string _menuName;
        public string MenuName
        {
            get { return _menuName; }
            set { Set("MenuName", ref _menuName, value); }
        }

        private string _icon;
        public string Icon
        {
            get { return _icon; }
            set { Set("Icon", ref _icon, value); }
        }

        private bool _enable = true;
        public bool Enable
        {
            get { return _enable; }
            set { Set("Enable", ref _enable, value); }
        }

        private bool _visiable = true;
        public bool Visiable
        {
            get { return _visiable; }
            set { Set("Visiable", ref _visiable, value); }
        }

        private ICommand _command;
        public ICommand Command
        {
            get { return _command; }
            set { Set("Command", ref _command, value); }
        }

        private ObservableCollection<IMenu> _children;
        public ObservableCollection<IMenu> Children
        {
            get { return _children; }
            set { Set("Children", ref _children, value); }
        }
    }
}
