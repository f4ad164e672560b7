namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for ApplicationSettingsView.xaml
    /// </summary>
    public partial class ApplicationSettingsView : BaseView
    {
        public ApplicationSettingsView()
        {
            InitializeComponent();
        }
    }
}
