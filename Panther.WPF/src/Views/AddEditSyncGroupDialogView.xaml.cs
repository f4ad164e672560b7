namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddEditSyncGroupDialogView.xaml
    /// </summary>
    public partial class AddEditSyncGroupDialogView : BasePageView
    {
        public AddEditSyncGroupDialogView()
        {
            InitializeComponent();
        }
    }
}
