using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// A canvas's current storyboard changed; Storyboard is its number, 0 for none.
    /// </summary>
    public class StbdCurrentChangedMessage : MvxMessage
    {
        public StbdCurrentChangedMessage(object sender, Canvas canvas, int storyboard) : base(sender)
        {
            Canvas = canvas;
            Storyboard = storyboard;
        }

        public Canvas Canvas { get; }

        public int Storyboard { get; }
    }
}
