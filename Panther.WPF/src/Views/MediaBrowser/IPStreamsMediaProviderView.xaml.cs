namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for IPStreamsMediaProviderView.xaml
    /// </summary>
    public partial class IPStreamsMediaProviderView : BaseView
    {
        public IPStreamsMediaProviderView()
        {
            InitializeComponent();
        }
    }
}
