/*
 * Code-behind without a region attribute; its constructor only calls InitializeComponent to build
 * the XAML-defined content, adding nothing else.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for SourceLinkingCleanUpDialogView.xaml
    /// </summary>
    public partial class SourceLinkingCleanUpDialogView:BasePageView
    {
        #region Construction

        public SourceLinkingCleanUpDialogView()
        {
            InitializeComponent();          
        }

        #endregion
    }
}
