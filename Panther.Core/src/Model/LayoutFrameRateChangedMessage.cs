/*
 * Messenger message published when Layout.FrameRateObject is set. It carries that layout and the
 * newly chosen frame rate.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Model;
using System.Dynamic;

namespace Panther.Core.Model
{
    public class LayoutFrameRateChangedMessage : MvxMessage
    {
        public LayoutFrameRateChangedMessage(object sender, Layout layout, FrameRate frameRate) : base(sender)
        {
            Layout = layout;
            FrameRate = frameRate;
        }

        public Layout Layout { get; }
        public FrameRate FrameRate { get; }
    }
}
