using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers;

/// <summary>
/// Controller that provides access to the date time settings commands.
/// </summary>
/// <seealso cref="PushPullController" />
/// <seealso cref="ITimeController" />
public class TimeController : PushPullController, ITimeController
{
	/// <inheritdoc />
	public override int PullOrder => 200;

	/// <inheritdoc />
	public override int PushOrder => 200;

	/// <inheritdoc />
	protected override async Task OnPullAsync()
	{
		await GetTimeAsync();
		// Both reads finish before AcceptChanges, so the values just read become the accepted
		// baseline.
		await GetNtpAsync();

		// Force acceptance of all changes as hardware is source of truth.
		Device.Configuration.TimeSettings.AcceptChanges();
	}

	/// <inheritdoc />
	protected override Task OnPushAsync()
	{
		// Only changed settings are written; with no changes the base push runs instead.
		return Device.Configuration.TimeSettings.HasChanges()
			? PutAsync()
			: base.OnPushAsync();
	}

	/// <inheritdoc />
	public async Task UpdateAsync()
	{
		// Only the time is refreshed here; the NTP settings are left as they were.
		await GetTimeAsync();

		// Force acceptance of all changes as hardware is source of truth.
		Device.Configuration.TimeSettings.AcceptChanges();
	}

	/// <inheritdoc />
	public async Task GetTimeAsync()
	{
		var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "System.Time" }, true);
		var data = Device.MakeXElement("Time", response);
		Device.Configuration.TimeSettings.Deserialise(data, Device, Device.Configuration);
	}

	/// <inheritdoc />
	public async Task GetNtpAsync()
	{
		var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "System.Time.NTP" }, true);
		var data = Device.MakeXElement("NTP", response);
		Device.Configuration.TimeSettings.NtpSettings.Deserialise(data, Device, Device.Configuration);
	}

	/// <inheritdoc />
	public async Task PutAsync()
	{
		// When IsRtcPresent is false nothing is written, including the NTP settings.
		if (Device.Configuration.TimeSettings.IsRtcPresent)
		{
			await Device.PutObject(Device.Configuration.TimeSettings, force: true);
			await Device.PutObject(Device.Configuration.TimeSettings.NtpSettings, force: true);
		}
	}
}
