namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for CertificateSettingsView.xaml
    /// </summary>
    public partial class CertificateSettingsView : BaseView
    {
        public CertificateSettingsView()
        {
            InitializeComponent();
        }
    }
}
