/*
 * Sets up the device login dialog on its first load. Focus goes to the username box when it is
 * empty, otherwise to the password box. Pressing Enter in the password box runs the login button's
 * command when that command can execute. The Enter handler and an unload handler are attached
 * inside the Loaded handler. Both are removed together when the page unloads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MvvmCross.Platforms.Wpf.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Interaction logic for LoginToDeviceDialogView.xaml
    /// </summary>
    public partial class LoginToDeviceDialogView : BasePageView
    {
        public LoginToDeviceDialogView()
        {
            InitializeComponent();

            this.Loaded += LoginToDeviceDialogView_Loaded;
        }

        private void LoginToDeviceDialogView_Loaded(object sender, RoutedEventArgs e)
        {
            // With a username already filled in, for example when it was supplied by the bound
            // view model, the user only needs to type the password.
            if( string.IsNullOrEmpty( UsernameBox.Text ) )
                UsernameBox.Focus();
            else
                PasswordBox.Focus();

            // Declared as null first so the cleanup lambda can capture these variables and remove
            // the handlers assigned to them below.
            RoutedEventHandler unloadedHandler = null;
            KeyEventHandler loginKeyHandler = null;

            Action cleanUpHandlers = () =>
            {
                this.Unloaded -= unloadedHandler;
                PasswordBox.KeyDown -= loginKeyHandler;
            };
            
            unloadedHandler = (s, args) =>
            {
                cleanUpHandlers();
            };
            loginKeyHandler = ( s, e ) => {
                if( e.Key == Key.Enter )
                {
                    // Checking CanExecute makes Enter obey the same enable rule as clicking the
                    // button; a null command makes Enter do nothing.
                    if( LoginButton.Command != null && LoginButton.Command.CanExecute( null ) )
                        LoginButton.Command.Execute( null );
                }
            };

            this.Unloaded += unloadedHandler;
            PasswordBox.KeyDown += loginKeyHandler;

            // Loaded is handled once, so a reload after unload gets neither the focus choice nor
            // the Enter handler.
            this.Loaded -= LoginToDeviceDialogView_Loaded;
        }
    }
}
