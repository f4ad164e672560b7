/*
 * Dialog code-behind that, on first load, focuses the Cancel button and routes the Escape key to
 * that button's command. The handlers are detached through one shared cleanup action when the view
 * unloads.
 */
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using Panther.WPF.Helpers;
using System.Windows.Controls.Primitives;

namespace Panther.WPF.Views
{
	public partial class MWPMeetingCustomisePresetDialogView : BasePageView
	{
		public MWPMeetingCustomisePresetDialogView() : base()
		{
			InitializeComponent();
			Loaded += View_Loaded;
		}

		private void View_Loaded(object sender, RoutedEventArgs e)
		{
			// Detaching here makes the setup run only on the first load.
			Loaded -= View_Loaded;

			CancelButton.Focus();

			RoutedEventHandler unloadedHandler = null;
			KeyEventHandler escapeKeyHandler = null;

			// This captures both handler variables, so it removes the instances assigned below,
			// not the initial nulls.
			Action cleanUpHandlers = () =>
			{
				Unloaded -= unloadedHandler;
				KeyDown -= escapeKeyHandler;
			};

			unloadedHandler = (s, args) =>
			{
				cleanUpHandlers();
			};

			escapeKeyHandler = (s, args) =>
			{
				if (args.Key == Key.Escape)
				{
					// The parameter is null and CanExecute is not consulted.
					CancelButton.Command.Execute(null);
				}
			};

			Unloaded += unloadedHandler;
			KeyDown += escapeKeyHandler;
		}


	}
}
