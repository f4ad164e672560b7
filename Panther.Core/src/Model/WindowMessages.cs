/*
 * Defines MvvmCross messenger messages that carry the sender, canvas and window involved.
 * CanvasWindowCollection publishes the adding message when a window is inserted and the removed
 * message when one is taken out.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Model
{
    public class WindowAddingMessage : MvxMessage
    {
        public WindowAddingMessage(object sender, Canvas canvas, Window window) : base(sender)
        {
            Canvas = canvas;
            Window = window;
        }

        public Canvas Canvas { get; }

        public Window Window { get; }
    }

    public class WindowRemovedMessage : MvxMessage
    {
        public WindowRemovedMessage(object sender, Canvas canvas, Window window) : base(sender)
        {
            Canvas = canvas;
            Window = window;
        }

        public Canvas Canvas { get; }

        public Window Window { get; }
    }
}
