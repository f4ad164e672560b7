/*
 * Confirmation before replacing all items. The affirmative button stays disabled until
 * HasConfirmed is set. Its wording depends on the playing flag passed to Create. Both buttons
 * report usage before the base behaviour runs.
 */
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ReplaceAllItemsDialogViewModel : MessageDialogViewModel
    {
        public string ModuleMessage { get; set; } = "";
        public string ConditionMessage { get; set; } = "";
        public bool IsPlaying { get; private set; }
        public bool _hasConfirmed = false;
        /// <summary>
        /// Also raises CanExecuteAffirmative, so that the bound affirmative button updates as soon
        /// as the user confirms.
        /// </summary>
        public bool HasConfirmed
        {
            get => _hasConfirmed;
            set
            {
                _hasConfirmed = value;
                RaisePropertyChanged(() => HasConfirmed);
                RaisePropertyChanged(() => CanExecuteAffirmative);
            }
        }

        public void Create(bool isPlaying)
        {
            IsPlaying = isPlaying;
            ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
        }

        /// <summary>
        /// For example, Create(true) gives "Stop playback and replace all items", and Create(false)
        /// gives "Replace all items".
        /// </summary>
        public override string AffirmativeButtonText
        {
            get
            {
                if (!IsPlaying)
                {
                    return "Replace all items";
                }

                return "Stop playback and replace all items";
            }
        }

        public override bool CanExecuteAffirmative => HasConfirmed;

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage(
               "DeleteAllItemsDialogViewModel_Accept",
               ""
            );
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(
               "DeleteAllItemsDialogViewModel_Cancel",
               ""
            );
            return base.OnNegativeAsync();
        }
    }
}
