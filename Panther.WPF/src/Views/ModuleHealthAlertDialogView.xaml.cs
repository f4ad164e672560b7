/*
 * Code-behind without a region attribute whose constructor only builds the view's XAML content via
 * InitializeComponent.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ModuleHealthAlertDialogView.xaml
    /// </summary>
    public partial class ModuleHealthAlertDialogView : BasePageView
    {
        #region Construction

        public ModuleHealthAlertDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
