/*
 * Holds the viewport and layout an asset view model works on: Create sets both, and the generic
 * subclass reads Item back as T.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels;

public abstract class AssetViewportViewModel : BaseViewModel
{
    protected AssetViewportViewModel() { }

    public Layout Layout { get; set; }

    [WCCommand("AddViewportToCanvas", null)]
    public abstract void AddViewportToCanvas(object location);

    public virtual IViewport Item { get; private set; }

    public void Create(IViewport item, Layout layout)
    {
        Item = item;
        Layout = layout;
    }
}

public abstract class AssetViewportViewModel<T> : AssetViewportViewModel where T : IViewport
{
    protected AssetViewportViewModel() { }

    /// <summary>
    /// The cast runs on every read, so a viewport of another type given to Create fails here rather
    /// than in Create.
    /// </summary>
    public T ItemT => (T)Item;
}
