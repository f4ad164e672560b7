/*
 * Code-behind for the Encoder100 management dialog page; the constructor only loads the
 * XAML-defined content.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ManageEncoder100DialogView.xaml
    /// </summary>
    public partial class ManageEncoder100DialogView : BasePageView
    {
        public ManageEncoder100DialogView()
        {
            InitializeComponent();
        }
    }
}
