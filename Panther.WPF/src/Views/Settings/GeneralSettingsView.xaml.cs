namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for GeneralSettingsView.xaml
    /// </summary>
    public partial class GeneralSettingsView : BaseView
    {
        public GeneralSettingsView()
        {
            InitializeComponent();
        }
    }
}
