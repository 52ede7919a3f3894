/*
 * Backs a rename dialog. InitRenameObject binds an IRenameable and seeds both names from it.
 * NewName is checked against that object on every set. The OK command passes NewName to SetNewName
 * and then sets DialogResult to true. InitRenameObject must run before NewName is assigned,
 * because the setter calls into the bound object.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ElvaTia.Extends.Iot01.Models;
using ElvaTia.Extends.Iot01.Views;
using System.Windows;
using System;

namespace ElvaTia.Extends.Iot01.ViewModel
{
    public class RenameViewModel : ViewModelBase
    {
        private IRenameable renameObj;
        private string currentName;
        private string newName;
        private bool? _dialogResult = null;

        public RenameViewModel()
        {
            this.OKClickCommand = new RelayCommand(OKClick, false);
        }
        public void InitRenameObject(IRenameable renameObj)
        {

            this.renameObj = renameObj;

            this.CurrentName = renameObj.GetCurrentName();
            this.NewName = renameObj.GetCurrentName();
        }

        public string CurrentName
        {
            get { return currentName; }
            set
            {
                currentName = value;
                RaisePropertyChanged(() => CurrentName);
            }
        }
        public string NewName
        {
            get { return newName; }
            set
            {
                // An invalid value throws instead of being stored, so newName keeps its last
                // accepted value.
                if (renameObj.IsNameValid(value))
                {
                    newName = value;
                    RaisePropertyChanged(() => NewName);
                }
                else
                {
                    throw new Exception("名称不合法");
                }
            }
        }
        public void SetNewName(string newname)
        {
            // With no bound object there is nothing to rename, so this returns without doing
            // anything.
            if (renameObj == null)
                return;
            if (newName.Equals(CurrentName))//如果newname跟当前名称一样，就不作任何操作了
                return;
            if (renameObj.IsNameValid(newname))
            {
                this.renameObj.SetCurrentName(newName);
            }
        }

        public bool? DialogResult
        {
            get
            {
                return _dialogResult;
            }
            set
            {
                _dialogResult = value;
                RaisePropertyChanged(() => DialogResult);
            }
        }

        /// <summary>
        /// DialogResult becomes true only when SetNewName returns without throwing; any exception
        /// is shown in a message box, and DialogResult keeps its previous value.
        /// </summary>
        private void OKClick()
        {
            try
            {
                this.SetNewName(this.NewName);
                DialogResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }
        public RelayCommand OKClickCommand { get; set; }
    }


}
