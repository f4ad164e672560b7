using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using MvvmCross.Views;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.WPF.Views.Dialogs
{
    /// <summary>
    /// The frame of a dialog shown over MainView: the view model's title, the body (a message or the dialog's own
    /// view, which gets the view model) and the button bar (a MessageDialogView on the same view model). While any
    /// modal dialog is open the overlay covers the regions and the page behind is blurred.
    /// </summary>
    public partial class ContentDialogView : UserControl
    {
        private const double BlurRadius = 6;

        private readonly MainView _mainView;
        private readonly MessageDialogViewModel _viewModel;
        private object _dialogBody;

        public ContentDialogView(MainView mainView, MessageDialogViewModel viewModel)
        {
            _mainView = mainView;
            _viewModel = viewModel;
            InitializeComponent();
            DataContext = viewModel;
            ButtonBar.ViewModel = viewModel;
        }

        public object DialogBody
        {
            get => _dialogBody;
            set
            {
                // A plain message dialog's own view is the button bar already: its body is the message.
                if (value is MessageDialogView)
                {
                    value = _viewModel.Message;
                }
                _dialogBody = value;
                if (value is IMvxView view)
                {
                    view.ViewModel = _viewModel;
                }
                BodyHost.Content = value is string message
                    ? new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap }
                    : value;
            }
        }

        public Task ShowDialogAsync()
        {
            var loaded = new TaskCompletionSource<bool>();
            RoutedEventHandler onLoaded = null;
            onLoaded = (s, e) =>
            {
                Loaded -= onLoaded;
                loaded.TrySetResult(true);
            };
            Loaded += onLoaded;

            _mainView.DialogContainer.Children.Add(this);
            UpdateOverlay();
            (_dialogBody as IMvxPageView)?.NavigatingTo();
            return loaded.Task;
        }

        public Task HideDialogAsync()
        {
            (_dialogBody as IMvxPageView)?.NavigatingFrom();
            _mainView.DialogContainer.Children.Remove(this);
            UpdateOverlay();
            return Task.CompletedTask;
        }

        private void UpdateOverlay()
        {
            var modal = _mainView.DialogContainer.Children.OfType<ContentDialogView>().Any(d => d._viewModel.Settings?.IsModel != false);
            _mainView.Overlay.Visibility = modal ? Visibility.Visible : Visibility.Collapsed;
            _mainView.DialogBlur.Radius = modal ? BlurRadius : 0;
        }
    }
}
