/*
 * Code-behind for the add-source view, built the same way as the add-display view: it loads the
 * markup and returns fixed ICustomDialog settings.
 */
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views.Equipment
{
    public partial class AddSourceView : MvxWpfView, ICustomDialog
    {
        public AddSourceView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The title text is looked up in the shared localized strings each time the property is
        /// read.
        /// </summary>
        public string Title => Core.Resources.LocalStrings.AddSource_Title;

        public WindowStyle ViewStyle => WindowStyle.ToolWindow;

        public ResizeMode ResizeMode => ResizeMode.NoResize;

        public bool ShowInTaskbar => false;

        public bool IsModal => true;

    }

}
