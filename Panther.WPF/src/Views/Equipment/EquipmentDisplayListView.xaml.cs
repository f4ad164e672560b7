/*
 * Code-behind for the displays list view. Unlike the add views it uses a standard single-border
 * frame, but it stays fixed in size, off the taskbar and flagged as modal.
 */
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views.Equipment
{
    public partial class EquipmentDisplayListView : MvxWpfView, ICustomDialog
    {
        public EquipmentDisplayListView()
        {
            InitializeComponent();
        }

        public string Title => Core.Resources.LocalStrings.EquipmentDisplays_Displays;

        public WindowStyle ViewStyle => WindowStyle.SingleBorderWindow;

        public ResizeMode ResizeMode => ResizeMode.NoResize;

        public bool ShowInTaskbar => false;

        public bool IsModal => true;

    }

}
