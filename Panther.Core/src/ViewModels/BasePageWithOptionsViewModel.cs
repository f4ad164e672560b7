using MvvmCross.ViewModels;

namespace Panther.Core.ViewModels;

/// <summary>
/// Base page view model that requires parameterless constructor, with settable parameters via Prepare
/// </summary>
public abstract class BasePageWithOptionsViewModel<TParameter> : BasePageViewModel, IMvxViewModel<TParameter> where TParameter : class
{
    /// <summary>
    /// Receives the options after parameterless construction and before the page is shown.
    /// </summary>
    public abstract void Prepare(TParameter parameter);
}
