namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for Encoder100MediaBrowserItemView.xaml
    /// </summary>
    public partial class Encoder100MediaBrowserItemView : BaseView
    {
        public Encoder100MediaBrowserItemView()
        {
            InitializeComponent();
        }
    }
}
