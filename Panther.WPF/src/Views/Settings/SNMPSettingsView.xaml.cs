namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for SNMPSettingsView.xaml
    /// </summary>
    public partial class SNMPSettingsView : BaseView
    {
        public SNMPSettingsView()
        {
            InitializeComponent();
        }
    }
}
