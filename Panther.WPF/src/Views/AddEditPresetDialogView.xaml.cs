namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddEditPresetDialogView.xaml
    /// </summary>
    public partial class AddEditPresetDialogView : BasePageView
    {
        public AddEditPresetDialogView()
        {
            InitializeComponent();
        }
    }
}
