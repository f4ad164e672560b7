/*
 * Message that carries a ZoomAction and an optional target zoom value.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class ZoomChangedMessage : MvxMessage
    {
        /// <summary>
        /// zoomToValue defaults to null, so HasValue shows whether a target was supplied.
        /// </summary>
        public ZoomChangedMessage(object sender, ZoomAction action, double? zoomToValue = null) : base(sender)
        {
            ZoomToValue = zoomToValue;
            Action = action;
        }
        public double? ZoomToValue { get; set; }
        public ZoomAction Action { get; set; }
    }
}
