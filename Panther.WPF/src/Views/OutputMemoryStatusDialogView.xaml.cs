/*
 * Code-behind with no region attribute; the constructor only calls InitializeComponent to build
 * the XAML-defined content, nothing more.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for OutputMemoryStatusDialogView.xaml
    /// </summary>
    public partial class OutputMemoryStatusDialogView : BasePageView
    {
        #region Construction

        public OutputMemoryStatusDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
