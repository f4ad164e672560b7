/*
 * Code-behind for the firmware update dialog page; the constructor only loads the XAML-defined
 * content.
 */
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for FirmwareUpdateDialogView.xaml
    /// </summary>
    public partial class FirmwareUpdateDialogView : BasePageView
    {
        public FirmwareUpdateDialogView()
        {
            InitializeComponent();
        }
    }
}
