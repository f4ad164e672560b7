using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;

namespace Panther.Core.ViewModels;

/// <summary>
/// Represents a message used to assign viewport to a window's current location, on the canvas,
/// that has a Measurable flag
/// </summary>
public class ViewportAddToCanvasMessage : MvxMessage
{
    #region Constructors
    /// <summary>
    /// Location may be null when the sender had no point to give.
    /// </summary>
    public ViewportAddToCanvasMessage(object sender, IViewport output, PortablePoint location)
        : base(sender)
    {
        Output = output;
        Location = location;
    }
    #endregion

    #region Properties
    public IViewport Output { get; set; }
    public PortablePoint Location { get; set; }
    #endregion
}
