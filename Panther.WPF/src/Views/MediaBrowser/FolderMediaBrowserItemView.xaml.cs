namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for FolderMediaBrowserItemView.xaml
    /// </summary>
    public partial class FolderMediaBrowserItemView : BaseView
    {
        public FolderMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
