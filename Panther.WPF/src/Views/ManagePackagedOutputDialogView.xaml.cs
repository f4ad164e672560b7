namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ManagePackagedOutputDialogView.xaml
    /// </summary>
    public partial class ManagePackagedOutputDialogView : BasePageView
    {
        public ManagePackagedOutputDialogView()
        {
            InitializeComponent();
        }
    }
}
