/*
 * Code-behind for the equipment sources list view. It loads its markup and reports the same fixed
 * ICustomDialog settings as the displays list view: a localized title, a single-border frame, no
 * resizing, no taskbar entry and a modal flag.
 */
using System;
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;
using Panther.Core.Model.Equipment;

namespace Panther.WPF.Views.Equipment
{
    public partial class EquipmentSourcesListView : MvxWpfView, ICustomDialog
    {
        public EquipmentSourcesListView()
        {
            InitializeComponent();
        }

        private void EquipmentManagerView_OnLoaded(object sender, RoutedEventArgs e)
        {

        }

        private void EquipmentManagerView_OnUnLoaded(object sender, RoutedEventArgs e)
        {

        }

        private void OnShowAddSourceDialog(object sender, EquipmentSource equipmentSource)
        {

        }

        private void OnShowCreateSourceDialog(object sender, EventArgs eventArgs)
        {

        }

        private void ButtonCloseClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The title text is looked up in the shared localized strings each time the property is
        /// read.
        /// </summary>
        public string Title => Core.Resources.LocalStrings.EquipmentSources_Sources;

        public WindowStyle ViewStyle => WindowStyle.SingleBorderWindow;

        /// <summary>
        /// In WPF, NoResize also hides the minimize and maximize buttons.
        /// </summary>
        public ResizeMode ResizeMode => ResizeMode.NoResize;

        public bool ShowInTaskbar => false;

        public bool IsModal => true;

    }

}
