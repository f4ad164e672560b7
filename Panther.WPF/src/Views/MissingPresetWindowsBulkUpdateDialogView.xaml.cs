/*
 * Code-behind with no region attribute; its constructor only calls InitializeComponent to build
 * the XAML-defined content, adding no logic of its own.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for MissingPresetWindowsBulkUpdateDialogView.xaml
    /// </summary>
    public partial class MissingPresetWindowsBulkUpdateDialogView:BasePageView
    {
        #region Construction

        public MissingPresetWindowsBulkUpdateDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
