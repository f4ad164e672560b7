using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

namespace Panther.Core.Devices.Controllers
{
	public class OutputMapsController : PushPullController, IOutputMapsController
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

		/// <summary>
		/// Put methods for OutputMaps.
		/// Sets remote OutputMap with same number to match model.
		/// </summary>
		public async Task PutAsync()
		{
			// Unlike inputs, every video output is included, whatever its type.
			IEnumerable<Model.VideoOutputConnector> vos = Device.Configuration.AllVideoOutputs;

			foreach (Model.VideoOutputConnector output in vos)
			{
				IEnumerable<Model.OutputMap> enumerable = output.OutputMaps.AsEnumerable();
				if (Device.SynchronizationMode == SynchronizationMode.SyncAll)
				{
					// For performance purposes clear the remote collection then restore it
					// with the local collection. Doing it this way limits it to 
					// an O(2N) complexity rather than an O(N^2) complexity.
					await MessageProcessor.SendAsync(new CommandMessage
					{
						CommandText = output.FullName + ".Maps.ClearMaps()"
					});
					// Maps that are invalid but placed on a layout are still written, so layout
					// references survive the clear.
					enumerable = output.OutputMaps.Where(om => om.IsValid || om.IsOnLayout);
				}
				foreach (Model.OutputMap om in enumerable)
				{
					await PutAsync(om);
				}
			}
		}

		public Task PutAsync(Model.OutputMap item)
		{
			return Device.PutObject(item);
		}

		private async Task GetAsync()
		{
			IEnumerable<Model.VideoOutputConnector> vos = Device.Configuration.AllVideoOutputs;

			foreach (Model.VideoOutputConnector output in vos)
			{
				// Maps are reset to defaults before reading so numbers missing from the reply do
				// not keep stale values.
				output.OutputMaps.RevertToDefaults();
				IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = output.FullName + ".Maps" });

				// ToDictionary throws if two local maps share a Number.
				Dictionary<int, Model.OutputMap> hsMaps = output.OutputMaps.ToDictionary(m => m.Number);

				foreach (string line in m.Response)
				{
					// Lines whose map number has no local map are ignored rather than added.
					if (Device.TryGetItemNumber(line, "Map", out int mapNumber) && hsMaps.TryGetValue(mapNumber, out Model.OutputMap? om))
					{
						await GetAsync(om, line.Contains(Model.OutputMap.MoreData));
					}
				}
			}
		}

		/// <summary>
		/// Gets information on a Map from Device.
		/// </summary>
		/// <param name="item">The Map to populate.</param>
		/// <param name="fullRead">
		/// True to read the entire XML from the device, or false to just read 
		/// what was included when list was sent.</param>
		/// <returns></returns>
		public async Task GetAsync(Model.OutputMap item, bool fullRead)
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
			// read message to //<Device>/DisplayPorts/MonitorOut1/Maps rather than
			// //<Device>/DisplayPorts/MonitorOut1/Maps/Map1.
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
