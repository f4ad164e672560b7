/*
 * Code-behind for a dialog page whose constructor only loads the controls declared in its XAML.
 */
namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for SelectResolutionToReplaceDialogView.xaml
    /// </summary>
    public partial class SelectResolutionToReplaceDialogView : BasePageView
    {
        public SelectResolutionToReplaceDialogView()
        {
            // The declared controls exist only after this call.
            InitializeComponent();
        }
    }
}
