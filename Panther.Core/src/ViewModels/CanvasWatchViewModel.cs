/*
 * Lets a canvas watch be edited against the editor's current selection. Start subscribes to
 * selection messages, and the handler keeps SelectedItem set only while exactly one selectable
 * item is chosen. Setting IsEditing switches the editor context mode and publishes the editing or
 * finish message. Close and navigating away both clear IsEditing, and navigating away also drops
 * the subscription. ResizeToFitAllWindows fits the selected item over the combined bounds of the
 * canvas windows.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels.Editor.EditorContext;
using System.Linq;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Dialog for editing a CanvasWatch.
    /// </summary>
    public class CanvasWatchViewModel : BasePageViewModel
    {
        /// <summary>
        /// Null unless the last selection message carried exactly one selectable item.
        /// </summary>
        private EditorItemViewModel _selectedItem;
        private bool _isEditing;

        /// <summary>
        /// Kept so OnNavigatingFrom can unsubscribe the handler registered in Start.
        /// </summary>
        private MvxSubscriptionToken _editorItemSelectionChangedMessageToken;

        public Canvas Canvas { get; set; }

        public Editor.EditorContext.EditorContext EditorContext { get; set; }

        public EditorItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value);
                // CanResizeToFitAllWindows is derived from SelectedItem, so its change is raised
                // on every assignment.
                RaisePropertyChanged(nameof(CanResizeToFitAllWindows));
            }
        }

        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                // Only a real change acts, so Close followed by OnNavigatingFrom does not publish
                // the finish message twice.
                if (SetProperty(ref _isEditing, value))
                {
                    if (value)
                    {
                        this.StartEditing();
                    }
                    else
                    {
                        this.StopEditing();
                    }
                }
            }
        }

        private void StartEditing()
        {
            // The mode switches before the editing message goes out; StopEditing reverses this
            // order, publishing before restoring normal mode.
            EditorContext.ChangeEditMode(CanvasWatchMode.ID);
            Messenger.Publish(new EditingCanvasWatchMessage(this, this));
        }

        private void StopEditing()
        {
            Messenger.Publish(new FinishEditingCanvasWatchMessage(this, this));
            EditorContext.ChangeEditMode(NormalMode.ID);
        }

        public override void Start()
        {
            // Subscribe to selected item changed messages (only a single selected item is tracked)
            _editorItemSelectionChangedMessageToken =
                Messenger.Subscribe<EditorItemSelectionChangedMessage>(OnEditorItemSelectionChanged);
        }

        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();
        }

        private void OnEditorItemSelectionChanged(EditorItemSelectionChangedMessage obj)
        {
            // Null lists, multi-item selections and a single non-selectable item all clear
            // SelectedItem.
            if (obj.NewItems != null && obj.NewItems.Count == 1 && obj.NewItems[0].CanSelect)
            {
                SelectedItem = obj.NewItems[0];
            }
            else
            {
                SelectedItem = null;
            }
        }

        protected override void OnNavigatingFrom()
        {
            // Editing is ended before unsubscribing, so the finish message and mode reset still
            // happen on navigation.
            IsEditing = false;
            Messenger?.UnsubscribeGuarded(ref _editorItemSelectionChangedMessageToken);
            base.OnNavigatingFrom();
        }

        [WCCommand("Close", null)]
        public void Close()
        {
            IsEditing = false;
        }

        /// <summary>
        /// Named as the can-execute property in the ResizeToFitAllWindows command attribute.
        /// </summary>
        public bool CanResizeToFitAllWindows => SelectedItem != null;

        [WCCommand("ResizeToFitAllWindows", "CanResizeToFitAllWindows")]
        public void ResizeToFitAllWindows()
        {
            if (SelectedItem != null)
            {
                // Extremes are seeded so the first window replaces every bound; windows
                // (0,0)-(100,50) and (50,20)-(200,80) give a 200 by 80 box at (0,0).
                double minTop = double.MaxValue;
                double minLeft = double.MaxValue;
                double maxBottom = double.MinValue;
                double maxRight = double.MinValue;
                // With no windows the item is left unchanged.
                if (Canvas.WindowList.Any())
                {
                    foreach (var item in Canvas.WindowList)
                    {
                        PortableRect windowBoundingBox = item.GetBoundingBox();
                        if (windowBoundingBox.Top < minTop)
                        {
                            minTop = windowBoundingBox.Top;
                        }

                        if (windowBoundingBox.Left < minLeft)
                        {
                            minLeft = windowBoundingBox.Left;
                        }

                        if (windowBoundingBox.Bottom > maxBottom)
                        {
                            maxBottom = windowBoundingBox.Bottom;
                        }

                        if (windowBoundingBox.Right > maxRight)
                        {
                            maxRight = windowBoundingBox.Right;
                        }
                    }

                    double width = maxRight - minLeft;
                    double height = maxBottom - minTop;
                    if (SelectedItem.MaintainAspectRatio)
                    {
                        // For a 200 by 80 box the ratio is 0.4; with AspectRatio 0.5 the width
                        // path sets width 200. A zero width with positive height gives infinity
                        // and takes the height path.
                        if (height / width > SelectedItem.AspectRatio)
                        {
                            // Scale vertically
                            Mvx.IoCProvider.Resolve<IEditorItemService>().SetHeight(SelectedItem, height);
                        }
                        else
                        {
                            // Scale horizontally
                            Mvx.IoCProvider.Resolve<IEditorItemService>().SetWidth(SelectedItem, width);
                        }
                        // Position is applied after the single size change.
                        Mvx.IoCProvider.Resolve<IEditorItemService>().SetLeft(SelectedItem, minLeft, true);
                        Mvx.IoCProvider.Resolve<IEditorItemService>().SetTop(SelectedItem, minTop, true);
                    }
                    else
                    {
                        // Without aspect locking, the item is stretched to the exact box.
                        Mvx.IoCProvider.Resolve<IEditorItemService>().SetSize(SelectedItem, minLeft, minTop, width, height);
                    }
                }
            }
        }
    }
}
