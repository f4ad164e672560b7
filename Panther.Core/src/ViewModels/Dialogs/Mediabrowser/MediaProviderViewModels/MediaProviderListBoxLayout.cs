/*
 * Two ways to lay out the media provider list: grid or list.
 */
namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public enum MediaProviderListBoxLayout
    {
        Grid,
        List
    }
}
