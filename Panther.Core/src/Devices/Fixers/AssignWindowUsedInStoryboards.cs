/*
 * For each canvas, takes the windows the configuration reports as used by that canvas's
 * storyboards and adds any that are neither in the canvas's window list nor assigned to a canvas.
 * Each added window is prepared from its inferred storyboard source and gets one report line.
 * Every canvas's window list is then re-sorted by window number. When at least one window was
 * added, the report, wrapped in a header and closing advice, is shown in a dialog through the
 * interaction service resolved from the MvvmCross IoC container.
 */
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs;
using System.Text;
using Mvx = MvvmCross.Mvx;


namespace Panther.Core.Devices.Fixers
{
    public class AssignWindowUsedInStoryboards
    {
        private DeviceConfiguration _c;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration">Device configuration (the device firmware version will
        /// be examined, and the window and canvas hierarchy within).</param>
        public AssignWindowUsedInStoryboards(DeviceConfiguration configuration)
        {
            _c = configuration;
        }
        /// <summary>
        /// Logic that is to be applied and when the condition is detected.
        /// </summary>
        public void Apply()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var canvas in _c.Canvases)
            {
                var windowsUsedInStoryboards = _c.WindowsInStoryboardsUsedBy(canvas);
                foreach (var window in windowsUsedInStoryboards)
                {
                    // Windows already listed or already placed on some canvas are left alone. A
                    // second run therefore adds nothing, because each window added here is then in
                    // the list.
                    if (canvas.WindowList.Contains(window) == false && window.Canvas == Model.Canvas.NoCanvas)
                    {
                        canvas.WindowList.Add(window);
                        _c.PrepareWindowFromInferredStoryboardSource(window, canvas);
                        sb.AppendLine($"<Bold>{window.Alias} [{window.Number}]</Bold> with source <Bold>{window.Input.FullName}</Bold> on {window.Canvas.FullName}");
                    }
                }
                // Sorting happens for every canvas, including those that gained no window.
                canvas.WindowList.Sort((Window w) => w.Number);
            }

            if (sb.Length > 0)
            {
                // The header is inserted at index 0 after the loop, so it comes before the report
                // lines.
                sb.Insert(0, "We’ve identified windows in presets that are not on their canvas in your configuration. \nThese windows have now been added to the canvas and assigned their inferred source.\n\nReport of assignments:                      [N] = Window number\n\n");
                sb.Append("\nCheck each canvas, load presets to place windows, and if required select window sources,\nthen if connected, select <Bold>Take</Bold> from the Editor.");               
                
                var svc = Mvx.IoCProvider.Resolve<Services.IInteractionService>();
                svc.ShowContentDialogAsync("Unassigned windows used in presets", sb.ToString(), MessageDialogOptions.Affirmative, new DialogSettings()
                {
                    AffirmativeButtonText = "Dismiss"
                });
            }
        }
    }
}
