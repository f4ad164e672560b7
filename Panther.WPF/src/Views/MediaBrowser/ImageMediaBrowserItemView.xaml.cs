namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for ImageMediaBrowserItemView.xaml
    /// </summary>
    public partial class ImageMediaBrowserItemView : BaseView
    {
        public ImageMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
