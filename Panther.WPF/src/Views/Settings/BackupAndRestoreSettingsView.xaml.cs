namespace Panther.WPF.Views.Settings
{
    /// <summary>
    /// Interaction logic for BackupAndRestoreSettingsView.xaml
    /// </summary>
    public partial class BackupAndRestoreSettingsView : BaseView
    {
        public BackupAndRestoreSettingsView()
        {
            InitializeComponent();
        }
    }
}
