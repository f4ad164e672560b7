/*
 * Holds a dialog's message, progress state and button visibility, and runs one command per button.
 * Assigning ButtonOptions switches on the matching Show* flags, and IsInProgress drives
 * AreButtonsActive. Each command is tagged with a name and, except ProgressCancel, the CanExecute*
 * property that gates it. Each button command awaits or calls its virtual On* hook, then passes
 * the matching MessageDialogButtons value to Completed. Subclasses change behaviour by overriding
 * the hooks, the button texts and the CanExecute* properties.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dialogs;

/// <summary>
/// Dialog whose visible buttons are chosen by ButtonOptions and which can show a progress state
/// that disables the buttons while it runs.
/// </summary>
public class MessageDialogViewModel : BaseDialogViewModel<MessageDialogButtons>
{
    private string _message;

    public string Message
    {
        get { return _message; }
        set
        {
            SetProperty(ref _message, value);
        }
    }

    private bool _areButtonsActive = true;

    public bool AreButtonsActive
    {
        get { return _areButtonsActive; }
        // Private, so IsInProgress is the only way to change it from outside this class.
        private set
        {
            SetProperty(ref _areButtonsActive, value);
        }
    }
    private bool _showInProgress;

    public bool ShowInProgress
    {
        get { return _showInProgress; }
        set
        {
            // Independent of IsInProgress: setting this changes no button state.
            SetProperty(ref _showInProgress, value);

        }
    }
    /// <summary>
    /// Starts true, so AreButtonsActive stays at its initial true until IsInProgress is first
    /// assigned.
    /// </summary>
    private bool _isInProgress = true;

    public bool IsInProgress
    {
        get { return _isInProgress; }
        set
        {
            SetProperty(ref _isInProgress, value);
            // Buttons stay inactive for as long as progress is shown as running; setting this
            // false is the only way to re-enable them.
            AreButtonsActive = !value;
        }
    }
    private string _progressMessage;

    public string ProgressMessage
    {
        get { return _progressMessage; }
        set
        {
            SetProperty(ref _progressMessage, value);
        }
    }

    private string _progressStatus;

    public string ProgressStatus
    {
        get { return _progressStatus; }
        set
        {
            SetProperty(ref _progressStatus, value);
            
        }
    }

    private MessageDialogOptions _buttonOptions;
    
    public MessageDialogOptions ButtonOptions
    {
        get { return _buttonOptions; }
        set
        {
            // Stored without change notification; the visible effect comes through the Show* flags
            // set below.
            _buttonOptions = value;
            // An option value with no case in the switch leaves every Show* flag unchanged.
            SetButtonState(value);
        }
    }

    /// <summary>
    /// Only ever sets flags to true, so assigning a second option set adds buttons and never hides
    /// ones shown by an earlier set.
    /// </summary>
    private void SetButtonState(MessageDialogOptions options)
    {
        // For example, assigning Affirmative and then Negative leaves both ShowAffirmative and
        // ShowNegative true. The only way to hide a button again is to set its Show* property
        // directly.
        switch (options)
        {
            case MessageDialogOptions.Affirmative:
                ShowAffirmative = true;
                break;
            case MessageDialogOptions.AffirmativeAndNegative:
                ShowAffirmative = true;
                ShowNegative = true;
                break;
            case MessageDialogOptions.AffirmativeAndNegativeAndSingleAuxiliary:
                ShowAffirmative = true;
                ShowNegative = true;
                ShowFirstAuxiliary = true;
                break;
            case MessageDialogOptions.AffirmativeAndNegativeAndDoubleAuxiliary:
                ShowAffirmative = true;
                ShowNegative = true;
                ShowFirstAuxiliary = true;
                ShowSecondAuxiliary = true;
                break;
            // The destructive sets turn on ShowDestructiveAffirmative and never ShowAffirmative.
            case MessageDialogOptions.DestructiveAffirmativeAndNegative:
                ShowDestructiveAffirmative = true;
                ShowNegative = true;
                break;
            case MessageDialogOptions.DoubleAuxiliary:
                ShowFirstAuxiliary = true;
                ShowSecondAuxiliary = true;
                break;
            case MessageDialogOptions.DestructiveAffirmativeAndNegativeAndSingleAuxiliary:
                ShowDestructiveAffirmative = true;
                ShowFirstAuxiliary = true;
                ShowNegative = true;
                break;
            case MessageDialogOptions.Negative:
                ShowNegative = true;
                break;
            case MessageDialogOptions.AffirmativeAndSingleAuxiliary:
                ShowAffirmative = true;
                ShowFirstAuxiliary = true;
                break;
            case MessageDialogOptions.NegativeAndSingleAuxiliary:
                ShowNegative = true;
                ShowFirstAuxiliary = true;
                break;
        }
    }

    private IButtonBarContent _buttonBarContent;

    public IButtonBarContent ButtonBarContent
    {
        get { return _buttonBarContent; }
        set 
        { 
            _buttonBarContent = value;
            RaisePropertyChanged(() => ButtonBarContent);
        }
    }

    /// <summary>
    /// Each button text defaults to the matching Settings value. Subclasses override a text to give
    /// a fixed string for their own dialog.
    /// </summary>
    public virtual string AffirmativeButtonText => Settings.AffirmativeButtonText;

	public virtual string NegativeButtonText => Settings.NegativeButtonText;

	public virtual string FirstAuxiliaryButtonText => Settings.FirstAuxiliaryButtonText;

	public virtual string SecondAuxiliaryButtonText => Settings.SecondAuxiliaryButtonText;

	[WCCommand("Affirmative", nameof(CanExecuteAffirmative))]
    public async Task AffirmativeAsync()
    {
        // If the override throws, the exception is swallowed and Completed is skipped, so the
        // dialog stays open.
        try
        {
            await OnAffirmativeAsync();
            Completed(MessageDialogButtons.Affirmative);
        }
        catch
        {
            // ignored
        }
            
        
    }

    /// <summary>
    /// Default that leaves the button always enabled. Overrides can combine several conditions so
    /// the command is gated on all of them.
    /// </summary>
    public virtual bool CanExecuteAffirmative => true;

    private bool _showAffirmative;
    public bool ShowAffirmative
    {
        get { return _showAffirmative; }
        set
        {
            SetProperty(ref _showAffirmative, value);

        }
    }

    private bool _showDestructiveAffirmative;
    public bool ShowDestructiveAffirmative
        {
        get { return _showDestructiveAffirmative; }
        set
        {
            SetProperty(ref _showDestructiveAffirmative, value);

        }
    }

    /// <summary>
    /// The default hook does nothing, so the affirmative command completes at once with
    /// Affirmative.
    /// </summary>
    protected virtual Task OnAffirmativeAsync()
    {
        return Task.CompletedTask;
    }

    [WCCommand("FirstAuxiliary", nameof(CanExecuteFirstAuxiliary))]
	public async Task FirstAuxiliaryAsync()
	{
	    // As with the affirmative command, an exception from the hook is swallowed and Completed
	    // is not reached, so the dialog is not completed.
	    try
	    {
            await OnFirstAuxiliaryAsync();
        Completed(MessageDialogButtons.FirstAuxiliary);
	    }
	    catch
	    {
            // ignored
	    }
        
	}

	public virtual bool CanExecuteFirstAuxiliary => true;

    private bool _showFirstAuxiliary;
    public bool ShowFirstAuxiliary
    {
        get { return _showFirstAuxiliary; }
        set
        {
            SetProperty(ref _showFirstAuxiliary, value);

        }
    }

    protected virtual Task OnFirstAuxiliaryAsync()
    {
        return Task.CompletedTask;
    }

    [WCCommand("SecondAuxiliary", nameof(CanExecuteSecondAuxiliary))]
    public void SecondAuxiliaryAsync()
	{
        // The hook is synchronous and runs inside no try/catch. Completed runs only after it
        // returns, and an exception skips Completed and reaches the caller.
        OnSecondAuxiliaryAsync();
        Completed(MessageDialogButtons.SecondAuxiliary);
	}

    public virtual bool CanExecuteSecondAuxiliary => true;

    private bool _showSecondAuxiliary;
    public bool ShowSecondAuxiliary
    {
        get { return _showSecondAuxiliary; }
        set
        {
            SetProperty(ref _showSecondAuxiliary, value);

        }
    }

    protected virtual void OnSecondAuxiliaryAsync()
    {
    }

    [WCCommand("Negative", nameof(CanExecuteNegative))]
    public async Task NegativeAsync()
	{
		// No try/catch here, unlike the affirmative and first auxiliary commands; a failing
		// override propagates.
		await OnNegativeAsync();
        // Reached only after the hook's task completes successfully.
        Completed(MessageDialogButtons.Negative);
    }

    public virtual bool CanExecuteNegative => true;

    private bool _showNegative;
    public bool ShowNegative
    {
        get { return _showNegative; }
        set
        {
            SetProperty(ref _showNegative, value);

        }
    }
    protected virtual Task OnNegativeAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Unlike the other commands, this one names no can-execute property. It never calls Completed,
    /// so cancelling progress does not complete the dialog; any reaction is left to
    /// OnProgressCancelAsync.
    /// </summary>
    [WCCommand("ProgressCancel", null)]
    public void ProgressCancelAsync()
    {
        OnProgressCancelAsync();
    }

    private bool _showProgressCancel;
    public bool ShowProgressCancel
    {
        get { return _showProgressCancel; }
        set
        {
            SetProperty(ref _showProgressCancel, value);

        }
    }

    /// <summary>
    /// Empty by default, so cancelling progress does nothing unless a subclass overrides this.
    /// </summary>
    protected virtual void OnProgressCancelAsync()
    {
    }
}
