/*
 * Shared base for playlist and queue view models that hold a channel, a loading flag, a size limit
 * and drag-and-drop settings. Drops arrive through PreviewDropCommand, which calls the virtual
 * OnPreviewDrop that derived classes override.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Panther.Core.Model;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Panther.Core.ViewModels.Dialogs.Playlists
{
    public class PlaylistBaseViewModel : BaseViewModel, ISupportsDragDrop
    {
        private bool _showDropTagets;
        /// <summary>
        /// Starts true, so views show loading until a derived Start sets it to false.
        /// </summary>
        private bool _isLoading = true;
        private MvxCommand<object> _PreviewDropCommand;

        public Media4KInputConnector Channel { get; protected set; }

        public bool ShowDropTagets
        {
            get
            {
                return _showDropTagets;
            }
            set
            {
                _showDropTagets = value;
                RaisePropertyChanged(nameof(ShowDropTagets));
            }
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                // Loading gates many bound states, so every property is raised again.
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Queue size limit that derived classes check before adding. Derived classes may change it
        /// through the protected setter.
        /// </summary>
        public int MaxPlayQueueItemsCount { get; protected set; } = 20;

        public List<Type> DragSupportedItemTypes { get; set; } = new List<Type>();

        public List<Type> DropUnSupportedItemTypes { get; set; } = new List<Type>();

        public virtual bool CanInsertItems
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Only exact type matches are refused, and an empty list accepts every type.
        /// </summary>
        public bool CanSupportDrop(Type dropItemType)
        {
            return !DropUnSupportedItemTypes.Contains(dropItemType);
        }

        public ICommand PreviewDropCommand
        {
            // Created lazily on first read. The setter stores null for any value that is not an
            // MvxCommand<object>, so the next read builds a fresh command bound to OnPreviewDrop.
            get { return _PreviewDropCommand ?? (_PreviewDropCommand = new MvxCommand<object>(OnPreviewDrop)); }
            set
            {
                _PreviewDropCommand = value as MvxCommand<object>;
                RaisePropertyChanged(nameof(PreviewDropCommand));
            }
        }

        /// <summary>
        /// Does nothing here, so a drop has no effect unless a derived class overrides this method.
        /// </summary>
        protected virtual async void OnPreviewDrop(object dropItem)
        {
        }
    }
}
