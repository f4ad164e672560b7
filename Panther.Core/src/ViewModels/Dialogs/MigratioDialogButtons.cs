/*
 * Migration dialog results: migrate or cancel, migrate being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum MigratioDialogButtons 
    {
		Migrate,
		Cancel,
    }
}
