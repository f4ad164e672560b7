namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for IPStreamMediaBrowserItemView.xaml
    /// </summary>
    public partial class IPStreamMediaBrowserItemView : BaseView
    {
        public IPStreamMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
