using System;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Messaging
{
    /// <summary>
    /// Raised when the unit reports critical system alerts; carries the dialog that lists them.
    /// </summary>
    public class DeviceCriticalErrorsException : Exception
    {
        public SystemAlertsDialogViewModel SystemAlertsDialogViewModel { get; private set; }

        public DeviceCriticalErrorsException(string message, SystemAlertsDialogViewModel systemAlertsDialogViewModel) : base(message)
        {
            SystemAlertsDialogViewModel = systemAlertsDialogViewModel;
        }
    }
}
