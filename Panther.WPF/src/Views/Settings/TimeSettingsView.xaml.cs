namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for TimeSettingsView.xaml
    /// </summary>
    public partial class TimeSettingsView : BaseView
    {
        public TimeSettingsView()
        {
            InitializeComponent();
        }
    }
}
