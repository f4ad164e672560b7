/*
 * Messenger message carrying the label view model to place on the canvas and the target point. It
 * also carries a flag, false by default, that tells receivers how to treat that point.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class LabelAddToCanvasMessage : MvxMessage
    {
        public LabelAddToCanvasMessage(object sender, LabelViewModel labelVM, PortablePoint location, bool isLocationOffset = false) : base(sender)
        {
            LabelTemplateVM = labelVM;
            Location = location;
            IsLocationOffset = isLocationOffset;
        }
        public LabelViewModel LabelTemplateVM { get; set; }
        public PortablePoint Location { get; set; }
        public bool IsLocationOffset { get; private set; }
    }
}
