/*
 * A non-page view whose content and bindings all come from its XAML, loaded by the constructor.
 */
namespace Panther.WPF.Views.MediaBrowser
{
    /// <summary>
    /// Interaction logic for InternalStorageMediaProviderView.xaml
    /// </summary>
    public partial class InternalStorageMediaProviderView : BaseView
    {
        public InternalStorageMediaProviderView()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }
    }
}
