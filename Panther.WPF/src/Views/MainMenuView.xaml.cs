/*
 * Code-behind for the main menu page shown in the left region; it only loads its markup.
 */
using Panther.Core.ViewModels;
using Panther.WPF.Controls;
using Panther.WPF.Controls.Toolbars;

namespace Panther.WPF.Views
{
    [Region("Left")]
    public partial class MainMenuView : BasePageView
    {
        public MainMenuView()
        {
            InitializeComponent();
        }
    }
}
