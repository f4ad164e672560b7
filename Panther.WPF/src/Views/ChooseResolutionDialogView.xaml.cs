namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ChooseResolutionDialogView.xaml
    /// </summary>
    public partial class ChooseResolutionDialogView : BasePageView
    {
        public ChooseResolutionDialogView()
        {
            InitializeComponent();
        }
    }
}
