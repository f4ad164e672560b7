namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddNewResolutionDialogView.xaml
    /// </summary>
    public partial class AddNewResolutionDialogView : BasePageView
    {
        public AddNewResolutionDialogView()
        {
            InitializeComponent();
        }
    }
}
