/*
 * Code-behind with no region attribute whose constructor only builds the XAML-defined content.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for SourceLinkDebugView.xaml
    /// </summary>
    public partial class SourceLinkDebugView:BasePageView
    {
        #region Construction

        public SourceLinkDebugView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
