/*
 * Message that carries one guide line together with its sender.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class GuideLineRemovedMessage : MvxMessage
    {
        public GuideLineRemovedMessage(object sender, GuideLine guideLine) : base(sender)
        {
            GuideLine = guideLine;
        }
        /// <summary>
        /// After construction, only this class or a subclass can reassign it.
        /// </summary>
        public GuideLine GuideLine { get; protected set; }
    }
}
