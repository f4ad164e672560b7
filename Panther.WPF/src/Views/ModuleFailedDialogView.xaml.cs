/*
 * Code-behind with no region attribute; its constructor only builds the XAML-defined content and
 * adds no logic.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ModuleFailedDialogView.xaml
    /// </summary>
    public partial class ModuleFailedDialogView : BasePageView
    {
        #region Construction

        public ModuleFailedDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
