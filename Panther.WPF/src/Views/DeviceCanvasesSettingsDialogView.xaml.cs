namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for DeviceCanvasesSettingsDialogView.xaml
    /// </summary>
    public partial class DeviceCanvasesSettingsDialogView : BasePageView
    {
        public DeviceCanvasesSettingsDialogView()
        {
            InitializeComponent();
        }
    }
}
