using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

namespace Panther.Core.Devices.Controllers
{
	public class InputMapsController : PushPullController, IInputMapsController
	{
		public override int PullOrder => 550;
		public override int PushOrder => 550;

		protected override async Task OnPullAsync()
		{
			await GetAsync();
		}

		protected override async Task OnPushAsync()
		{
			await PutAsync();
		}

		public async Task PutAsync()
		{
			// Only inputs that are window sources carry input maps, so other inputs are skipped.
			IEnumerable<Model.WindowSourceVideoInputConnector> vis = Device.Configuration.AllVideoInputs.OfType<Model.WindowSourceVideoInputConnector>();

			foreach (Model.WindowSourceVideoInputConnector input in vis)
			{
				IEnumerable<Model.InputMap> enumerable = input.InputMaps.AsEnumerable();
				// In Null mode the device maps are cleared and rebuilt, so only valid maps are
				// written back; in other modes every map is put in place.
				if (Device.SynchronizationMode == SynchronizationMode.SyncAll)
				{
					// For performance purposes clear the remote collection then restore it
					// with the local collection. Doing it this way limits it to 
					// an O(2N) complexity rather than an O(N^2) complexity.
					await MessageProcessor.SendAsync(new CommandMessage
					{
						CommandText = input.FullName + ".Maps.ClearMaps()"
					});
					// Invalid maps are left out after the clear, so they end up absent on the
					// device.
					enumerable = input.InputMaps.Where(om => om.IsValid);
				}
				foreach (Model.InputMap im in enumerable)
				{
					await PutAsync(im);
				}
			}
		}

		/// <summary>
		/// Send changeable values of a input map to Device to match model.
		/// Assumes that the InputMap already exists.
		/// </summary>
		/// <param name="item">The InputMap to match.</param>
		public Task PutAsync(Model.InputMap item)
		{
			return Device.PutObject(item);
		}

		/// <summary>
		/// Gets the collection of InputMaps from Device and updates the
		/// model with respect to the collection.
		/// </summary>
		/// <returns></returns>
		private async Task GetAsync()
		{
			IEnumerable<Model.WindowSourceVideoInputConnector> vis = Device.Configuration.AllVideoInputs.OfType<Model.WindowSourceVideoInputConnector>();

			foreach (Model.WindowSourceVideoInputConnector input in vis)
			{
				// Maps are reset to defaults before reading so numbers missing from the reply do
				// not keep stale values.
				input.InputMaps.RevertToDefaults();
				IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = input.FullName + ".Maps" });

				// ToDictionary throws if two local maps share a Number.
				Dictionary<int, Model.InputMap> hsMaps = input.InputMaps.ToDictionary(m => m.Number);

				foreach (string line in m.Response)
				{
					// Lines whose map number has no local map are ignored rather than added.
					if (Device.TryGetItemNumber(line, "Map", out int mapNumber) && hsMaps.TryGetValue(mapNumber, out Model.InputMap? im))
					{
						await GetAsync(im, line.Contains(Model.InputMap.MoreData));
					}
				}
			}
		}

		/// <summary>
		/// Gets information on a InputMap from Device.
		/// </summary>
		/// <param name="item">The InputMap to populate.</param>
		/// <param name="fullRead">
		/// True to read the entire XML from the device, or false to just read 
		/// what was included when list was sent.</param>
		/// <returns></returns>
		public async Task GetAsync(Model.InputMap item, bool fullRead)
		{
			XElement xml;
			if (fullRead)
			{
				IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = item.FullName });
				xml = Device.MakeXElement("Map", m);
			}
			else
			{
				xml = item.LazyLoad(Device);
			}

			// There are occasions where the Multiviewer map doesn't return a
			// FullName attribute. For example when we get a full XML by sending a 
			// read message to //<Device>/DisplayPorts/MonitorIn1/Maps rather than
			// //<Device>/DisplayPorts/MonitorIn1/Maps/Map1.
			if (xml.Attribute("FullName") == null)
			{
				// The caller's FullName is added so Deserialise can still find which map the
				// element belongs to.
				xml.Add(new XAttribute("FullName", item.FullName));
			}

			item.Deserialise(xml, Device, Device.Configuration);
		}
	}
}
