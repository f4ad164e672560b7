namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for PlaylistsMediaProviderView.xaml
    /// </summary>
    public partial class PlaylistsMediaProviderView : BaseView
    {
        public PlaylistsMediaProviderView()
        {
            InitializeComponent();
        }
    }
}
