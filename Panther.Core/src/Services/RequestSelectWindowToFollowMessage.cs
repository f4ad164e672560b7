using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Services
{
    /// <summary>
    /// Messenger message bundling a Canvas with a Window; both setters are protected, so values
    /// come from the constructor or a subclass.
    /// </summary>
    public class RequestSelectWindowToFollowMessage : MvxMessage
    {
        public Canvas Canvas { get; protected set; }

        public Window Window { get; protected set; }

        public RequestSelectWindowToFollowMessage(object sender, Canvas canvas, Window window) : base(sender)
        {
            Canvas = canvas;
            Window = window;
        }
    }
}
