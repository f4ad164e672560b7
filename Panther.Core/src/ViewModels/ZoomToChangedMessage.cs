/*
 * Message that carries a zoom value and a center point, all three as publicly settable doubles.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class ZoomToChangedMessage : MvxMessage
    {
        /// <summary>
        /// The arguments are stored as given with no range check, so zero or negative values pass
        /// through unchanged.
        /// </summary>
        public ZoomToChangedMessage(object sender, double zoom, double centerX, double centerY) : base(sender)
        {
            Zoom = zoom;
            CenterX = centerX;
            CenterY = centerY;
        }
        public double Zoom { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }
}
