/*
 * Wraps one Storyboard model as a list entry, adding UI flags for editing, the expanded menu and
 * the save prompt, plus the save options that the prompt offers. Create must run before
 * ShowConfirmSave is set to true, because that setter reads Storyboard.IsLayoutOnly. CurrentState
 * is set from outside to mark whether this entry is the loaded one.
 */
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.ViewModels
{
    public class VWPStoryboardViewModel : BaseViewModel
    {
        private bool _isEditing;
        private bool _showMore;
        private bool _showConfirmSave;
        private bool _isLayoutOnly;
        private bool _isSelectedWindowsOnly;

        [MvvmCross.IoC.MvxInject]
        public IPresetManagerProvider PresetManagerService { get; set; }

        public Model.Storyboard Storyboard { get; set; }

        /// <summary>
        /// Stores the model and copies its layout-only flag into the editable option, so the option
        /// starts at the saved value.
        /// </summary>
        public void Create(Model.Storyboard storyboard)
        {
            Storyboard = storyboard;
            IsLayoutOnly = Storyboard.IsLayoutOnly;
        }

        public bool IsEditing
        {
            get => _isEditing;
            set
            {
                _isEditing = value;
                // Raises change for every property, not just IsEditing, so bindings re-read all of
                // this entry's values when editing starts or stops.
                RaiseAllPropertiesChanged();
            }
        }

        public bool ShowMore
        {
            get => _showMore;
            set
            {
                _showMore = value;
                RaisePropertyChanged(() => ShowMore);
            }
        }

        public bool ShowConfirmSave
        {
            get => _showConfirmSave;
            set
            {
                // Opening the prompt resets the options to the storyboard's stored layout-only
                // value and clears selected-windows-only, so choices from an earlier prompt do not
                // carry over; closing it leaves them as they are.
                if (value)
                {
                    IsLayoutOnly = Storyboard.IsLayoutOnly;
                    IsSelectedWindowsOnly = false;
                }
                _showConfirmSave = value;
                RaisePropertyChanged(() => ShowConfirmSave);
            }
        }

        public bool IsLayoutOnly
        {
            get => _isLayoutOnly;
            set
            {
                _isLayoutOnly = value;
                RaisePropertyChanged(() => IsLayoutOnly);
            }
        }

        public bool IsSelectedWindowsOnly
        {
            get => _isSelectedWindowsOnly;
            set
            {
                _isSelectedWindowsOnly = value;
                RaisePropertyChanged(() => IsSelectedWindowsOnly);
            }
        }

        /// <summary>
        /// Starts at -1, the value UpdateStoryboardSelection gives every entry that is not the
        /// loaded one.
        /// </summary>
        private int _currentState = -1;
        public int CurrentState
        {
            get => _currentState;
            set
            {
                _currentState = value;
                RaisePropertyChanged(() => CurrentState);
            }
        }

        public override string ToString()
        {
            // Null-conditional reads let this run before Create has set Storyboard.
            return $"{Storyboard?.Number} {Storyboard?.Name} {CurrentState} {Storyboard?.Canvas}";
        }
    }
}
