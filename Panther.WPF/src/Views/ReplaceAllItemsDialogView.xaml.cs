/*
 * Code-behind without a region attribute whose constructor only builds the XAML-defined content,
 * adding no logic of its own.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ReplaceAllItemsDialogView.xaml
    /// </summary>
    public partial class ReplaceAllItemsDialogView : BasePageView
    {
        #region Construction

        public ReplaceAllItemsDialogView()
        {
            InitializeComponent();          
        }

        #endregion
    }
}
