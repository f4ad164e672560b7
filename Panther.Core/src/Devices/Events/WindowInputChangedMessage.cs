/*
 * Carries a window and its new input; WindowEvents publishes it after applying a reported Input
 * change, so editors can follow the window.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// A window's input (source) changed.
    /// </summary>
    public class WindowInputChangedMessage : MvxMessage
    {
        public WindowInputChangedMessage(object sender, Window window, IWindowSource input) : base(sender)
        {
            Window = window;
            Input = input;
        }

        public Window Window { get; }

        public IWindowSource Input { get; }
    }
}
