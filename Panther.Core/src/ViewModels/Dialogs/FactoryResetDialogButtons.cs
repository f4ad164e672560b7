/*
 * Factory reset dialog results: reset the device or cancel instead.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum FactoryResetDialogButtons
    {
        Reset,
        Cancel,
    }
}
