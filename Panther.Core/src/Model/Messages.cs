/*
 * Message types sent over the MvvmCross messenger to report changes to video output resolution,
 * clone output and maps. Each message carries its sender, and most also carry the old and new
 * values. The resolution request also carries an async callback. Receivers read these values; the
 * classes themselves hold no logic beyond simple lookups.
 */
#nullable enable

using MvvmCross.Plugin.Messenger;
using Panther.Core.Helpers;
using Panther.Core.MVVM;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.Model
{
    //Using a trigger off a gizmo parameter would be another nicer way of doing this
    //Here we store the the connector being changed along with the callback after the changes have been completed
    public class OutputResolutionChangeCompletedMessage(object sender) : MvxMessage(sender)
    {
        /// <summary>
        /// Uses an `as` cast, so this is null when the sender is not a VideoOutputConnector.
        /// </summary>
        public VideoOutputConnector? Output => base.Sender as VideoOutputConnector;
    }

    public class OutputCloneOutputChangedMessage(object sender, CloneOutput newValue, CloneOutput oldValue) : MvxMessage(sender)
    {
        public VideoOutputConnector? Output => base.Sender as VideoOutputConnector;

        /// <summary>
        /// Looks up the connector numbered 2 on the sending output's card. Null if the sender is
        /// not an output, the card has no connector 2, or that connector is not a
        /// VideoOutputConnector.
        /// </summary>
        public VideoOutputConnector? ClonedOutput => Output?.Card.GetConnectors().FirstOrDefault(c => c.Number == 2) as VideoOutputConnector;

        public CloneOutput NewValue { get; set; } = newValue;

        public CloneOutput OldValue { get; set; } = oldValue;
    }

    /// <summary>
    /// Unlike the "changed" message, this one takes the output as an explicit argument instead of
    /// deriving it from the sender.
    /// </summary>
    public class OutputCloneOutputChangingMessage(object sender, VideoOutputConnector output, CloneOutput newValue, CloneOutput oldValue) : MvxMessage(sender)
    {
        public VideoOutputConnector Output { get; set; } = output;

        public CloneOutput NewValue { get; set; } = newValue;

        public CloneOutput OldValue { get; set; } = oldValue;
    }

    /// <summary>
    /// Derives from AsyncMessage rather than MvxMessage, and adds a callback next to the old and
    /// new resolutions.
    /// </summary>
    public class RequestOutputResolutionChangeAsyncMessage(object
        sender, VideoOutputConnector output, Resolution newValue, Resolution oldValue, Func<Task> action) : AsyncMessage(sender)
    {
        public VideoOutputConnector Output { get; } = output;

        public Resolution NewValue { get; } = newValue;

        public Resolution OldValue { get; } = oldValue;

        /// <summary>
        /// Callback supplied by the publisher; this class only stores it and never invokes it.
        /// </summary>
        public Func<Task> ActionAsync { get; } = action;
    }


    public class OutputMapsChangedMessage(object sender, VideoOutputConnector output, UseMaps newValue, UseMaps oldValue) : MvxMessage(sender)
    {
        public VideoOutputConnector Output { get; set; } = output;

        public UseMaps NewValue { get; set; } = newValue;

        public UseMaps OldValue { get; set; } = oldValue;
    }
}
