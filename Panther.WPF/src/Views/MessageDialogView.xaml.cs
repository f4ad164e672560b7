/*
 * Shows a message dialog whose visible buttons are chosen by the ButtonOption dependency property.
 * SetButtonState resets every button to a baseline and then adjusts visibility for the selected
 * option. It runs whenever the property changes and once more when the view loads. On load the
 * view also focuses a button and makes Escape run the negative button's command. The Escape key
 * handler is removed again when the view unloads.
 */
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Panther.WPF.Views
{
	/// <summary>
	/// Interaction logic for MessageDialogView.xaml
	/// </summary>
	public partial class MessageDialogView : BasePageView
	{
		public MessageDialogView()
		{
			InitializeComponent();
			// View_Loaded detaches itself after its first call, so this setup runs once per
			// instance.
			Loaded += View_Loaded;
		}

		public MessageDialogOptions ButtonOption
		{
			get => (MessageDialogOptions)GetValue(ButtonStyleProperty);
			set => SetValue(ButtonStyleProperty, value);
		}

		/// <summary>
		/// The baseline leaves only the affirmative button visible, and each case then changes only
		/// what differs from it. Options without a case, such as the default Affirmative, keep the
		/// baseline. For example, AffirmativeAndNegative ends with the affirmative and negative
		/// buttons visible.
		/// </summary>
		private void SetButtonState()
		{
			DestructiveAffirmativeButton.Visibility = Visibility.Collapsed;
			AffirmativeButton.Visibility = Visibility.Visible;
			NegativeButton.Visibility = Visibility.Collapsed;
			FirstAuxiliaryButton.Visibility = Visibility.Collapsed;
			SecondAuxiliaryButton.Visibility = Visibility.Collapsed;

			switch (ButtonOption)
			{
				case MessageDialogOptions.DestructiveAffirmativeAndNegative:
					DestructiveAffirmativeButton.Visibility = Visibility.Visible;
					AffirmativeButton.Visibility = Visibility.Collapsed;
					NegativeButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.DestructiveAffirmativeAndNegativeAndSingleAuxiliary:
					DestructiveAffirmativeButton.Visibility = Visibility.Visible;
					AffirmativeButton.Visibility = Visibility.Collapsed;
					NegativeButton.Visibility = Visibility.Visible;
					FirstAuxiliaryButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.AffirmativeAndNegative:
					NegativeButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.AffirmativeAndNegativeAndSingleAuxiliary:
					NegativeButton.Visibility = Visibility.Visible;
					FirstAuxiliaryButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.AffirmativeAndNegativeAndDoubleAuxiliary:
					NegativeButton.Visibility = Visibility.Visible;
					FirstAuxiliaryButton.Visibility = Visibility.Visible;
					SecondAuxiliaryButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.DoubleAuxiliary:
					AffirmativeButton.Visibility = Visibility.Collapsed;
					FirstAuxiliaryButton.Visibility = Visibility.Visible;
					SecondAuxiliaryButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.Negative:
					AffirmativeButton.Visibility = Visibility.Collapsed;
					NegativeButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.AffirmativeAndSingleAuxiliary:
					FirstAuxiliaryButton.Visibility = Visibility.Visible;
					break;
				case MessageDialogOptions.NegativeAndSingleAuxiliary:
					AffirmativeButton.Visibility = Visibility.Collapsed;
					NegativeButton.Visibility = Visibility.Visible;
					FirstAuxiliaryButton.Visibility = Visibility.Visible;
					break;
			}
		}

		/// <summary>
		/// The property is registered under the name "ButtonOption" to match the CLR property, even
		/// though the field is named ButtonStyleProperty. Its default is Affirmative, and the
		/// change callback reapplies button visibility on every later change.
		/// </summary>
		public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register(
			"ButtonOption", typeof(MessageDialogOptions), typeof(MessageDialogView), new PropertyMetadata(MessageDialogOptions.Affirmative, (s, e) =>
			{
				(s as MessageDialogView).SetButtonState();
			})
		);

		private void View_Loaded(object sender, RoutedEventArgs e)
		{
			SetButtonState();

			// Only the Affirmative option puts focus on the affirmative button; every other option
			// focuses the negative button.
			if (ButtonOption == MessageDialogOptions.Affirmative)
				AffirmativeButton.Focus();
			else
				NegativeButton.Focus();

			// These locals start as null so the lambdas below can refer to each other.
			// cleanUpHandlers captures both handlers before they are assigned.
			RoutedEventHandler unloadedHandler = null;
			KeyEventHandler escapeKeyHandler = null;
			Action cleanUpHandlers = null;

			cleanUpHandlers = () =>
			{
				KeyDown -= escapeKeyHandler;
				Unloaded -= unloadedHandler;
			};

			unloadedHandler = (s, args) => cleanUpHandlers();

			// On Escape, the negative button's command runs with a null parameter.
			escapeKeyHandler = (s, args) =>
			{
				if (args.Key == Key.Escape)
					NegativeButton.Command.Execute(null);
			};

			// Both handlers are attached together, and unloading removes both through
			// cleanUpHandlers.
			KeyDown += escapeKeyHandler;
			Unloaded += unloadedHandler;

			// The handler removes itself so that the focus and key wiring happen only on the first
			// load.
			this.Loaded -= View_Loaded;
		}
	}
}
