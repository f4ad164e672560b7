namespace Panther.Core.ViewModels
{
    /// <summary>
    /// The dashboard page of the current product; each product variant registers its own class for it.
    /// </summary>
    public interface IDashboardPageViewModel : IMvxPageViewModel
    {
    }
}
