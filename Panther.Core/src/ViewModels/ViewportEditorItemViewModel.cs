/*
 * Abstract base for editor items that place a viewport on the canvas. It ignores property-change
 * messages from any other item and maps model property names to the view properties that depend on
 * them. A canvas-watch toggle swaps the display type and preview inclusion while remembering the
 * earlier display type. The generic subclass adds typed access to the same item.
 */
using MvvmCross.Commands;
using Panther.Core.MVVM;
using Panther.Core.Model;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Panther.Core.ViewModels
{
    public abstract class ViewportEditorItemViewModel : EditorItemViewModel<IViewport>
    {
        private DisplayType _previousDisplayType;
        private bool _shouldIncludedInPreviewClip = false;

        public override bool IsEnabled
        {
            // In canvas-watch mode, enabled state follows whether the canvas watch view is
            // editing, while the setter always writes the base value.
            get => IsCanvasWatch ? AssignedVideoWallViewModel.CanvasWatchViewModel.IsEditing : base.IsEnabled;
            set => base.IsEnabled = value;
        }

        public override bool IsParentable => true;
        /// <summary>
        /// A child that is not ISelectable counts as unselected, and a null Item gives false.
        /// </summary>
        public override bool IsChildSelected => Item?.Children.Any(c => ((c as ISelectable)?.IsSelected).GetValueOrDefault()) ?? false;
        public bool IsCanvasWatch
        {
            get => ItemT.IsCanvasWatch;
            set
            {
                // Turning canvas watch on saves the current display type so turning it off can
                // restore it, and preview inclusion is forced off and then back on.
                if (value)
                {
                    _previousDisplayType = ItemT.DisplayType;
                    ItemT.DisplayType = DisplayType.CanvasWatcher;
                    ItemT.IncludeInPreview = false;
                }
                else
                {
                    ItemT.DisplayType = _previousDisplayType;
                    ItemT.IncludeInPreview = true;
                }

                RaisePropertyChanged("IsEnabled");
            }
        }

        public bool ShouldIncludedInPreviewClip
        {
            get => ItemT.IncludeInPreview;
            set
            {
                ItemT.IncludeInPreview = value;

                RaisePropertyChanged("ShouldIncludedInPreviewClip");
            }
        }

        protected override void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Each item view model receives every property-change message, so only messages sent
            // by its own item are handled.
            if (obj.Sender != Item)
                return;

            OnHandlePropertyChanged(obj);
        }

        protected virtual void OnHandlePropertyChanged(PropertyChangedMessage obj)
        {
            switch (obj.PropertyName)
            {
                case "CenterX":
                    RaisePropertyChanged("Left");
                    RaisePropertyChanged("ContentCenter");
                    break;

                case "CenterY":
                    RaisePropertyChanged("Top");
                    RaisePropertyChanged("ContentCenter");
                    break;

                case "Width":
                    RaisePropertyChanged("Width");
                    RaisePropertyChanged("Left");
                    RaisePropertyChanged("WidthFull");
                    RaisePropertyChanged("ContentCenter");
                    break;

                case "Height":
                    RaisePropertyChanged("Height");
                    RaisePropertyChanged("Top");
                    RaisePropertyChanged("HeightFull");
                    RaisePropertyChanged("ContentCenter");
                    break;

                case "Rotation":
                    RaisePropertyChanged("Rotation");
                    ForceRotationStateChange();
                    break;

                case "DisplayType":
                    RaisePropertyChanged("IsCanvasWatch");
                    break;

                // Pixel-size changes can affect every derived measurement, so all properties are
                // refreshed.
                case "PhysicalXPixelSize":
                case "PhysicalYPixelSize":
                    RaiseAllPropertiesChanged();
                    break;

                case "IsSelected":
                    RaisePropertyChanged("IsSelected");
                    break;

                case "IsLocked":
                    RaisePropertyChanged("IsLocked");
                    RaisePropertyChanged("CanSelect");
                    RaisePropertyChanged("IsSelectable");
                    break;

                case "IsVisible":
                    RaisePropertyChanged("IsVisible");
                    break;
            }
        }

        public override int Rotation
        {
            get => ItemT.Rotation;
            set
            {
                ItemT.Rotation = value;
                // Rotation is written to the item first, so listeners to the message see the new
                // angle.
                Messenger.Publish(new EditorItemRotationChangedMessage(this, Item));
            }
        }
    }

    public abstract class ViewportEditorItemViewModel<T> : ViewportEditorItemViewModel where T : IViewport
    {
        public T ItemT
        {
            // Casts the untyped Item, so an item that is not a T throws on read.
            get => (T)Item;
            set => Item = (IPlaceableItem)value;
        }
    }
}
