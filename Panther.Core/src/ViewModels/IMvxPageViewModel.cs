/*
 * Extends the MvvmCross view model with hooks for navigating to and from a page.
 */
using System.Threading.Tasks;

using MvvmCross.ViewModels;

namespace Panther.Core.ViewModels
{
    public interface IMvxPageViewModel : IMvxViewModel
    {
        Task CanNavigateFromAsync();

        void NavigatingFrom();

        void NavigatingTo();
    }
}
