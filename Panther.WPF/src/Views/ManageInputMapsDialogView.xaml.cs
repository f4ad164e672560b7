/*
 * Code-behind whose only step loads the XAML markup of this BasePageView-derived view; unlike the
 * debug page, it carries no Region attribute.
 */
using MvvmCross.Commands;
using Panther.WPF.Views;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32.SafeHandles;
using static MvvmCross.Platforms.Wpf.Presenters.Attributes.MvxWindowPresentationAttribute;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for ManageInputMapsDialogView.xaml
    /// </summary>
    public partial class ManageInputMapsDialogView : BasePageView
    {
        public ManageInputMapsDialogView()
        {
            // Any constructor code that touches elements declared in the XAML must come after this
            // call.
            InitializeComponent();
        }
    }
}
