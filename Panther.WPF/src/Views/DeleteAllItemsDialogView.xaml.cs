namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for DeleteAllItemsDialogView.xaml
    /// </summary>
    public partial class DeleteAllItemsDialogView : BasePageView
    {
        public DeleteAllItemsDialogView()
        {
            InitializeComponent();
        }
    }
}
