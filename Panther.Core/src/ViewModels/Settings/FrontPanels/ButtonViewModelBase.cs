/*
 * Base for a view model of one front-panel button. Create must set Button before Number is read,
 * and subclasses implement Save to write their edits back into that button.
 */
using MvvmCross.Commands;

using Panther.Core.Model;
using Panther.Core.Model.FrontPanels;


namespace Panther.Core.ViewModels.Settings.FrontPanels
{
    public abstract class ButtonViewModelBase : BaseViewModel
    {
        public int Number => Button.Number;

        public FrontPanelButton? Button
        {
            get;
            set;
        }

        public virtual void Create(FrontPanelButton button)
        {
            Button = button;
        }

        private bool _hasError;
        public bool HasError
        {
            get => _hasError;
            set
            {
                _hasError = value;
                // Raised on every set, even when the value does not change.
                RaisePropertyChanged(nameof(HasError));
            }
        }

        public abstract void Save();
    }
}
