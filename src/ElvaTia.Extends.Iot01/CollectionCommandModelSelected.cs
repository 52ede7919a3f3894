/*
 * Represents one command the user has placed in a collection channel, with editable parameter
 * values built from its command profile. Construction reserves a command id from the channel's
 * CollectionProtocolItem and writes it into the CollectionCommand and into the values of refs at
 * byte offset zero. DeleteCommand gives the id back and removes the model from the channel's
 * selected list. CopyCommand builds a sibling with its own id and the same values, and may pass it
 * to the channel's AutoAdd. StoreType finds the parameter that holds the storage type by its name.
 */
using GalaSoft.MvvmLight.Command;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.Models;
using ElvaTia.Extends.Iot01.Sources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace ElvaTia.Extends.Iot01
{
    public class CollectionCommandModelSelected
    {
        CollectionProtocolChild _collectionProtocolChild;

        public string Delete => Lang.Delete;
        public string CopyAndPaste => Lang.CopyAndPaste;
        public string Add => Lang.Add;

        /// <summary>
        /// Raised after DeleteCommand has released the id and removed this model, with this model
        /// as the argument.
        /// </summary>
        public event Action<object> OnDeleteCommandExecute;
        public CollectionCommandModelSelected(CollectionProtocolChild collectionProtocolChild, CommandProfile commandProfile)
        {
            _collectionProtocolChild = collectionProtocolChild;
            CommandProfile = commandProfile;
            CollectionCommand = new CollectionCommand();
            // ApplayCommand receives this model and returns the id the CollectionCommand keeps.
            // DeleteCommand later releases that id through RemoveCommand.
            CollectionCommand.CommandId = collectionProtocolChild.CollectionProtocolItem.ApplayCommand(this);
            // Stored as text. SetCollectionCommands parses it back with int.Parse to match it
            // against profiles.
            CollectionCommand.CommandType = commandProfile.CommandType.ToString();
            ParameterRefModels = new ObservableCollection<ParameterRefModel>();
            foreach (var item in commandProfile.Refs)
            {
                ParameterRefModels.Add(new ParameterRefModel(item));
                // Refs at byte offset zero get the id appended after a space. For example, a
                // default value "Temp" with id 5 becomes "Temp 5".
                if (item.ByteOffset == 0)
                {
                    ParameterRefModels[ParameterRefModels.Count - 1].Value = ParameterRefModels[ParameterRefModels.Count - 1].Value + " " + CollectionCommand.CommandId.ToString();
                }
            }
        }
        protected virtual void OnDelete()
        {
            OnDeleteCommandExecute?.Invoke(this);
        }
        public CollectionProtocolChild CollectionProtocolChild => _collectionProtocolChild;
        public CollectionCommand CollectionCommand { get; }

        public ICommand DeleteCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    _collectionProtocolChild.CollectionProtocolItem.RemoveCommand(CollectionCommand.CommandId);
                    _collectionProtocolChild.CollectionCommandModelsSelected.Remove(this);
                    OnDelete();
                });
            }
        }
        public ICommand CopyCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // The copy runs the constructor, so it reserves its own id and gets as
                        // many refs as this model. The index-by-index copy below relies on that.
                        CollectionCommandModelSelected collectionCommandModelSelected = new CollectionCommandModelSelected(_collectionProtocolChild, CommandProfile);
                        for (int i = 0; i < collectionCommandModelSelected.ParameterRefModels.Count; i++)
                        {
                            collectionCommandModelSelected.ParameterRefModels[i].Value = ParameterRefModels[i].Value;
                        }
                        // The first value becomes the source value plus the new id in parentheses.
                        // For example, "Temp 5" copied with new id 6 becomes "Temp 5(6)".
                        collectionCommandModelSelected.ParameterRefModels[0].Value = ParameterRefModels[0].Value + "(" + collectionCommandModelSelected.CollectionCommand.CommandId.ToString() + ")";
                        _collectionProtocolChild.CollectionCommandModelsSelected.Add(collectionCommandModelSelected);
                        if (_collectionProtocolChild.AutoAddRelase)
                        {
                            // The last item is the copy added just above.
                            _collectionProtocolChild.AutoAdd(_collectionProtocolChild.CollectionCommandModelsSelected[_collectionProtocolChild.CollectionCommandModelsSelected.Count-1]);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                });
            }
        }
        public CommandProfile CommandProfile { get; }
        public ObservableCollection<ParameterRefModel> ParameterRefModels { get; }

        public ParameterRefModel StoreType
        {
            get
            {
                // Matches the ref name against either of two names. The first match wins, and null
                // means no ref carries either name.
                for (int i = 0; i < ParameterRefModels.Count; i++)
                {
                    if (ParameterRefModels[i].ParameterRef.Name == "Store data type" || ParameterRefModels[i].ParameterRef.Name == "存储类型")
                    {
                        return ParameterRefModels[i];
                    }
                }
                return null;
            }
        }
    }
}
