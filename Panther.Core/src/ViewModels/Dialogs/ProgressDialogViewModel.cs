/*
 * Dialog with no buttons that shows bindable Message and Status text while work runs. Disposing it
 * calls NegativeAsync, so the dialog ends through its negative path.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public class ProgressDialogViewModel : MessageDialogViewModel
    {
        private string _message;
        private string _status;

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public ProgressDialogViewModel()
        {
            ShowButtons = false;
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
            // Runs after base disposal; the returned task is not awaited.
            NegativeAsync();
        }
    }
}
