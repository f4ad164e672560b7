namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for FrontPanelSettingsView.xaml
    /// </summary>
    public partial class FrontPanelSettingsView : BaseView
    {
        public FrontPanelSettingsView()
        {
            InitializeComponent();
        }
    }
}
