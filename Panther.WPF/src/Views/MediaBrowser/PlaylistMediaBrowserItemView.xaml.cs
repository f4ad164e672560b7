namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for PlaylistMediaBrowserItemView.xaml
    /// </summary>
    public partial class PlaylistMediaBrowserItemView : BaseView
    {
        public PlaylistMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
