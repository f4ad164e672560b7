/*
 * Message that pairs a WallKeyHandler value with an untyped payload object.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class WallKeyboardHandlerMessage : MvxMessage
    {
        public WallKeyboardHandlerMessage(object sender, WallKeyHandler wallKeyHandler, object value) : base(sender)
        {
            Value = value;
            WallKeyHandler = wallKeyHandler;
        }
        /// <summary>
        /// Typed as object, so subscribers must cast it to whatever type they expect.
        /// </summary>
        public object Value { get; set; }
        public WallKeyHandler WallKeyHandler { get; set; }
    }
}
