/*
 * Page view model with no members beyond its base page.
 */
namespace Panther.Core.ViewModels
{
    public class HelpPageViewModel : BasePageViewModel
    {
    }
}
