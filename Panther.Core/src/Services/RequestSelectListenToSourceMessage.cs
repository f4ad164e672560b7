using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Services
{
    /// <summary>
    /// Messenger message bundling a Canvas with an InputConnector; both properties have protected
    /// setters, so only the constructor or a subclass can change them.
    /// </summary>
    public class RequestSelectListenToSourceMessage : MvxMessage
    {
        public Canvas Canvas { get; protected set; }

        public InputConnector Channel { get; protected set; }

        public RequestSelectListenToSourceMessage(object sender, Canvas canvas, InputConnector channel) : base(sender)
        {
            Canvas = canvas;
            Channel = channel;
        }
    }
}
