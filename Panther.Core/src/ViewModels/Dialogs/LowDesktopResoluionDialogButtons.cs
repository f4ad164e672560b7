/*
 * Low desktop resolution dialog results: yes or no, yes being zero.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public enum LowDesktopResoluionDialogButtons
    {
        Yes,
        No,
    }
}
