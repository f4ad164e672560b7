/*
 * Messenger message that carries the edited label model along with its sender.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class LabelEditedMessage : MvxMessage
    {
        public Label Label { get; set; }
        public LabelEditedMessage(object sender, Label label) : base(sender)
        {
            Label = label;
        }
    }
}
