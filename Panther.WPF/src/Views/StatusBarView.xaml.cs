/*
 * Status bar for the bottom region, whose two routed-event handlers start and stop the kiosk
 * keyboard filter and ignore their event arguments.
 */
using System.Windows;
using Panther.Core.ViewModels;
using Panther.WPF.Services;

namespace Panther.WPF.Views
{
    [Region("Bottom")]
    public partial class StatusBarView
    {
        public StatusBarView()
        {
            InitializeComponent();
        }


        private void FilterOn(object sender, RoutedEventArgs e)
        {
            KioskKeyboardFilter.StartFilter();
        }

        private void FilterOff(object sender, RoutedEventArgs e)
        {
            KioskKeyboardFilter.StopFilter();
        }
    }
}
