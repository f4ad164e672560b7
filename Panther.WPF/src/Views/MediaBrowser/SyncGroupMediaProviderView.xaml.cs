namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for SyncGroupMediaProviderView.xaml
    /// </summary>
    public partial class SyncGroupMediaProviderView : BaseView
    {
        public SyncGroupMediaProviderView()
        {
            InitializeComponent();
        }
    }
}
