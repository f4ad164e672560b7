/*
 * Module boot failure choices: reboot module, restart device, or dismiss.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ModuleBootFailedDialogButtons
    {
        RebootModule,
        RestartDevice,
        Dismiss
    }
}
