namespace Panther.Core.Devices.Fixers;

using System.Text;
using System.Xml.Linq;

using MvvmCross;

using Panther.Core.Devices.Metadata;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

/// <summary>
/// No longer support identical numbers of windows (exception rule GFX only), reallocate them
/// and fix any storyboards.
/// </summary>
public class AllocateUniqueWindowNumbering
{

    private DeviceConfiguration _c;

    public AllocateUniqueWindowNumbering(DeviceConfiguration configuration)
    {
        _c = configuration;
    }

    public void Apply()
    {
        StringBuilder sb = new StringBuilder();

        // We need edit form your config, not the target system, so you can load your deviceconfig file
        // load the settings and allow repair. So we cant know the true metadata at this time
        // and the kit will fails as it will think you have a layout but saving
        // will be corrupt. So lets be safe two stage deserialise
        DeviceConfigurationSerializer dcs = ObjectCreator.Create<DeviceConfigurationSerializer>((object)null);
        dcs.MetaDataManager = new VPMetaDataManager();

        foreach (Canvas canvasSource in _c.Canvases)
        {
            // Theory is we move the source canvas window to the target canvas if hasnt it at the correct number.
            // If it has it, we are fine. The only windows we cant move are the ones on it now
            foreach (Canvas canvasTarget in _c.Canvases.Where(ct => ct != canvasSource))
            {
                // The free-window pool is rebuilt for every canvas pair, because earlier passes
                // assign windows to canvases and retarget animations, so a window given out
                // earlier is no longer free here.
                var windowsInStoryboardsTargetedAtWindowSource = _c.Storyboards.SelectMany(s => s.Animations.Where(a => a.Value.TargetObject is Window).Select(a => a.Value.TargetObject as Window)).Distinct();
                var emptyLLOTab = _c.Canvases.SelectMany(s => s.WindowList).Distinct().Concat(windowsInStoryboardsTargetedAtWindowSource).Distinct().ToList();
                // A window counts as free only when it is on no canvas's WindowList and no
                // storyboard animation targets it.
                var windowsNotAllocated = _c.Windows.Except(emptyLLOTab).ToList(); // windows we can move as not anywhere

                var windowSource = canvasSource.WindowList.Concat(_c.WindowsInStoryboardsUsedBy(canvasSource)).Distinct(); // source windows
                var windowTarget = canvasTarget.WindowList.Concat(_c.WindowsInStoryboardsUsedBy(canvasTarget)).Distinct(); // target windows

                // ToList takes a snapshot of the duplicates first, because the loop body removes
                // entries from canvasTarget.WindowList.
                foreach (Window duplicateWindow in windowSource.Intersect(windowTarget).ToList())
                {
                    // free window
                    var availableWindow = windowsNotAllocated.FirstOrDefault(w => w.Canvas == Canvas.NoCanvas);

                    // get each storyboard, find the references (if any) used by our source window
                    var storyboards = _c.Storyboards.Where(s => s.Canvas == canvasTarget).ToList();
                    var windowInStoryboard =  storyboards.SelectMany(s => s.Animations.Where(a => a.Value.TargetObject == duplicateWindow)).ToList();

                    // A free window is used only while the target canvas is below
                    // MaxWindowsOnCanvas. Otherwise the duplicate is dropped from the target
                    // canvas.
                    if (availableWindow is not null && canvasTarget.WindowList.Count < _c.SystemSettings.MaxWindowsOnCanvas)
                    {
                        XElement neww = new XElement("Window");
                        // The duplicate is copied into the free window by a serialise/deserialise
                        // round trip through XML, so the free window keeps its own number and only
                        // the alias changes.
                        duplicateWindow.Serialise(neww, dcs);
                        string suffix = "_R" + availableWindow.Number;
                        var nameAttrib = neww.Attribute("Alias");
                        var fullAttrib = neww.Attribute("FullName");
                        // When the alias holds DeviceModel.NULL, the full name is used as the base
                        // for the new alias.
                        string nameValue = (nameAttrib.Value == DeviceModel.NULL ? fullAttrib.Value : nameAttrib.Value);
                        // Keeps the new alias within 19 characters, suffix included. For example,
                        // window number 12 gives suffix "_R12" (4 characters), so at most 15
                        // characters of the old name are kept, and a shorter name is kept whole.
                        string subString = nameValue.Substring(0, Math.Min(19 - suffix.Length, nameValue.Length));
                        nameAttrib.Value = subString + suffix;
                        neww.Attribute("FullName").Remove(); // remove so they are preserved to the class (was to load from device not us)
                        availableWindow.Deserialise(neww, dcs, this);
                        // Only the target canvas gives up the duplicate. The source canvas keeps
                        // the original window.
                        canvasTarget.WindowList.Remove(duplicateWindow);
                        canvasTarget.WindowList.Add(availableWindow);

                        // move all the storyboard references as well, as this source window is no longer the "target"
                        // since we moved it
                        foreach (var a in windowInStoryboard)
                        {
                            // Only animations in storyboards whose Canvas is canvasTarget are
                            // moved, which matches the window swap on that canvas alone.
                            a.Value.TargetObject = availableWindow;
                        }

                        sb.AppendLine($"Renamed <Bold>[{duplicateWindow.Number}] {duplicateWindow.Alias}</Bold> to <Bold>[{availableWindow.Number}] {availableWindow.Alias}</Bold> on {canvasTarget.FullName}");
                    }
                    else
                    {
                        sb.AppendLine($"Removed {duplicateWindow.FullName} as no more resources are available.");
                        canvasTarget.WindowList.Remove(duplicateWindow);
                        foreach (var s in storyboards)
                        {
                            // Completed is called only on storyboards that actually lost an
                            // animation.
                            if (s.TryRemoveAnimationsWith(duplicateWindow))
                                s.Completed();
                        }
                    }
                }
            }
        }

        // The dialog appears only when at least one rename or removal was recorded.
        if (sb.Length != 0)
        {
            sb.Insert(0, "We found <Italic>duplicate window numbers</Italic> used in your configuration. This is no longer supported\n" +
                "so we have reallocated windows to make them unique.\n" +
                "\n" +
                "Report of allocations:                      [N] = Window number\n" +
                "\n");

            sb.Append("\n" +
                "If connected, select <Bold>Take</Bold> from the Editor, then manually check each preset by\n" +
                "editing, if required adjust windows, and then save.");
            Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync($"Duplicate windows found", sb.ToString(), MessageDialogOptions.Affirmative, new DialogSettings
            {
                AffirmativeButtonText = "Dismiss",
            });
        }
    }
}
