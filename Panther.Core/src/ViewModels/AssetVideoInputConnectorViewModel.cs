/*
 * Turns editor commands for a video input connector into canvas messages and dialogs. Adding to
 * the canvas publishes a WindowSourceAddToCanvasMessage through Messenger with the flexible scaler
 * type, and the maps variant differs only in passing true as the last argument. The other commands
 * build a dialog view model with ObjectCreator around Input and show it through
 * InteractionService.
 */
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Equipment;
using Panther.Core.ViewModels.SourceLink;
using System;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels;

/// <summary>
/// View model for managing assets.
/// </summary>
public class AssetVideoInputConnectorViewModel : AssetWindowSourceViewModel<WindowSourceVideoInputConnector>
{
    #region Properties
    public WindowSourceVideoInputConnector Input => ItemT;
    #endregion

    public AssetVideoInputConnectorViewModel()
    {
        
    }

    /// <summary>
    /// Both add commands name this property as their guard; the answer comes from the
    /// configuration's CanAdd check for this input on the current Canvas.
    /// </summary>
    public override bool CanAssignFlexibleWindow => Input.Configuration.ConfigurationInfo.CanAdd(Input, Canvas);

    #region Commands
    [WCCommand("AddFlexibleWindow", nameof(CanAssignFlexibleWindow))]
    public async Task AddFlexibleWindow(object location)
    {
        AddWindowSourceToCanvas(location);
    }

    [WCCommand("AddFlexibleWindowMaps", nameof(CanAssignFlexibleWindow))]
    public async Task AddFlexibleWindowMaps(object location)
    {
        // The location is cast with as, so any value that is not a PortablePoint reaches the
        // message as null.
        Messenger?.Publish(new WindowSourceAddToCanvasMessage(this, Input, location as PortablePoint, WindowScalerType.Flexible, true));
    }

    public override void AddWindowSourceToCanvas(object location)
    {
        Messenger?.Publish(new WindowSourceAddToCanvasMessage(this, Item, location as PortablePoint, WindowScalerType.Flexible, false));
    }

    [WCCommand("ChooseEquipment", null)]
    public async void ChooseEquipment()
    {
        using (var mpdvm = ObjectCreator.CreateAndStart<EquipmentSourceSelectionDialogViewModel>(Input))
        {
            await InteractionService.ShowContentDialogAsync(mpdvm);
        }
    }

    [WCCommand("ManageMaps", null)]
    public async Task ManageMaps()
    {
        try
        {
            // Usage is reported before the dialog opens, with an empty name when Input is null;
            // any exception from here on is caught and dropped, so the command always completes
            // normally.
            UsageReporting.ReportUsage("EditorItem_ManageMaps", Input?.FullName ?? "");
            using (var vm = ObjectCreator.CreateAndStart<ManageInputMapsDialogViewModel>(new { channel = Input }))
            {
                await InteractionService.ShowContentDialogAsync(vm);
            }
        }
        catch
        {

        }
    }

    [WCCommand("ShowSourceLinkDebug", null)]
    public async Task ShowSourceLinkDebug()
    {
        // Card is cast through object to InputCard with as, so the dialog receives a null card
        // when Card is some other type.
        var vm = ObjectCreator.CreateAndStart<SourceLinkDebugViewModel>(new { card = (object)Input.Card as InputCard });
        await InteractionService.ShowContentDialogAsync(vm);
    }

    #endregion
}
