namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ResolutionEditorDialogView.xaml
    /// </summary>
    public partial class ResolutionEditorDialogView : BasePageView
    {
        public ResolutionEditorDialogView()
        {
            InitializeComponent();
        }
    }
}
