namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for USBMediaProviderView.xaml
    /// </summary>
    public partial class USBMediaProviderView : BaseView
    {
        public USBMediaProviderView()
        {
            InitializeComponent();
        }
    }
}
