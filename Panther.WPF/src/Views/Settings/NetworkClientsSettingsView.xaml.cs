namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for NetworkClientsSettingsView.xaml
    /// </summary>
    public partial class NetworkClientsSettingsView : BaseView
    {
        public NetworkClientsSettingsView()
        {
            InitializeComponent();
        }
    }
}
