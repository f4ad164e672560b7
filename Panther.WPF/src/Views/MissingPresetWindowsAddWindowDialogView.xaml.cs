/*
 * Code-behind for the dialog that adds missing preset windows; its constructor only loads the
 * XAML-defined content and adds no behavior.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for MissingPresetWindowsAddWindowDialogView.xaml
    /// </summary>
    public partial class MissingPresetWindowsAddWindowDialogView : BasePageView
    {
        public MissingPresetWindowsAddWindowDialogView()
        {
            InitializeComponent();
        }
    }
}
