/*
 * Code-behind without a region attribute whose constructor only calls InitializeComponent to build
 * its XAML content.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ModuleCardFailedDialogView.xaml
    /// </summary>
    public partial class ModuleCardFailedDialogView : BasePageView
    {
        #region Construction

        public ModuleCardFailedDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
