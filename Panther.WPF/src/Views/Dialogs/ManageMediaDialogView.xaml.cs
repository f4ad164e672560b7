/*
 * Page view whose constructor only loads its XAML-defined content.
 */
using Xceed.Wpf.Toolkit;

namespace Panther.WPF.Views.Dialogs;

public partial class ManageMediaDialogView : BasePageView
{
    public ManageMediaDialogView()
    {
        InitializeComponent();
    }
}
