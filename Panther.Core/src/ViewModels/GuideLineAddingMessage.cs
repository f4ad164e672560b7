/*
 * Message that carries a line orientation and an optional X and Y position. ToString appends both
 * positions to the base text.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class GuideLineAddingMessage : MvxMessage
    {
        /// <summary>
        /// Both positions default to 0.0 when omitted, so a zero here can also mean no position was
        /// given.
        /// </summary>
        public GuideLineAddingMessage(object sender, LineOrientation lineOrientation, double currentPosX = 0.0, double currentPosY = 0.0) : base(sender)
        {
            CurrentPosX = currentPosX;
            CurrentPosY = currentPosY;
            LineOrientation = lineOrientation;
        }

        /// <summary>
        /// Only this class or a subclass can set it, while the positions have public setters.
        /// </summary>
        public LineOrientation LineOrientation { get; protected set; }

        public double CurrentPosX { get; set; }
        public double CurrentPosY { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()} CurrentPosX[{CurrentPosX}] CurrentPosY[{CurrentPosY}]";
        }
    }
}
