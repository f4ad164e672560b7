/*
 * Code-behind for the low desktop resolution dialog page; its constructor only loads the
 * XAML-defined content.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for LowDesktopResoluionDialogView.xaml
    /// </summary>
    public partial class LowDesktopResoluionDialogView : BasePageView
    {
        public LowDesktopResoluionDialogView()
        {
            InitializeComponent();
        }
    }
}
