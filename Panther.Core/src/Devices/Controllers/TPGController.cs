/*
 * Mirrors the device's TPG resources in the configuration's TPG collection. A pull clears the
 * local collection and reads the list from Resources.TPG. For each line that yields a TPG number,
 * it builds a new model and fills it either by a separate read of that item or from the data
 * already on the list line. A push writes every TPG in the collection through Device.PutObject.
 */
using Panther.Core.Messaging.Messages;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Panther.Core.Devices.Controllers
{
	/// <summary>
	/// Class which provides methods getting and setting TPG items.
	/// </summary>
	public class TPGController : PushPullController, ITPGController
	{
		public override int PullOrder => 450;
		public override int PushOrder => 450;

		protected override Task OnPullAsync()
		{
			return GetAsync();
		}

		protected override async Task OnPushAsync()
		{
			await PutAsync();
		}

		public async Task GetAsync()
		{
			// Clearing first drops TPGs that no longer appear in the device's list. If a later
			// read throws, the collection keeps only the items added before the failure.
			Device.Configuration.Resources.TPGs.Clear();
			IMessage m = await MessageProcessor.SendAsync(new CommandMessage() { CommandText = "Resources.TPG" });
			foreach (string line in m.Response)
			{
				if (Device.TryGetItemNumber(line, "TPG", out int tpgNumber))
				{
					// A line containing Model.TPG.MoreData triggers a separate read of that TPG;
					// otherwise the model is filled through LazyLoad.
					Model.TPG t = await GetAsync(tpgNumber, line.Contains(Model.TPG.MoreData));
					Device.Configuration.Resources.TPGs.Add(t);
				}
			}
		}

		public async Task<Model.TPG> GetAsync(int number, bool fullRead)
		{
			Model.TPG t = ModelBuilder.Create<Model.TPG>(new { Device.Configuration, number });

			XElement xml;
			if (fullRead)
			{
				IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = string.Format(Model.TPG.NameFormat, number) });
				xml = Device.MakeXElement("TPG", m);
			}
			else
			{
				xml = t.LazyLoad(Device);
			}
			t.Deserialise(xml, Device, Device.Configuration);
			return t;
		}

		public async Task PutAsync(bool autoAccept = false)
		{
			foreach (Model.TPG t in Device.Configuration.Resources.TPGs)
			{
				await PutAsync(t,autoAccept);
			}
		}

		/// <summary>
		/// Put for TPG. 
		/// Sets remote Tpg with same number to match model.
		/// </summary>
		/// <param name="item">The model of the Tpg to set.</param>
		/// <returns>awaitable Task</returns>
		public Task PutAsync(Model.TPG item, bool autoAccept=false)
		{
			return Device.PutObject(item, autoAccept);
		}
	}
}
