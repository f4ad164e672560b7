/*
 * Code-behind without a region attribute whose constructor only builds the view's XAML-defined
 * content through InitializeComponent, adding no further logic.
 */
using System.Windows;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for MissingPresetWindowsConfigLoadedDialogView.xaml
    /// </summary>
    public partial class MissingPresetWindowsConfigLoadedDialogView:BasePageView
    {
        #region Construction

        public MissingPresetWindowsConfigLoadedDialogView()
        {
            InitializeComponent();            
        }

        #endregion
    }
}
