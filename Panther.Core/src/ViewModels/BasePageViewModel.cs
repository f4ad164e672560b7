using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace Panther.Core.ViewModels;

/// <summary>
/// Base viewmodel for use with Views that are navigated to
/// </summary>
public abstract class BasePageViewModel : BaseViewModel, IMvxPageViewModel
{
    #region Methods

    /// <summary>
    /// Called before this viewmodel is navigated from.
    /// </summary>
    public Task CanNavigateFromAsync()
    {
        // The task's result carries no value; only its completion matters.
        return OnCanNavigateFromAsync();
    }

    /// <summary>
    /// Called before this viewmodel is navigated from.
    /// </summary>
    protected virtual Task OnCanNavigateFromAsync() => Task.FromResult((object)null);

    /// <summary>
    /// Called after this viewmodel is navigated from.
    /// </summary>
    public void NavigatingFrom()
    {
        OnNavigatingFrom();
    }

    /// <summary>
    /// Called after this viewmodel is navigated from.
    /// </summary>
    protected virtual void OnNavigatingFrom() { }

    /// <summary>
    /// Called after this viewmodel is navigated to.
    /// </summary>
    public void NavigatingTo()
    {
        OnNavigatingTo();
    }

    /// <summary>
    /// Called after this viewmodel is navigated to.
    /// </summary>
    protected virtual void OnNavigatingTo() { }

    #endregion 
}
