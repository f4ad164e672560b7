namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddEditPlaylistDialogView.xaml
    /// </summary>
    public partial class AddEditPlaylistDialogView : BasePageView
    {
        public AddEditPlaylistDialogView()
        {
            InitializeComponent();
        }
    }
}
