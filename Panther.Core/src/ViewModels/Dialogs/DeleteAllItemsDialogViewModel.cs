using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// The warning dialog that appears when trying to delete items that are in use or playing.
    /// </summary>
    public class DeleteAllItemsDialogViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Delete confirmation; the destructive button stays disabled until the user ticks the
        /// confirmation.
        /// </summary>
        public bool _hasConfirmed;
        /// <summary>
        /// Indicates when an item in the module is currently playing.
        /// </summary>
        public bool IsPlaying { get; private set; }
        public string ModuleMessage { get; set; } = "";
        public string ConditionMessage { get; set; } = "";
        public bool HasConfirmed
        {
            get => _hasConfirmed;
            set 
            {
                _hasConfirmed = value;
                RaisePropertyChanged(nameof(HasConfirmed));
                // The affirmative button's enabled state depends on this flag, so it must be
                // re-evaluated.
                RaisePropertyChanged(nameof(CanExecuteAffirmative));

            }
        }

        /// <summary>
        /// Creates the dialog window. This functions is comparable to the constructor for the dialog and 
        /// is used at the endpoint to create a dialog.
        /// </summary>
        /// <param name="isPlaying">An indicator if the item is active.</param>
        public void Create(bool isPlaying)
        {
            IsPlaying = isPlaying;
            // Must be called before the dialog shows, since the button text reads IsPlaying.
            ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
        }

        public override string AffirmativeButtonText => IsPlaying ? "Stop playback and delete all items" : "Delete all items";

        private bool CanExecuteAccept => HasConfirmed;
        public override bool CanExecuteAffirmative => CanExecuteAccept;

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.DeleteAllItemsDialogViewModel_Accept, "");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(UsageReportingStrings.DeleteAllItemsDialogViewModel_Cancel, "");
            return base.OnNegativeAsync();
        }

    }
}
