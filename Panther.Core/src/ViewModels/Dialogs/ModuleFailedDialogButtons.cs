/*
 * Module failure choices: go to the module configuration or dismiss.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum ModuleFailedDialogButtons
    {
		GotoModuleConfiguration,		
		Dismiss,
    }
}
