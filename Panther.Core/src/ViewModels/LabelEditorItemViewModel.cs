/*
 * Base for editor items whose window shows a label. The Edit and Delete commands route through
 * overridable hooks, so subclasses can change how a label is edited, applied or removed.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels
{
    public abstract class LabelEditorItemViewModel : WindowEditorItemViewModel
    {
        protected LabelEditorItemViewModel() : base()
        {
           // Starts disabled, so the item is enabled only while the labels editor is editing or
           // after something sets the flag.
           IsEnabled = false;
        }

        public override bool IsEnabled
        {
            // Editing mode in the labels editor overrides a stored false value.
            get => AssignedVideoWallViewModel.LabelsEditorViewModel.IsEditing || base.IsEnabled;
            set => base.IsEnabled = value;
        }

        [WCCommand("EditLabel")]
#pragma warning disable WC 
        public async void EditLabel()
        {
            await OnEditLabel();
        }
        /// <summary>
        /// Opens the label template dialog for the window's label and applies the result only on an
        /// affirmative close with no apply errors. Nothing happens if the input is not a Label.
        /// </summary>
        protected virtual async Task OnEditLabel()
        {
            if (ItemT.Input is Label label)
            {
                var aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(label, true, false);
                if (await InteractionService.ShowContentDialogAsync(aeltdvm) == MessageDialogButtons.Affirmative && !aeltdvm.HasApplyErrors)
                {
                    OnAffirmativeEditLabel(aeltdvm.LabelViewModel);
                }
            }
        }

        [WCCommand("DeleteLabel")]
        public async void DeleteLabel()
#pragma warning restore WC
        {
            // Only announces the deletion, so the item is removed by whichever part of the program
            // handles EditorItemDeletedMessage.
            Messenger?.Publish(new EditorItemDeletedMessage(this, Item));
        }
        protected virtual async Task OnDeleteLabel()
        {
            DeleteItem();
        }

        /// <summary>
        /// Copies the edited label's border colour and thickness onto the window, so the window
        /// border matches the label.
        /// </summary>
        protected virtual async Task OnAffirmativeEditLabel(LabelViewModel labelVM)
        {
            var label = labelVM.Label;
            ItemT.BdrRGB = label.BorderColor;
            ItemT.BdrPixWidth = label.BorderThickness;
        }

        [WCCommand("MatchLabelSize")]
        public void MatchLabelSize()
        {
            AssignedVideoWallViewModel.MatchResolutionSize();
        }

        [WCCommand("RemoveLabelParent")]
        public void RemoveLabelParent()
        {
            // Detaches the window by setting the parent to the NoParent sentinel.
            ItemT.Parent = DeviceModel.NoParent;
        }
    }
}
