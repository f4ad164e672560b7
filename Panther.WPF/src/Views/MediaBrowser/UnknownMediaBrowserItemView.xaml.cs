namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for UnknownMediaBrowserItemView.xaml
    /// </summary>
    public partial class UnknownMediaBrowserItemView : BaseView
    {
        public UnknownMediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
