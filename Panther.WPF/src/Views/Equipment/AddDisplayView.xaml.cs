/*
 * Code-behind for the add-display view: the constructor loads the XAML markup, and every
 * ICustomDialog member returns a constant window setting.
 */
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views.Equipment
{
    public partial class AddDisplayView : MvxWpfView, ICustomDialog
    {
        public AddDisplayView()
        {
            InitializeComponent();
        }


        public string Title => Core.Resources.LocalStrings.AddDisplay_Title;

        /// <summary>
        /// ToolWindow gives a thin title bar with no minimize or maximize buttons.
        /// </summary>
        public WindowStyle ViewStyle => WindowStyle.ToolWindow;

        public ResizeMode ResizeMode => ResizeMode.NoResize;

        public bool ShowInTaskbar => false;

        public bool IsModal => true;

    }

}
