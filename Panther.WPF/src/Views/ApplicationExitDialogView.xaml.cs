namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ApplicationExitDialogView.xaml
    /// </summary>
    public partial class ApplicationExitDialogView : BasePageView
    {
        public ApplicationExitDialogView()
        {
            InitializeComponent();
        }
    }
}
