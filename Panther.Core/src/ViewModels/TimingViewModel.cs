/*
 * Base for resolution timing editors. ApplyTiming validates and then runs the subclass hook, while
 * SwitchTo runs its hook and then validates. ValidateInputs raises HasErrors after the subclass
 * check so that bindings refresh the error state.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels;

public abstract class TimingViewModel : BaseViewModel
{
    private Resolution _resolution;
    private EditableProperty _editableProperty;
    public Resolution Resolution 
    { 
        get => _resolution; 
        set 
        { 
            _resolution = value; 
            RaisePropertyChanged(nameof(Resolution));
        }
    }
    
    public EditableProperty EditableProperties
    {
        get => _editableProperty;
        set
        {
            _editableProperty = value;
            RaisePropertyChanged(nameof(EditableProperties));
        }
    }
    public string FriendlyName { get; set; } = "None";

    public TimingViewModel(Resolution r, string friendlyName)
    {
        FriendlyName = friendlyName;
        Resolution = r;
        // Subclass constructors run after this and set their own editable properties.
        EditableProperties = EditableProperty.None;
    }

    public void ApplyTiming()
    {
        ValidateInputs();
        OnApplyTiming();
    }

    protected virtual void OnApplyTiming()
    {

    }
    public void SwitchTo()
    {
        OnSwitchTo();
        ValidateInputs();
    }

    protected virtual void OnSwitchTo()
    {

    }

    public void ValidateInputs()
    {
        OnValidateInputs();

        RaisePropertyChanged(nameof(HasErrors));
    }
    protected virtual void OnValidateInputs()
    {
        
    }
}
