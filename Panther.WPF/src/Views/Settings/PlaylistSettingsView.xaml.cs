namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for PlaylistSettingsView.xaml
    /// </summary>
    public partial class PlaylistSettingsView : BaseView
    {
        public PlaylistSettingsView()
        {
            InitializeComponent();
        }
    }
}
