/*
 * Wraps one command profile that a collection channel offers, so the view can bind to it.
 * AddCommand asks the owning CollectionProtocolChild to create a selected command from that
 * profile, and any exception it throws is shown in a message box.
 */
using GalaSoft.MvvmLight.Command;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.Sources;
using System;
using System.Windows;
using System.Windows.Input;

namespace ElvaTia.Extends.Iot01
{
    public class CollectionCommandModelAvaliable 
    {
        CollectionProtocolChild _collectionProtocolChild;

        public string Delete => Lang.Delete;
        public string CopyAndPaste => Lang.CopyAndPaste;
        public string Add => Lang.Add;
        public CollectionCommandModelAvaliable( CollectionProtocolChild collectionProtocolChild,CommandProfile commandProfile)
        {
            CommandProfile = commandProfile;
            _collectionProtocolChild = collectionProtocolChild;
        }
        public CommandProfile CommandProfile { get; }

        public ICommand AddCommand
        {
            get
            {
                // Each read of AddCommand builds a fresh RelayCommand, and all its state lives in
                // the captured child and profile.
                return new RelayCommand(() =>
                {
                    try
                    {
                        _collectionProtocolChild.AddCollectionCommandModelSelected(CommandProfile);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                });
            }
        }

    }
}
