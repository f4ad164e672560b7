/*
 * Code-behind for the factory reset dialog page; its constructor only loads the XAML-defined
 * content and adds no further behavior.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for FactoryResetDialogView.xaml
    /// </summary>
    public partial class FactoryResetDialogView : BasePageView
    {
        public FactoryResetDialogView()
        {
            InitializeComponent();
        }
    }
}
