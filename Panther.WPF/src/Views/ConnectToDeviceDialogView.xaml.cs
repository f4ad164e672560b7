namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ConnectToDeviceDialogView.xaml
    /// </summary>
    public partial class ConnectToDeviceDialogView : BasePageView
    {
        public ConnectToDeviceDialogView()
        {
            InitializeComponent();
        }
    }
}
