/*
 * Drives a confirmation dialog that lists the configuration's custom resolutions and lets the user
 * pick one to replace. The affirmative button, styled as destructive, stays disabled until a
 * resolution is selected. Both answers are reported to usage reporting before the base dialog
 * handles them.
 */
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public class SelectResolutionToReplaceDialogViewModel : MessageDialogViewModel
    {
        private Resolution _resolution;

        public DeviceConfiguration Configuration { get; set; }

        public IEnumerable<Resolution> CustomResolutions => Configuration.Resources.Resolutions.Where(r => r.IsCustom);

        public Resolution SelectedResolution
        {
            get => _resolution;
            set
            {
                _resolution = value;
                RaisePropertyChanged(nameof(SelectedResolution));
                // Re-queried so the button becomes enabled as soon as a selection exists.
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            Title = "Replace custom resolution";
            ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegative;
        }

        public override string AffirmativeButtonText => "Replace and assign resolution";

        public override bool CanExecuteAffirmative => SelectedResolution != null;

        protected override Task OnAffirmativeAsync()
        {
            // Reports the Number of the chosen slot.
            UsageReporting.ReportUsage("SelectResolutionToReplaceDialog_Replace", $"{SelectedResolution.Number}");
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("SelectResolutionToReplaceDialog_Cancel", "");
            return base.OnNegativeAsync();
        }
    }
}
