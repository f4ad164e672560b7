/*
 * Finds and repairs storyboards that do not animate every window on their canvas. Analyze works
 * top-down from configuration to canvases to storyboards, setting a missing-windows flag at each
 * level and OR-ing each result into the level above; window flags are cleared per canvas before
 * its storyboards are checked. Apply, for each storyboard with a canvas, renumbers its Zorder
 * keyframes consecutively, opens a gap at each missing window's Zorder and asks the preset manager
 * to add keyframes for that window. ClearAllFlags resets the flags set by Analyze at every level.
 */
using Mvx = MvvmCross.Mvx;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Services;
using System.Linq;
using System.Collections.Generic;
using Panther.Core.Model.Animations;

namespace Panther.Core.Devices.Fixers
{
    public class MissingWindowsInStoryboardAnalyzer
    {
        private IPresetManagerProvider _presetManager;
        private DeviceConfiguration _c;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">Device configuration (the device firmware version will
        /// be examined, and the window and canvas hierarchy within).</param>
        public MissingWindowsInStoryboardAnalyzer(DeviceConfiguration configuration, IPresetManagerProvider presetManagerProvider)
        {
            _c = configuration;
            _presetManager = presetManagerProvider;
        }

        public void ClearAllFlags()
        {
            _c.AreWindowsMissingFromStoryboards = false;
            foreach (var canvas in _c.Canvases)
            {
                canvas.AreWindowsMissingFromStoryboards = false;
            }
            foreach (var storyboard in _c.Storyboards)
            {
                storyboard.HasMissingWindows = false;
            }
            foreach (var window in _c.Windows)
            {
                window.IsMissingFromStoryBoard = false;
            }

        }
        public void ClearWindowsFlag(Canvas canvas)
        {
            var windows = _c.Windows.Where(w => w.Canvas == canvas);

            foreach (var window in windows)
            {
                window.IsMissingFromStoryBoard = false;
            }
        }

            /// <summary>
            /// Analyze the windows in the storyboards.
            /// </summary>
            /// <returns>True if the analysis detected windows missing from storyboards.</returns>
        public bool Analyze()
        {
            _c.AreWindowsMissingFromStoryboards = false;
            foreach (var canvas in _c.Canvases)
            {
                // The compound OR still calls Analyze(canvas) for every canvas, so each canvas's
                // flags are refreshed. The overall flag stays true once any canvas reports missing
                // windows.
                _c.AreWindowsMissingFromStoryboards |= Analyze(canvas);
            }
            return _c.AreWindowsMissingFromStoryboards;
        }

        public bool Analyze(Canvas canvas)
        {
            // Clearing first means a window flagged by an earlier analysis stays flagged only if a
            // storyboard still misses it.
            ClearWindowsFlag(canvas);

            canvas.AreWindowsMissingFromStoryboards = false;
            var storyboards = _c.Storyboards.Where(s => s.Canvas == canvas);
            foreach (var storyboard in storyboards)
            {
                canvas.AreWindowsMissingFromStoryboards |= Analyze(storyboard);
            }
            return canvas.AreWindowsMissingFromStoryboards;
        }

        public bool Analyze(Storyboard sb)
        {
            bool has_look = true;
            // Distinct makes a window animated by several properties count once.
            var animationTargets = sb.Animations.Where(a => a.Value.TargetObject is Window).Select(a => (a.Value.TargetObject as Window)).Distinct();
            // Example: canvas windows A, B and C with animations targeting only A and C leave B
            // missing, so HasMissingWindows becomes true.
            var windowsMissingFromStoryboard = _c.Windows.Where(w => w.Canvas == sb.Canvas).Except(animationTargets);
            sb.HasMissingWindows = windowsMissingFromStoryboard.Any();
            foreach (var window in windowsMissingFromStoryboard)
            {
                // has_look is always true here, so every missing window is flagged. The OR keeps a
                // flag set by one storyboard even when a later storyboard on the same canvas
                // animates that window.
                window.IsMissingFromStoryBoard |= has_look;
            }
            return sb.HasMissingWindows;
        }

        /// <summary>
        /// Logic that is to be applied and when the condition is detected:
        /// 1. List all windows in the storyboard 
        /// 2. Add keyframes to the storyboard for each window of its canvas that it does not animate.
        /// </summary>
        public void Apply()
        {
            foreach (var storyboard in _c.Storyboards.Where(sb => sb.Canvas != Canvas.NoCanvas))
            {
                Apply(storyboard);
            }
        }

        public void Apply(Canvas canvas)
        {
            foreach (var storyboard in _c.Storyboards.Where(sb => sb.Canvas == canvas))
            {
                Apply(storyboard);
            }
        }

        public void Apply(Storyboard sb)
        {
            var canvas = sb.Canvas;
            _ = canvas.WindowList;
            var animatedWindowObjects = sb.Animations.Where(a => a.Value.TargetObject is Window).Select(a => (a.Value.TargetObject as Window)).Distinct();
            // ToList fixes the missing set before keyframes are added, so neither the loop nor the
            // count below is re-evaluated against the changed animations.
            var windowsMissingFromStoryboard = _c.Windows.Where(w => w.Canvas == canvas).Except(animatedWindowObjects).ToList();
            MakeStoryBoardZordersConsecutive(sb);

            foreach (var window in windowsMissingFromStoryboard)
            {
                // Example: consecutive Zorders 0, 1 and 2 with a missing window at Zorder 1 shift
                // the existing 1 and 2 to 2 and 3, leaving 1 unused by existing animations.
                InsertGapAtZOrder(sb, window.Zorder);
                _presetManager.AddKeyframesForWindow(sb, sb.Duration, sb.IsLayoutOnly, window);
            }
            // Completed is called only when keyframes were added.
            if (windowsMissingFromStoryboard.Count > 0)
            {
                sb.Completed();
            }
        }

        private void MakeStoryBoardZordersConsecutive(Storyboard sb)
        {
            // Only the first keyframe of each Zorder animation is read and renumbered, in order of
            // its current value.
            var zorderAnimations = sb.Animations.Where(a => a.Value.TargetProperty == "Zorder").OrderBy(a => (a.Value.Keyframes[0] as IKeyFrame).Value);
            int count = 0;
            foreach (var a in zorderAnimations)
            {
                var kf = a.Value.Keyframes[0] as IKeyFrame;
                var zorder = (int)kf.Value;
                // Example: first-keyframe values 3, 7 and 10 become 0, 1 and 2, keeping their
                // relative order.
                kf.Value = count++;
            }

        }

        private void InsertGapAtZOrder(Storyboard sb, int zorder)
        {
            foreach (var a in sb.Animations.Where(a => a.Value.TargetProperty == "Zorder"))
            {
                var kf = a.Value.Keyframes[0] as IKeyFrame;
                var kfz = (int)kf.Value;
                // Using >= also shifts the animation already at the requested Zorder, so that
                // value is freed.
                if (kfz >= zorder)
                {
                    kf.Value = kfz + 1;
                }
            }
        }
    }
}
