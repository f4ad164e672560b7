namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for EditQueueItemDialogView.xaml
    /// </summary>
    public partial class EditQueueItemDialogView : BasePageView
    {
        public EditQueueItemDialogView()
        {
            InitializeComponent();
        }
    }
}
