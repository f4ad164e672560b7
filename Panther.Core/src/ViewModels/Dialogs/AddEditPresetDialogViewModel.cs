/*
 * Add/edit form for a preset with a name, number and duration, plus a choice between all windows
 * or only the selected canvas windows. Create sets the mode, seeds an empty name (which starts
 * with an error) and shows the "Choose windows" auxiliary button only when adding. The accept and
 * auxiliary buttons share one rule, no validation errors, and the Name setter raises changes for
 * both. Every button logs a usage event with mode, name and duration before the base handler runs.
 */
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Dialogs
{
    public class AddEditPresetDialogViewModel : MessageDialogViewModel
    {
        #region public member variables

        private string _name = string.Empty;

        #endregion public member variables

        public bool Editing { get; private set; }

        public void Create(bool editing)
        {
            Editing = editing;
            Title = editing ? "Edit preset" : "Add new preset";
            Name = "";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegativeAndSingleAuxiliary;
            ShowFirstAuxiliary = !editing;
        }

        #region Layout Only or Selected Windows Only

        /// <summary>
        /// When adding with IsSelectedWindowsOnly true, this reads "Add with selected windows";
        /// otherwise it reads "Add with all windows". Editing always reads "Update".
        /// </summary>
        public string AcceptString
        {
            get
            {
                return Editing
                    ? "Update"
                    : "Add with " + (IsSelectedWindowsOnly ? "selected" : "all") + " windows";
            }
        }

        /// <summary>
        /// The word is pluralised by count: 1 gives "1 window selected", while 0 and 2 give "0
        /// windows selected" and "2 windows selected".
        /// </summary>
        public string SelectedWindowsString => $"{NumberOfCanvasSelectedWindows} window{(NumberOfCanvasSelectedWindows != 1 ? "s" : "")} selected";

        #endregion

        #region properties

        private int _number;
        public int Number
        {
            get => _number;
            set
            {
                _number = value;
                RaisePropertyChanged(nameof(Number));
            }
        }

        /// <summary>
        /// True for any non-null array, including an empty one.
        /// </summary>
        public bool ShowAvailableStorybordNumbers => AvailableStorybordNumbers != null;

        int[] _availableStorybordNumbers;

        public int[] AvailableStorybordNumbers
        {
            get => _availableStorybordNumbers;
            set
            {
                _availableStorybordNumbers = value;
                RaisePropertyChanged(nameof(AvailableStorybordNumbers));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;

                // The length check here counts UTF-16 characters against Storyboard.MaxNameLength,
                // unlike the byte-based limits in the other add/edit dialogs.
                if (string.IsNullOrEmpty(_name) || string.IsNullOrWhiteSpace(_name))
                {
                    AddError(LocalStrings.Preset_Error_CantBeEmpty, nameof(Name));
                }
                else if (_name.Length > Storyboard.MaxNameLength)
                {
                    AddError(LocalStrings.Preset_Error_ExceedsMaxLength, nameof(Name));
                }
                else
                {
                    RemoveError(nameof(Name));
                }

                RaisePropertyChanged(nameof(Name));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
                RaisePropertyChanged(nameof(CanExecuteFirstAuxiliary));
            }
        }

        private double _duration;
        public double Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                RaisePropertyChanged(nameof(Duration));
            }
        }

        /// <summary>
        /// A fixed upper bound exposed for binding; the Duration setter itself does not clamp to
        /// it.
        /// </summary>
        public double MaxDuration => 60.0d;

        public bool IsLayoutOnly { get; set; }

        private bool _isSelectedWindowsOnly;
        public bool IsSelectedWindowsOnly
        {
            get => _isSelectedWindowsOnly;
            set
            {
                // AffirmativeButtonText is raised because its text, through AcceptString, depends
                // on this flag.
                _isSelectedWindowsOnly = value;
                RaisePropertyChanged(nameof(IsSelectedWindowsOnly));

                RaisePropertyChanged(nameof(CanAddSelectedWindows));
                RaisePropertyChanged(nameof(AffirmativeButtonText));
            }
        }

        /// <summary>
        /// Its setter raises no change notification, so views bound to SelectedWindowsString or
        /// CanAddSelectedWindows see a new count only when those properties are re-read.
        /// </summary>
        public int NumberOfCanvasSelectedWindows { get; set; }
        public bool CanAddSelectedWindows => NumberOfCanvasSelectedWindows > 0;

        private bool CanAccept => !HasErrors;

        #endregion properties

        public override string AffirmativeButtonText => AcceptString;
        public override string FirstAuxiliaryButtonText => "Choose windows";

        public override bool CanExecuteAffirmative => CanAccept;

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("AddEditPresetDialog_Accept", $"{Editing} {Name} {Duration}");
            return base.OnAffirmativeAsync();
        }

        public override bool CanExecuteFirstAuxiliary => CanAccept;
        protected override Task OnFirstAuxiliaryAsync()
        {
            UsageReporting.ReportUsage("AddEditPresetDialog_ChooseWindows", $"{Editing} {Name} {Duration}");
            return base.OnFirstAuxiliaryAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("AddEditPresetDialog_Cancel", $"{Editing} {Name} {Duration}");
            return base.OnNegativeAsync();
        }
    }
}
