/*
 * Module card failure choices: reboot module, restart device, or dismiss.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ModuleCardFailedDialogButtons
    {
        RebootModule,
        RestartDevice,
        Dismiss
    }
}
