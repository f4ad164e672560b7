using System.Threading.Tasks;
using MvvmCross.IoC;
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// Adds or edits a label through its label view model; accepting applies the label to the device,
    /// and HasApplyErrors tells the caller when that failed. A preview only shows the label.
    /// </summary>
    public class AddEditLabelTemplateDialogViewModel : MessageDialogViewModel
    {
        [MvxInject]
        public ILabelManagerProvider LabelManagerProvider { get; set; }

        public Label Label { get; private set; }

        public bool IsEdit { get; private set; }

        public bool IsPreview { get; private set; }

        public LabelViewModel LabelViewModel { get; private set; }

        public bool HasApplyErrors { get; private set; }

        public void Create(Label label, bool isEdit, bool isPreview)
        {
            Label = label;
            IsEdit = isEdit;
            IsPreview = isPreview;
            LabelViewModel = LabelManagerProvider.CreateLabelViewModel(label.LabelType, new { label, isEditing = isEdit });
        }

        public override void Start()
        {
            base.Start();

            Title = IsPreview ? "Label preview" : IsEdit ? "Edit label" : "Add label";
            ButtonOptions = IsPreview ? MessageDialogOptions.Affirmative : MessageDialogOptions.AffirmativeAndNegative;

            // A new label takes the name calculated for its type.
            if (!IsEdit && string.IsNullOrEmpty(Name))
            {
                Name = LabelViewModel.CalculatedLabelName;
            }
        }

        public string Name
        {
            get => LabelViewModel.Name;
            set
            {
                LabelViewModel.Name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public string LabelText
        {
            get => LabelViewModel.LabelText;
            set
            {
                LabelViewModel.LabelText = value;
                RaisePropertyChanged(nameof(LabelText));
            }
        }

        public override string AffirmativeButtonText => IsPreview ? "Close" : IsEdit ? "Save label" : "Add label";

        public override string NegativeButtonText => "Cancel";

        public override bool CanExecuteAffirmative => IsPreview || !LabelViewModel.HasErrors;

        protected override async Task OnAffirmativeAsync()
        {
            if (!IsPreview)
            {
                UsageReporting.ReportUsage(IsEdit ? "Labels_EditLabel_Save" : "Labels_AddLabel_Save", Name);
                // An edited label keeps its slot; only a new large label takes a high-resolution one.
                HasApplyErrors = !await LabelManagerProvider.SaveLabelAsync(Label, LabelViewModel.Is4KLabel && !IsEdit, IsEdit);
            }

            await base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(IsEdit ? "Labels_EditLabel_Cancel" : "Labels_AddLabel_Cancel", Name);

            // Edits are dropped, and a new label gives its slot back.
            if (IsEdit)
            {
                Label.RevertToOriginals(true);
            }
            else
            {
                Label.Clear();
            }

            return base.OnNegativeAsync();
        }
    }
}
