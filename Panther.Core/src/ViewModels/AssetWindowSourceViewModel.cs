/*
 * Base view model for window sources shown as assets: Create binds a source and a canvas, the
 * abstract command adds the source to the canvas, and the generic subclass exposes the source with
 * its concrete type.
 */
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Networking;

namespace Panther.Core.ViewModels
{
    public abstract class AssetWindowSourceViewModel : BaseViewModel
    {
        /// <summary>
        /// Whether the command can run is driven by CanAssignFlexibleWindow, which
        /// RefreshOnWindowPropertyChanged re-raises.
        /// </summary>
        [WCCommand("AddWindowSourceToCanvas", nameof(CanAssignFlexibleWindow))]
        public abstract void AddWindowSourceToCanvas(object location);

        public virtual IWindowSource Item { get; private set; }

        public void Create(IWindowSource item, Canvas canvas)
        {
            this.Item = item;
            this.Canvas = canvas;
        }

        public void RefreshOnWindowPropertyChanged()
        {
            RaisePropertyChanged(() => CanAssignFlexibleWindow);
        }

        public Canvas Canvas { get; set; }

        public virtual bool CanAssignFlexibleWindow => true;
    }

    public abstract class AssetWindowSourceViewModel<T> : AssetWindowSourceViewModel where T : IWindowSource
    {
        /// <summary>
        /// Direct cast: an Item that is set but is not a T throws InvalidCastException.
        /// </summary>
        public T ItemT => (T)Item;
    }
}
