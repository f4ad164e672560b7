/*
 * Code-behind with no region attribute; the constructor only builds the XAML-defined content, so
 * the class adds no logic.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ModuleBootFailedDialogView.xaml
    /// </summary>
    public partial class ModuleBootFailedDialogView : BasePageView
    {
        #region Construction

        public ModuleBootFailedDialogView()
        {
            InitializeComponent();          
        }

        #endregion
    }
}
