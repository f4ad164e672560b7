/*
 * Holds the editors' selected canvas index and exposes the matching canvas from Configuration,
 * announcing that canvas again whenever the index changes.
 */
using Panther.Core.Model;
using Panther.Core.MVVM;

namespace Panther.Core.Devices;

/// <summary>
/// Which video wall (canvas) the editors show; index 0 is canvas 1.
/// </summary>
public class SelectionState : ObservableObject
{
    private int _selectedVideoWallIndex;

    public DeviceConfiguration Configuration { get; set; }

    public int SelectedVideoWallIndex
    {
        get => _selectedVideoWallIndex;
        set
        {
            if (SetProperty(ref _selectedVideoWallIndex, value))
            {
                RaisePropertyChanged(nameof(SelectedCanvas));
            }
        }
    }

    /// <summary>
    /// Index 2 finds the canvas numbered 3. The result is null when no canvas has that number, and
    /// Configuration must be set before this is read.
    /// </summary>
    public Canvas SelectedCanvas => Configuration.Canvases.FirstOrDefault(c => c.Number == SelectedVideoWallIndex + 1);
}
