/*
 * Messenger message that carries the label model to remove along with its sender.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class LabelRemoveMessage : MvxMessage
    {
        public Label Label { get; set; }
        public LabelRemoveMessage(object sender, Label label) : base(sender)
        {
            Label = label;
        }
    }
}
