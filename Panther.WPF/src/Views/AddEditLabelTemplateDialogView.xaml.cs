namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddEditLabelTemplateDialogView.xaml
    /// </summary>
    public partial class AddEditLabelTemplateDialogView : BasePageView
    {
        public AddEditLabelTemplateDialogView()
        {
            InitializeComponent();
        }
    }
}
