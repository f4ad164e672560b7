namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for SystemServicesSettingsView.xaml
    /// </summary>
    public partial class SystemServicesSettingsView : BaseView
    {
        public SystemServicesSettingsView()
        {
            InitializeComponent();
        }
    }
}
