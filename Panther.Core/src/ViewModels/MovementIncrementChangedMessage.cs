/*
 * Message that carries one double value together with its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class MovementIncrementChangedMessage : MvxMessage
    {
        public MovementIncrementChangedMessage(object sender, double newValue) : base(sender)
        {
            NewValue = newValue;
        }

        /// <summary>
        /// Fixed at construction, so code outside the class can read it but not set it.
        /// </summary>
        public double NewValue { get; private set; }
    }
}
