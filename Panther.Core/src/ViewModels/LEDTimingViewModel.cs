/*
 * Edits LED output timing. Width, height, vertical frequency, scan type, rotation support and a
 * 2K/4K target each re-run ApplyTiming when set, which validates against the size limits and lets
 * a subclass write the timing into Resolution. OnSwitchTo loads the current resolution's active
 * size, snaps its frequency to the nearest supported value and forces progressive scan, writing
 * the fields directly, then applies once. Width must be between 160 and 1920 for a 2K target or
 * 3840 otherwise; the height limits come from the resolution manager.
 */
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.TimingFormulas;
using System;
using System.Linq;
using Resolution = Panther.Core.Model.Resolution;

namespace Panther.Core.ViewModels;

/// <summary>
/// A TimingViewModel with specific LED functionality
/// </summary>
public class LEDTimingViewModel : TimingViewModel
{
    #region Injections

    /// <summary>
    /// Besides injection, the constructor resolves this from the IoC provider, so it is set before
    /// the frequency and height limits read it.
    /// </summary>
    [MvvmCross.IoC.MvxInject]
    public IResolutionManagerProvider ResolutionManager { get; set; }

    #endregion

    #region Variables

    /// <summary>
    /// The limits here read only this flag; while it is false the 4K limits apply.
    /// </summary>
    private bool _target2KOutput = false;
    private bool _target4KOutput = true;
    private int _horizontalPixels = 0;
    private int _verticalLines = 0;
    private double _verticalFrequency = 60;
    private ScanType _scanType = ScanType.p;
    private SupportOutputRotationOptions _supportOutputRotation;

    #endregion

    #region Properties

    public double[] SupportedVerticalFrequencies => ResolutionManager.SupportedVerticalFrequencies;
    public int MinActiveHorizontal { get => 160; }
    public int MinActiveVertical { get => 32; }
    public int MaxActiveHorizontal { get => Target2KOutput ? 1920 : 3840; }
    public int MaxActiveVertical { get => Target2KOutput ? ResolutionManager.Max2KOutputActiveVertical : ResolutionManager.Max4KOutputActiveVertical; }
    public bool Target2KOutput
    {
        get => _target2KOutput;
        set
        {
            _target2KOutput = value;
            // Setting the target raises all properties, because both maximum limits and the error
            // state depend on it.
            ApplyTiming();
            RaiseAllPropertiesChanged();
        }
    }

    public bool Target4KOutput
    {
        get => _target4KOutput;
        set
        {
            _target4KOutput = value;
            ApplyTiming();
            RaiseAllPropertiesChanged();
        }
    }

    public int HorizontalPixels
    {
        get => _horizontalPixels;
        set 
        { 
            // The field is written before ApplyTiming so that validation and the subclass formula
            // see the new value.
            _horizontalPixels = value;

            ApplyTiming();
            RaisePropertyChanged(nameof(HorizontalPixels));
        }
    }
    public int VerticalLines 
    { 
        get => _verticalLines; 
        set 
        { 
            _verticalLines = value;

            ApplyTiming();
            RaisePropertyChanged(nameof(VerticalLines));
        }
    }
    public double VerticalFrequency
    {
        get => _verticalFrequency;
        set 
        { 
            _verticalFrequency = value;

            ApplyTiming();
            RaisePropertyChanged(nameof(VerticalFrequency));
        }
    }
    public ScanType ScanType
    {
        get => _scanType;
        set 
        { 
            _scanType = value;

            ApplyTiming();
            RaisePropertyChanged(nameof(ScanType));
        }
    }

    public string ScanTypeDisplay
    {
        // Any string other than the interlaced display text sets progressive scan.
        get => _scanType == ScanType.i ? ScanTypesDisplay.Interlaced.ToString() : ScanTypesDisplay.Progressive.ToString();
        set
        {
            ScanType = (ScanType)(value == ScanTypesDisplay.Interlaced.ToString() ? ScanType.i : ScanType.p);
        }
    }

    public enum SupportOutputRotationOptions
    {
        No = 0,
        Yes = 1,
    }

    public SupportOutputRotationOptions SupportOutputRotation
    {
        get => _supportOutputRotation;
        set
        {
            _supportOutputRotation = value;

            ApplyTiming();
            RaisePropertyChanged(nameof(SupportOutputRotation));
        }
    }

    #endregion

    #region Constructors

    public LEDTimingViewModel(Resolution r, string productName)
        : base(r, productName + " output resolution generator (" + LocalStrings.CompanyName + ")")
    {
        // Only the name is editable; the base constructor has already set None, and this replaces
        // it.
        EditableProperties = EditableProperty.Name;
        ResolutionManager = MvvmCross.Mvx.IoCProvider.Resolve<IResolutionManagerProvider>();
    }

    #endregion

    #region Methods
    protected override void OnValidateInputs()
    {
        //Reset errors
        RemoveError(nameof(HorizontalPixels));
        RemoveError(nameof(VerticalLines));

        //Add errors
        if (HorizontalPixels > MaxActiveHorizontal)
        {
            // With a 4K target, a width of 4000 gives "Maximum allowed width is 3840"; the earlier
            // RemoveError calls stop errors from piling up across runs.
            AddError($"Maximum allowed width is {MaxActiveHorizontal}, try lowering", nameof(HorizontalPixels));
        }

        if (HorizontalPixels < MinActiveHorizontal)
        {
            AddError($"Minimum allowed width is {MinActiveHorizontal}, try increasing", nameof(HorizontalPixels));
        }

        if (VerticalLines > MaxActiveVertical)
        {
            AddError($"Maximum allowed height is {MaxActiveVertical}, try lowering", nameof(VerticalLines));
        }

        // Heights below 32 are rejected whatever the target.
        if (VerticalLines < MinActiveVertical)
        {
            AddError($"Minimum allowed height is {MinActiveVertical}, try increasing", nameof(VerticalLines));
        }
    }

    protected override void OnSwitchTo()
    {
        _horizontalPixels = Resolution.HActive;
        _verticalLines = Resolution.VActive;
        // Given 59.94 and supported frequencies {50, 60}, the result is 60. On a tie the earlier
        // array entry wins because OrderBy is stable, and First throws if the array is empty.
        _verticalFrequency = Math.Round(Resolution.VFrequency, 2);

        //Find the nearest supported frequency
        _verticalFrequency = ResolutionManager.SupportedVerticalFrequencies
            .OrderBy(f => Math.Abs(f - _verticalFrequency))
            .First();

        // Writing the fields instead of the properties avoids one ApplyTiming per value; a single
        // apply follows, then all properties are raised.
        _scanType = ScanType.p;

        ApplyTiming();

        RaiseAllPropertiesChanged();
    }

    #endregion
}
