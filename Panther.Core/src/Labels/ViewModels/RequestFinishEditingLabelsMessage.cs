/*
 * Published by LabelsEditorViewModel whenever IsEditing is set false, including when navigating
 * away.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Labels.ViewModels;
public class RequestFinishEditingLabelsMessage : MvxMessage
{
    public RequestFinishEditingLabelsMessage(object sender) : base(sender) { }
}
