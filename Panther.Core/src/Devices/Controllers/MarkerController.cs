/*
 * Moves markers between the device and the canvases in the configuration. A pull empties every
 * canvas's marker list and the deleted-marker list, then reads the "Markers" listing. Each
 * numbered marker is fetched, given its canvas's pixel scale and added to that canvas. A push in
 * SyncAll mode first clears the device's markers, then writes deleted markers before all current
 * ones. Pull and push both run at order 2000.
 */
using Panther.Core.Extensions;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.Model.Markers;

namespace Panther.Core.Devices.Controllers;

[Register(typeof(IMarkerController)), Shared]
public class MarkerController : PushPullController, IMarkerController
{
	/// <summary>
	/// The factory builds the concrete marker type named by the MarkerType attribute.
	/// </summary>
	private readonly MarkerFactory
		_markerFactory = new();

    #region  PushPullController Overrides

    public override int PullOrder => 2000;


	public override int PushOrder => 2000;

    protected override async Task OnPullAsync()
    {
        await GetAsync();
    }

    protected override async Task OnPushAsync()
    {
		await PutAsync();
	}

	#endregion


	public async Task PutAsync()
	{
		// In SyncAll mode the device's markers are wiped, so the writes that follow rebuild the
		// full set.
		if (Device.SynchronizationMode == SynchronizationMode.SyncAll)
			await MessageProcessor.SendAsync(new CommandMessage { CommandText = "Markers.ClearMarkers()" });
		// Deleted markers are written first, through the same PutObject call as live markers.
		foreach (var marker in Device.Configuration.DeletedMarkers)
			await PutAsync(marker);
		foreach (var marker in Device.Configuration.AllMarkers)
			await PutAsync(marker);
	}

    public Task PutAsync(Marker item)
    {
        return Device.PutObject(item, false, true);
    }

	public async Task GetAsync()
	{
		//remove all marker in configuration
		Device.Configuration.Canvases.ForEach(c => c.Markers.Clear());
		// Clearing this after a pull keeps markers deleted before the pull from being written
		// again on the next push.
		Device.Configuration.DeletedMarkers.Clear();

		var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "Markers" });

		foreach (var markerResponse in message.Response)
			if (Device.TryGetItemNumber(markerResponse, "Marker", out var number))
			{
				var marker = await GetAsync(number);

                // A null marker type gives no entry here, unlike labels, which keep an empty
                // NotSet slot.
                if (marker != null)
                {
                    // The physical pixel size comes from the canvas the marker was deserialised
                    // into.
                    marker.PhysicalXPixelSize = marker.Canvas.PixelScaleX;
                    marker.PhysicalYPixelSize = marker.Canvas.PixelScaleY;
					marker.Canvas.Markers.Add(marker);
                }
			}
	}

	public async Task<Marker?> GetAsync(int number)
	{
		var message = await MessageProcessor.SendAsync(new ReadMessage
		{
			CommandText = Marker.NameFormat.FormatWith(number)
		});
		var xMarker = Device.MakeXElement("Marker", message);

		// Markers have no lazy path; every one is read in full, and the attribute must be present.
		var markerType = xMarker.Attribute("MarkerType")!.Value;
		if (markerType == DeviceModel.NULL)
			return null;

        var marker = _markerFactory.Create(Device.Configuration.ModelBuilder, markerType, (Device.Configuration, number));
 		marker.Deserialise(xMarker, Device, Device.Configuration);

		return marker;
	}
}
