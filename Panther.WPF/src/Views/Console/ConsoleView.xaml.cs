/*
 * Shows the interactive console as a non-modal, resizable tool window and keeps its message list
 * scrolled. Navigating to the view subscribes to the message collection and creates a 500 ms
 * timer. Each change then either restarts that timer, which later scrolls to the bottom, or, with
 * auto-scroll off, keeps the selected item in view. Loading caches the list's item host and scroll
 * viewer and scrolls once when ItemsSource is set. Navigating away and unloading undo these steps.
 */
using Panther.Core.Resources;
using Panther.Core.ViewModels;
using Panther.WPF.Helpers;
using Panther.WPF.Views.Equipment;

namespace Panther.WPF.Views.Console;

public partial class ConsoleView : BasePageView, ICustomDialog
{
    /// <summary>
    /// Exists only between OnNavigatingTo and OnNavigatingFrom; it debounces scroll requests.
    /// </summary>
    private System.Windows.Threading.DispatcherTimer _timer;
    /// <summary>
    /// Both are cached in BaseView_Loaded and cleared in BaseView_Unloaded, so they are null
    /// outside that window.
    /// </summary>
    private Panther.WPF.Controls.WCVirtualizingStackPanel _itemHost;
    private System.Windows.Controls.ScrollViewer _scrollViewer;

    public ConsoleView()
    {
        ConsoleDebugLogger.LogConsole(this, "in", ".ctor");

        this.InitializeComponent();

        ConsoleDebugLogger.LogConsole(this, "out", ".ctor");
    }

    /// <summary>
    /// Only logs, using the timer's hash code to show which instance was still referenced.
    /// </summary>
    ~ConsoleView()
    {
        ConsoleDebugLogger.LogConsole(this, "in", nameof(ConsoleView.Finalize));
        ConsoleDebugLogger.LogConsole(this, $"_timer {_timer?.GetHashCode()}", nameof(ConsoleView.Finalize));
        ConsoleDebugLogger.LogConsole(this, "out", nameof(ConsoleView.Finalize));
    }

    public ConsoleViewModel ConsoleViewModel => (ConsoleViewModel)ViewModel;

    protected override void OnNavigatingTo()
    {
        ConsoleDebugLogger.LogConsole(this, "in", nameof(ConsoleView.OnNavigatingTo));
        base.OnNavigatingTo();

        // Must be undone in OnNavigatingFrom, or the message service would keep calling into this
        // view.
        ConsoleViewModel.ConsoleMessageService.ActualMessages.CollectionChanged += this.ConsoleView_CollectionChanged;

        ConsoleDebugLogger.LogConsole(this, LogTimerText(), nameof(ConsoleView.OnNavigatingTo));

        // The timer is created stopped; the first collection change starts it.
        _timer = new System.Windows.Threading.DispatcherTimer();
        ConsoleDebugLogger.LogConsole(this, $"_timer created {_timer?.GetHashCode()}", nameof(ConsoleView.OnNavigatingTo));

        _timer.Tick += this.Timer_Elapsed;
        _timer.Interval = TimeSpan.FromMilliseconds(500);

        ConsoleDebugLogger.LogConsole(this, "out", nameof(ConsoleView.OnNavigatingTo));
    }

    protected override void OnNavigatingFrom()
    {
        ConsoleDebugLogger.LogConsole(this, "in", nameof(ConsoleView.OnNavigatingFrom));
        // OnNavigatingFrom relies on OnNavigatingTo having created the timer first.
        ConsoleViewModel.ConsoleMessageService.ActualMessages.CollectionChanged -= this.ConsoleView_CollectionChanged;

        ConsoleDebugLogger.LogConsole(this, LogTimerText(), nameof(ConsoleView.OnNavigatingFrom));
        _timer.Stop();
        _timer.Tick -= this.Timer_Elapsed;
        ConsoleDebugLogger.LogConsole(this, "_timer set to null", nameof(ConsoleView.OnNavigatingFrom));
        _timer = null;

        base.OnNavigatingFrom();
        ConsoleDebugLogger.LogConsole(this, "out", nameof(ConsoleView.OnNavigatingFrom));
    }

    /// <summary>
    /// Enter sends the current command through the view model.
    /// </summary>
    private void TextBoxCommandKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key == System.Windows.Input.Key.Enter)
        {
            ConsoleViewModel.SendCommand();
        }
    }

    /// <summary>
    /// These members answer ICustomDialog: a taskbar-visible, non-modal tool window that can be
    /// resized with a grip.
    /// </summary>
    public string Title => LocalStrings.InteractiveConsoleTitle;

    public System.Windows.WindowStyle ViewStyle => System.Windows.WindowStyle.ToolWindow;

    public System.Windows.ResizeMode ResizeMode => System.Windows.ResizeMode.CanResizeWithGrip;

    public bool ShowInTaskbar => true;

    public bool IsModal => false;

    private void BaseView_Unloaded(object sender, System.Windows.RoutedEventArgs e)
    {
        ConsoleDebugLogger.LogConsole(this, "in", nameof(BaseView_Unloaded));
        ConsoleDebugLogger.LogConsole(this, LogTimerText(), nameof(BaseView_Unloaded));

        // Removes the one-shot ItemsSource handler in case it never fired while loaded.
        System.ComponentModel.DependencyPropertyDescriptor
            .FromProperty(System.Windows.Controls.ItemsControl.ItemsSourceProperty, typeof(System.Windows.Controls.ListBox))
            .RemoveValueChanged(this.messageView, GotoBottomWhenLoaded);
        _itemHost = null;
        _scrollViewer = null;

        ConsoleDebugLogger.LogConsole(this, "out", nameof(BaseView_Unloaded));
    }

    private void BaseView_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
        ConsoleDebugLogger.LogConsole(this, "in", nameof(BaseView_Loaded));
        _itemHost = this.messageView.FindChildByName<Panther.WPF.Controls.WCVirtualizingStackPanel>("PART_ItemHost");
        // Takes the first ScrollViewer inside the list; ScrollListBoxToEnd scrolls through it.
        _scrollViewer = this.messageView.FindChildren<System.Windows.Controls.ScrollViewer>(false)[0];

        // When ItemsSource is assigned after loading, the list jumps to its last message once.
        System.ComponentModel.DependencyPropertyDescriptor
            .FromProperty(System.Windows.Controls.ItemsControl.ItemsSourceProperty, typeof(System.Windows.Controls.ListBox))
            .AddValueChanged(this.messageView, GotoBottomWhenLoaded);

        ConsoleDebugLogger.LogConsole(this, LogTimerText(), nameof(BaseView_Loaded));
        ConsoleDebugLogger.LogConsole(this, "out", nameof(BaseView_Loaded));
    }

    private void GotoBottomWhenLoaded(object sender, EventArgs e)
    {
        ConsoleDebugLogger.LogConsole(this, "in", nameof(this.GotoBottomWhenLoaded));
        // Unsubscribes itself first, so only the first ItemsSource change scrolls.
        System.ComponentModel.DependencyPropertyDescriptor
            .FromProperty(System.Windows.Controls.ItemsControl.ItemsSourceProperty, typeof(System.Windows.Controls.ListBox))
            .RemoveValueChanged(this.messageView, GotoBottomWhenLoaded);
        this.ScrollListBoxToEnd();
        ConsoleDebugLogger.LogConsole(this, "out", nameof(this.GotoBottomWhenLoaded));
    }

    private void ConsoleView_CollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // A null NewItems, as with a reset or removal, does not match and still schedules a
        // scroll.
        if (e.NewItems?.Count is 0)
        {
            ConsoleDebugLogger.LogConsole(this, "(e.NewItems?.Count is 0", nameof(ConsoleView_CollectionChanged));
            return;  // because the timer will always get started below even if there were no new items.
        }

        // With auto-scroll off, the view only re-shows the selected message, so the user's place
        // is kept.
        if (!ShouldAutoScroll.IsChecked.Value)
        {
            try
            {
                var selectedIndex = messageView.SelectedIndex;
                if (messageView.Items?.Count > 0 && selectedIndex >= 0)
                {
                    _itemHost?.BringIntoView(selectedIndex);
                }
            }
            catch (Exception ex)
            {
                ConsoleDebugLogger.LogConsole(this, $"ex is {ex}", nameof(ConsoleView_CollectionChanged));
            }

            return;
        }

        if (_timer is null)
        {
            ConsoleDebugLogger.LogConsole(this, "_timer is null", nameof(this.ConsoleView_CollectionChanged));
        }
        // Messages at 0, 200 and 400 ms give a single tick near 900 ms.
        _timer?.Start(); // This will reset if the collection changed within the consolidation time interval
    }

    private void Timer_Elapsed(object sender, EventArgs e)
    {
        this.ScrollListBoxToEnd();
    }

    /// <summary>
    /// Stops the timer so each burst of changes scrolls only once.
    /// </summary>
    private void ScrollListBoxToEnd()
    {
        if (!ShouldAutoScroll.IsChecked.Value)
        {
            return;
        }

        if (_timer is null)
        {
            ConsoleDebugLogger.LogConsole(this, "_timer is null", nameof(this.ScrollListBoxToEnd));
        }
        _timer?.Stop();

        try
        {
            // Ensure the ListBox has at least one item to avoid any potential issues with scrolling an empty list
            if (messageView.Items?.Count > 0)
            {
                // Scrolls the viewer directly rather than selecting an item.
                _scrollViewer.ScrollToBottom();
            }
        }
        catch (Exception ex)
        {
            ConsoleDebugLogger.LogConsole(this, $"ex is {ex}", nameof(this.ScrollListBoxToEnd));
        }
    }

    /// <summary>
    /// The hash code identifies the timer instance in the log.
    /// </summary>
    private string LogTimerText() => $"_timer is {(_timer is null ? "null" : _timer?.GetHashCode())}";
}
