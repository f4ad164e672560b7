/*
 * Published by LabelsEditorViewModel, as sender, whenever IsEditing is set true.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Labels.ViewModels;
public class RequestEditingLabelsMessage : MvxMessage
{
    public RequestEditingLabelsMessage(object sender) : base(sender) { }
}
