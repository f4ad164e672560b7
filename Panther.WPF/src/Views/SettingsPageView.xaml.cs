/*
 * Settings page code-behind for the middle region; it only loads its markup.
 */
using Panther.Core.ViewModels;

namespace Panther.WPF.Views
{
    [Region("Middle")]
    public partial class SettingsPageView : BasePageView
    {
        public SettingsPageView()
        {
            InitializeComponent();
        }
    }
}
