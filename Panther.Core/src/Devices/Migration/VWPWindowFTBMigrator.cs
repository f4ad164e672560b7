using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Model.Animations;

namespace Panther.Core.Devices.Migration;

/// <summary>
/// This migrator adds a Window FTB keyframe to storyboards on a canvas that have animations but no FTB animation.
/// </summary>
public class VWPWindowFTBMigrator : IMigrator
{
    public bool Analyze(DeviceConfiguration configuration)
    {
        var windowFtbIsMissing = false;

        // Storyboards with no canvas are never inspected or changed.
        foreach (var storyboard in configuration.Storyboards.Where(sb => sb.Canvas != Canvas.NoCanvas))
        {
            windowFtbIsMissing |= Analyze(storyboard);
        }

        return windowFtbIsMissing;
    }

    /// <summary>
    /// Analyse the storyboard for Window FTB animation.
    /// </summary>
    /// <param name="sb">Storyboard to analyse</param>
    private bool Analyze(Storyboard sb)
    {
        // A storyboard with no animations needs nothing, so no FTB keyframe is added to it.
        if (sb.Animations.Count == 0) return false;

        // missing if no FTB animation exists
        return !sb.Animations.Any(a => a.Value.TargetProperty == "FTB");
    }

    /// <summary>
    /// Checks for Window animations without an FTB animation and adds an FTB keyframe to each window target
    /// </summary>
    /// <param name="configuration">Configuration to test</param>
    public void Apply(DeviceConfiguration configuration)
    {
        foreach (var storyboard in configuration.Storyboards.Where(sb => sb.Canvas != Canvas.NoCanvas))
        {
            Apply(storyboard);
        }
    }

    /// <summary>
    /// Checks for Window animations without an FTB animation and adds an FTB keyframe to each window target
    /// </summary>
    /// <param name="sb">Storyboard to test</param>
    private void Apply(Storyboard sb)
    {
        // Guarding here lets Apply run more than once without adding a second FTB keyframe.
        if (!Analyze(sb)) return;

        // Distinct gives each window only one keyframe, even when several of its properties are
        // animated.
        var windows = sb.Animations
            .Where(a => a.Value.TargetObject is Window)
            .Select(a => a.Value.TargetObject as Window)
            .Distinct()
            .ToArray();

        foreach (var window in windows)
        {
            // Add an FTB keyframe for this window
            var animation = new Keyframe
            {
                TargetObject = window,
                TargetProperty = "FTB",
                KeyFrameType = window.PropertyAttribute<KeyFrameTypeAttribute>(nameof(Window.FTB)).KeyFrameType,
                Value = window.GetValue(nameof(Window.FTB), Operation.DefaultValue),
                KeyTime = TimeSpan.FromMilliseconds(sb.Duration)
            };

            sb.Animations.Add(animation);
        }

        // Completed is called only when keyframes were actually added.
        sb.Completed();
    }
}
