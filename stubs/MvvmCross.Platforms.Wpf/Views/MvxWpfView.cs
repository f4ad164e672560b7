// Stand-in for MvvmCross (not served by the package registry here): a WPF view bound to its view model.
using System.Windows;
using System.Windows.Controls;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Wpf.Views
{
    /// <summary>
    /// The view model is the DataContext; it hears ViewAppeared each time the view is loaded.
    /// </summary>
    public class MvxWpfView : UserControl, IMvxView
    {
        public MvxWpfView()
        {
            Loaded += (sender, e) => ViewModel?.ViewAppeared();
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }
    }
}
