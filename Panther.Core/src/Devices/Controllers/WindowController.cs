/*
 * Keeps the device's window list in step with the hardware. A pull clears the configuration's
 * windows and rebuilds them from a "Windows" read, loading each numbered entry either with a full
 * read or lazily. A push writes every window back with force.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers;

/// <summary>
/// Controller that provides access to the window data.
/// </summary>
/// <seealso cref="PushPullController" />
/// <seealso cref="IWindowController" />
public class WindowController : PushPullController, IWindowController
{
	/// <inheritdoc />
	public override int PullOrder => 600;

	/// <inheritdoc />
	public override int PushOrder => 600;

	/// <inheritdoc />
	protected override async Task OnPullAsync()
	{
		await GetAsync();
	}

	/// <inheritdoc />
	protected override async Task OnPushAsync()
	{
		await PutAsync();
	}

	/// <inheritdoc />
	public async Task PutAsync()
	{
		// Windows with no canvas are written in a first pass and the rest in a second, so each
		// window is written exactly once.
		foreach (var window in Device.Configuration.Windows.Where(w => w.Canvas == Canvas.NoCanvas))
		{
			await PutAsync(window);
		}

		foreach (var window in Device.Configuration.Windows.Where(w => w.Canvas != Canvas.NoCanvas))
		{
			await PutAsync(window);
		}
	}

	/// <inheritdoc />
	public Task PutAsync(Window item)
	{
		return Device.PutObject(item, force: true);
	}

	/// <inheritdoc />
	public async Task GetAsync()
	{
		// Clearing first makes a pull replace the list rather than merge into it, and leaves it
		// empty if the read throws.
		Device.Configuration.Windows.Clear();
		var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "Windows" }, true);

		foreach (var command in response.Response)
		{
			if (Device.TryGetItemNumber(command, "Window", out var index))
			{
				// Only entries containing DeviceModel.MoreData get a full read; the others are
				// lazily loaded.
				var item = await GetAsync(index, command.Contains(DeviceModel.MoreData));
				Device.Configuration.Windows.Add(item);
			}
		}
	}

	/// <inheritdoc />
	public async Task<Window> GetAsync(int number, bool fullRead)
	{
		// Always get the full number.
		var item = Device.Configuration.Variant.CreateWindow(number, true);
		XElement data;

		if (fullRead)
		{
			var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = string.Format(Window.NameFormat, number) }, true);
			data = Device.MakeXElement("Window", response);
		}
		else
		{
			data = item.LazyLoad(Device);
		}

		item.Deserialise(data, Device, Device.Configuration);

		return item;
	}
}
