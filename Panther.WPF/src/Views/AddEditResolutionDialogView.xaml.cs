namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddEditResolutionDialogView.xaml
    /// </summary>
    public partial class AddEditResolutionDialogView : BasePageView
    {
        public AddEditResolutionDialogView()
        {
            InitializeComponent();
        }
    }
}
