namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for VideoMediaBrowserItemView.xaml
    /// </summary>
    public partial class VideoMediaBrowserItemView : BaseView
    {
        public VideoMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
