namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for NetworkSettingsView.xaml
    /// </summary>
    public partial class NetworkSettingsView : BaseView
    {
        public NetworkSettingsView()
        {
            InitializeComponent();
        }
    }
}
