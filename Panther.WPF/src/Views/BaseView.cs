using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Base of the views that are not pages: the shell (MainView) and the parts shown inside a page, such as the
    /// configuration editor's product and slot views. Its DataContext is its view model.
    /// </summary>
    public class BaseView : MvxWpfView
    {
    }
}
