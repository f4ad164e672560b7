/*
 * Base view model for marker shapes in the editor, which turns property changes of its Marker
 * model into change notifications on itself and on the assigned video wall view model. Setting
 * Rotation writes to the model and publishes a rotation message. In physical pixel mode, a size
 * update rescales border thickness and font size by the ratio of the old to the current wall X
 * pixel size. The three concrete subclasses only bind the base to rectangle, ellipse and triangle
 * markers.
 */
using System;
using Panther.Core.MVVM;
using Panther.Core.Model.Markers;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Markers
{
    public abstract class MarkerViewModel<T> : EditorItemViewModel<T> where T : Marker
    {
        #region Properties

        /// <summary>
        /// Setting Rotation also publishes EditorItemRotationChangedMessage carrying this view
        /// model and its Item, so listeners learn of rotations made through the view model.
        /// </summary>
        public override int Rotation
        {
            get => ItemT.Rotation;
            set
            {
                ItemT.Rotation = value;
                Messenger.Publish(new EditorItemRotationChangedMessage(this, Item));
            }
        }

        #endregion

        #region Overrides

        public MarkerViewModel()
        {
            // Markers resize width and height independently.
            MaintainAspectRatio = false;
        }

        protected override void OnUpdateChangesForProperties()
        {
            base.OnUpdateChangesForProperties();

            //
            // Raise EditorBorderThickness changed to force a update.
            //
            ItemT.RaisePropertyChanged(nameof(ItemT.EditorBorderThickness));
        }

        protected override void OnUpdateSizeValues(bool updatePosition = true)
        {
            base.OnUpdateSizeValues(updatePosition);

            // In any mode other than Physical, only the base size update runs.
            if (Application.ApplicationSettings.EditorPixelMode != PixelMode.Physical)
            {
                return;
            }

            // Both values scale by the X pixel size ratio alone: with OldWallXPixelSize 2 and a
            // wall X pixel size of 4, a border of 4 becomes 2 and font size 12 becomes 6.
            ItemT.BorderThickness = (int)Math.Round(ItemT.BorderThickness * ItemT.OldWallXPixelSize / AssignedVideoWallViewModel.WallXPixelSize);
            ItemT.TextFontSize = (int)Math.Round(ItemT.TextFontSize * ItemT.OldWallXPixelSize / AssignedVideoWallViewModel.WallXPixelSize);
        }

        /// <summary>
        /// Messages about other items are ignored, so one marker's change does not refresh
        /// another's bindings.
        /// </summary>
        protected override void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            if (obj.Sender != Item)
            {
                return;
            }

            // Each case raises the view-model and wall properties that read from the changed model
            // property; other property names are ignored.
            switch (obj.PropertyName)
            {
                case nameof(Marker.Rotation):
                    RaisePropertyChanged(nameof(Rotation));
                    AssignedVideoWallViewModel.RaisePropertyChanged(nameof(AssignedVideoWallViewModel.ItemRotation));
                    ForceRotationStateChange();
                    break;
                case nameof(Marker.X):
                    RaisePropertyChanged(nameof(Left));
                    AssignedVideoWallViewModel.RaisePropertyChanged(nameof(AssignedVideoWallViewModel.TopLeftX));
                    break;
                case nameof(Marker.Y):
                    RaisePropertyChanged(nameof(Top));
                    AssignedVideoWallViewModel.RaisePropertyChanged(nameof(AssignedVideoWallViewModel.TopLeftY));
                    break;
                case nameof(Marker.Width):
                    RaisePropertyChanged(nameof(Width));
                    RaisePropertyChanged(nameof(Left));
                    RaisePropertyChanged(nameof(WidthFull));
                    AssignedVideoWallViewModel.RaisePropertyChanged(nameof(AssignedVideoWallViewModel.WidthFull));
                    break;
                case nameof(Marker.Height):
                    RaisePropertyChanged(nameof(Height));
                    RaisePropertyChanged(nameof(Top));
                    RaisePropertyChanged(nameof(HeightFull));
                    AssignedVideoWallViewModel.RaisePropertyChanged(nameof(AssignedVideoWallViewModel.HeightFull));
                    break;
                // A physical pixel width change leaves Width alone but refreshes Left and
                // WidthFull, which read it.
                case nameof(Marker.PhysicalPixelWidth):
                    RaisePropertyChanged(nameof(Left));
                    RaisePropertyChanged(nameof(WidthFull));
                    break;
                case nameof(Marker.PhysicalPixelHeight):
                    RaisePropertyChanged(nameof(Top));
                    RaisePropertyChanged(nameof(HeightFull));
                    break;
                // A pixel size change can affect every derived position and size, so all
                // properties are refreshed at once.
                case nameof(Marker.PhysicalXPixelSize):
                case nameof(Marker.PhysicalYPixelSize):
                    RaiseAllPropertiesChanged();
                    break;
                case nameof(Marker.IsSelected):
                    RaisePropertyChanged(nameof(IsSelected));
                    break;
                // Locking also changes whether the marker can be selected, so CanSelect and
                // IsSelectable are raised with IsLocked.
                case nameof(Marker.IsLocked):
                    RaisePropertyChanged(nameof(IsLocked));
                    RaisePropertyChanged(nameof(CanSelect));
                    RaisePropertyChanged(nameof(IsSelectable));
                    break;
                case nameof(Marker.IsVisible):
                    RaisePropertyChanged(nameof(IsVisible));
                    break;
            }
        }

        #endregion
    }

    public class RectangleMarkerViewModel : MarkerViewModel<RectangleMarker>
    {
    }

    public class EllipseMarkerViewModel : MarkerViewModel<EllipseMarker>
    {
    }

    public class TriangleMarkerViewModel : MarkerViewModel<TriangleMarker>
    {
    }
}
