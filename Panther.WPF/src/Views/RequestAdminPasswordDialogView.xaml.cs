/*
 * Code-behind that builds its XAML content and, on first load, focuses PasswordBox and wires Enter
 * in that box to AffirmativeAsync on the data context's RequestAdminPasswordDialogViewModel. The
 * Enter and Unloaded handlers are locals attached together and removed together when the view
 * unloads.
 */
using System.Windows;
using System.Windows.Input;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for RequestAdminPasswordDialogView.xaml
    /// </summary>
    public partial class RequestAdminPasswordDialogView : BasePageView
    {
        #region Construction

        public RequestAdminPasswordDialogView()
        {
            InitializeComponent();
            Loaded += View_Loaded;
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            PasswordBox.Focus();

            // Declared as null first so the local cleanup function and the lambdas below can refer
            // to both handlers before they are assigned.
            RoutedEventHandler unloadedHandler = null;
            KeyEventHandler closeKeyHandler = null;

            void cleanUpHandlers()
            {
                Unloaded -= unloadedHandler;
                PasswordBox.KeyDown -= closeKeyHandler;
            }

            unloadedHandler = (s, args) =>
            {
                cleanUpHandlers();
            };

            closeKeyHandler = (s, args) =>
            {
                if (args.Key == Key.Enter)
                {
                    // If the data context is any other type or null, Enter does nothing.
                    if (DataContext is RequestAdminPasswordDialogViewModel vm)
                        vm.AffirmativeAsync();
                }
            };

            Unloaded += unloadedHandler;
            PasswordBox.KeyDown += closeKeyHandler;
            // Unsubscribing makes this setup run only once for the instance, so a second load adds
            // no duplicate Enter handler.
            Loaded -= View_Loaded;
        }

        #endregion
    }
}
