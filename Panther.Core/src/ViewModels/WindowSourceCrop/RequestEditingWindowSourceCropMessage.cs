/*
 * Defines the messenger payloads for window source-crop editing. The request messages ask the crop
 * editor to start or finish editing, to copy a window, or to fit a window to its crop.
 * EditingWindowSourceCropMessage and FinishEditingWindowSourceCropMessage announce that editing
 * has started or ended. Each message carries its sender plus the editor item or window it
 * concerns.
 */
using MvvmCross.Plugin.Messenger;
using System.Runtime.ExceptionServices;

namespace Panther.Core.ViewModels.WindowSourceCrop
{
    public class RequestEditingWindowSourceCropMessage : MvxMessage
    {
        public RequestEditingWindowSourceCropMessage(object sender, WindowEditorItemViewModel svm) : base(sender)
        {
            WindowEditorItemViewModel = svm;
        }

        public WindowEditorItemViewModel WindowEditorItemViewModel { get; }
    }

    public class RequestFinishEditingWindowSourceCropMessage : MvxMessage
    {
        public RequestFinishEditingWindowSourceCropMessage(object sender, WindowEditorItemViewModel svm, bool skipChangesCheck = false) : base(sender)
        {
            WindowEditorItemViewModel = svm;
            // Defaults to false. The crop editor passes true when it publishes this message for
            // itself on navigating away.
            SkipChangesCheck = skipChangesCheck;
        }

        public WindowEditorItemViewModel WindowEditorItemViewModel { get; }

        public bool SkipChangesCheck { get; private set; }
    }

    public class EditingWindowSourceCropMessage : MvxMessage
    {
        public EditingWindowSourceCropMessage(object sender, WindowEditorItemViewModel svm) : base(sender)
        {
            WindowEditorItemViewModel = svm;
        }

        public WindowEditorItemViewModel WindowEditorItemViewModel { get; }
    }

    public class FinishEditingWindowSourceCropMessage : MvxMessage
    {
        public FinishEditingWindowSourceCropMessage(object sender, WindowEditorItemViewModel svm, bool isNavigatingFrom = false) : base(sender)
        {
            WindowEditorItemViewModel = svm;
            IsNavigatingFrom = isNavigatingFrom;
        }

        public WindowEditorItemViewModel WindowEditorItemViewModel { get; }

        public bool IsNavigatingFrom { get; private set; }
    }

    public class RequestCopyToNewWindowMessage : MvxMessage
    {
        public RequestCopyToNewWindowMessage(object sender, Model.Window item, bool asInputMap) : base(sender)
        {
            Item = item;
            // When true, the copy uses a free input map of the source connector instead of the
            // connector itself.
            AsInputMap = asInputMap;
        }

        public Model.Window Item { get; private set; }
        public bool AsInputMap { get; private set; }
    }

    /// <summary>
    /// The primary constructor passes the sender to the base message and sets Item.
    /// </summary>
    public class RequestMatchWindowToCropSizeMessage(object sender, Model.Window item) : MvxMessage(sender)
    {
        public Model.Window Item { get; private set; } = item;
    }
}
