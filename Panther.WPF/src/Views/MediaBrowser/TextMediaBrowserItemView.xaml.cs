namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for TextMediaBrowserItemView.xaml
    /// </summary>
    public partial class TextMediaBrowserItemView : BaseView
    {
        public TextMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
