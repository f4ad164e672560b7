namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for SyncGroupMediaBrowserItemView.xaml
    /// </summary>
    public partial class SyncGroupMediaBrowserItemView : BaseView
    {
        public SyncGroupMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
