namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddEditIPStreamDialogView.xaml
    /// </summary>
    public partial class AddEditIPStreamDialogView : BasePageView
    {
        public AddEditIPStreamDialogView()
        {
            InitializeComponent();
        }
    }
}
