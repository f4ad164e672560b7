namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ConfigureDeviceDialogView.xaml
    /// </summary>
    public partial class ConfigureDeviceDialogView : BasePageView
    {
        public ConfigureDeviceDialogView()
        {
            InitializeComponent();
        }
    }
}
