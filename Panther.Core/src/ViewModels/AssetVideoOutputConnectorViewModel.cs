/*
 * Places a video output connector's viewport on the canvas by publishing a
 * ViewportAddToCanvasMessage. It also opens equipment-display and packaged-output dialogs built by
 * ObjectCreator around Item, and disposes each dialog view model once its content dialog returns.
 */
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Equipment;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels;

/// <summary>
/// View model for managing assets.
/// </summary>
public class AssetVideoOutputConnectorViewModel : AssetViewportViewModel<VideoOutputConnector>
{
    public override void AddViewportToCanvas(object location)
    {
        // A location that is not a PortablePoint is passed on as null.
        Messenger?.Publish(new ViewportAddToCanvasMessage(this, Item, location as PortablePoint));
    }

    #region Commands
    [WCCommand("ChooseEquipment", null)]
    public async void ChooseEquipment()
    {
        using (var mpdvm = ObjectCreator.CreateAndStart<EquipmentDisplaySelectionDialogViewModel>(Item))
        {
            await InteractionService.ShowContentDialogAsync(mpdvm);
        }
    }

    [WCCommand("ManagePackageOutput", null)]
    public async Task ManagePackageOutput()
    {
        try
        {
            UsageReporting.ReportUsage("EditorItem_ManagePackageOutput", Item?.FullName ?? "");
            // The packaged-output dialog also gets Layout, which is only set by Create; any
            // exception raised while opening it is caught and ignored.
            using (var vm = ObjectCreator.CreateAndStart<ManagePackagedOutputDialogViewModel>(new { channel = Item, layout = Layout }))
            {
                await InteractionService.ShowContentDialogAsync(vm);
            }
        }
        catch
        {

        }
    }

    #endregion
}
