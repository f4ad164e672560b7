/*
 * Label editor item subclasses that differ in where the text comes from, how editing is applied
 * and what happens to the shared label on delete. A source-text label shows the alias of its
 * parent window's input, not its own text. Both the source-text and timecode items remove the
 * label through the label manager before the window is deleted. A timecode item does this only
 * when no other window uses the label. Live-source labels also copy the label's crop onto the
 * window after an edit.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels
{
    public class TextLabelEditorItemViewModel : LabelEditorItemViewModel
    {
        public virtual string LabelText => (ItemT.Input as Label)?.Text ?? string.Empty;

    }

    public class SourceTextLabelEditorItemViewModel : TextLabelEditorItemViewModel
    {
        /// <summary>
        /// Empty when the window has no parent Window, for example after its parent was removed.
        /// </summary>
        public override string LabelText => (ItemT.Parent as Window)?.Input.ActualAlias ?? string.Empty;

        /// <summary>
        /// Runs only when the window is a label whose parent is a Window, so the dialog can be
        /// prefilled with the parent input's alias instead of the label's stored text.
        /// </summary>
        protected override async Task OnEditLabel()
        {
            if (ItemT.Input is Label label)
            {
                if (ItemT.Parent is Window window)
                {
                    var aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(label, true, false);
                    aeltdvm.LabelText = window.Input.ActualAlias;
                    if (await InteractionService.ShowContentDialogAsync(aeltdvm) == MessageDialogButtons.Affirmative && !aeltdvm.HasApplyErrors)
                    {
                        OnAffirmativeEditLabel(aeltdvm.LabelViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the label from the label manager before the window item is deleted.
        /// </summary>
        protected override async Task OnBeforeDeleteItem()
        {
            if (ItemT.Input is Label label)
            {
                await LabelManagerProvider.DeleteLabel(label);
            }
        }

        protected override async Task OnDeleteLabel()
        {
            if (ItemT.Input is Label label)
            {
                await LabelManagerProvider.DeleteLabel(label);
                Messenger?.Publish(new EditorItemDeletedMessage(this, Item));
            }
        }
    }

    public class ImageLabelEditorItemViewModel : LabelEditorItemViewModel
    {

    }

    public class LiveSourceLabelEditorItemViewModel : LabelEditorItemViewModel
    {
        protected override async Task OnAffirmativeEditLabel(LabelViewModel labelVM)
        {
            // The base call runs first so the border is applied, and then the crop.
            await base.OnAffirmativeEditLabel(labelVM);
            labelVM.ApplyCrop(ItemT);
        }
    }
    public class TimeCodeLabelEditorItemViewModel : TextLabelEditorItemViewModel
    {
        protected override async Task OnBeforeDeleteItem()
        {
            // delete the label if it isnt used by any other components
            if (ItemT.Input is Label label)
            {
                // A count of 1 means only this window refers to the label, so deleting it leaves
                // no other window without its label.
                if ((LabelManagerProvider.LabelUsedByWindowsCount(label) == 1))
                {
                    await LabelManagerProvider.DeleteLabel(label);
                }
            }
        }

        public override PortableSize ActualSize
        {
            get
            {
                // The size is taken from the label's aspect ratio, not from the window's
                // resolution. For example, a 1920×1080 label gives 1080/1920 = 0.5625, and the
                // provider turns that into the window size. Labels of any other type use the base
                // size.
                if (ItemT.Input is Label w && w.LabelType == LabelType.TimeCode)
                {
                    var aspect = (double)w.Height / w.Width;
                    var (width, height) = LabelManagerProvider.GetTimeCodeLabelWindowSize(aspect);
                    return new PortableSize(width, height);
                }
                return base.ActualSize;
            }
        }
    }
    public class NotSetLabelEditorItemViewModel : LabelEditorItemViewModel
    {
    }
}
