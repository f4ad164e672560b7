namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for UserSettingsView.xaml
    /// </summary>
    public partial class UserSettingsView : BaseView
    {
        public UserSettingsView()
        {
            InitializeComponent();
        }
    }
}
