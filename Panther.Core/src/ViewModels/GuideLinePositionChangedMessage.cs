/*
 * Message that carries one guide line, with a ToString that appends that line's own text to the
 * base text.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class GuideLinePositionChangedMessage : MvxMessage
    {
        public GuideLinePositionChangedMessage(object sender, GuideLine guideLine) : base(sender)
        {
            GuideLine = guideLine;
        }

        /// <summary>
        /// The setter is public, so the line can be swapped after publishing. A null line prints as
        /// empty brackets.
        /// </summary>
        public GuideLine GuideLine { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()} GuideLine[{GuideLine}]";
        }
    }
}
