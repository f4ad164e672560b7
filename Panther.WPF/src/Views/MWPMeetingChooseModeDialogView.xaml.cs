/*
 * Dialog code-behind that, on first load, focuses the Cancel button and makes the Escape key run
 * that button's command. Both the key handler and the unload handler are removed together when the
 * view unloads.
 */
using Panther.Core.ViewModels.Dialogs;
using Panther.WPF.Controls;
using Panther.WPF.Helpers;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Panther.WPF.Views
{
    public partial class MWPMeetingChooseModeDialogView : BasePageView
    {
        public MWPMeetingChooseModeDialogView() : base()
        {
            InitializeComponent();
            Loaded += View_Loaded;
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing at once makes this setup run only on the first load, so handlers are
            // not attached twice.
            Loaded -= View_Loaded;

            CancelButton.Focus();

            // These start as null so that each lambda can refer to both handlers when
            // unsubscribing.
            RoutedEventHandler unloadedHandler = null;
            KeyEventHandler escapeKeyHandler = null;

            unloadedHandler = (s, args) =>
            {
                Unloaded -= unloadedHandler;
                KeyDown -= escapeKeyHandler;
            };

            escapeKeyHandler = (s, args) =>
            {
                if (args.Key == Key.Escape)
                {
                    // The command runs with a null parameter and without a CanExecute check. A
                    // Cancel button with no Command throws here.
                    CancelButton.Command.Execute(null);
                }
            };

            Unloaded += unloadedHandler;
            KeyDown += escapeKeyHandler;
        }
    }
}
