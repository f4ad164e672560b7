/*
 * Code-behind with no region attribute whose constructor only builds the view's XAML-defined
 * content via InitializeComponent.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for SystemAlertsDialogView.xaml
    /// </summary>
    public partial class SystemAlertsDialogView : BasePageView
    {
        #region Construction

        public SystemAlertsDialogView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
