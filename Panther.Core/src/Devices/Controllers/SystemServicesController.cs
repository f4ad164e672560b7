/*
 * Synchronises the device's SNMP service settings between the local configuration and the device.
 * A pull reads the SNMP XML, deserialises it into the configuration and accepts changes so the
 * model starts with nothing pending. A push writes only when the settings report changes. It sends
 * each serialised attribute separately and throws SNMPSettingsFailedException at the first
 * attribute whose reply carries errors.
 */
using Panther.Core.Messaging.Messages;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Panther.Core.Devices.Controllers
{
	public class SystemServicesController : PushPullController, ISystemServicesController
	{
		public override int PullOrder => 240;
		public override int PushOrder => 240;

		protected override async Task OnPullAsync()
		{
			await GetSNMPClientAsync();
		}

		protected override Task OnPushAsync()
		{
			if (Device.Configuration.SystemServicesSettings.HasChanges())
			{
				return PutAsync();
			}
			return base.OnPushAsync();
		}

		private async Task GetSNMPClientAsync()
		{
			IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = "System.Services.SNMP" }, true);
			XElement e = Device.MakeXElement("SNMP", m);

			Device.Configuration.SystemServicesSettings.SNMPSettings.Deserialise(e, Device, Device.Configuration);
			Device.Configuration.SystemServicesSettings.AcceptChanges();
		}

		public async Task PutAsync()
		{
			await PutSNMPSettings(Device.Configuration.SystemServicesSettings.SNMPSettings);
		}

		private async Task PutSNMPSettings(Model.DeviceModel item)
		{
			XElement xItem = new XElement(item.FullName);
			item.Serialise(xItem, Device);
			foreach (XAttribute a in xItem.Attributes())
			{
				// Attributes are sent one at a time, so any attributes before a failing one have
				// already been applied when the exception is thrown.
				IMessage m = await Device.PutAndUpdateProperty(item, a, xItem.Name.ToString());
				if (m.HasErrors)
				{
					throw new SNMPSettingsFailedException(m.Errors);
				}
			}
			// WARNING - Deserialising a collections object results in all collection members being removed.
			item.Deserialise(xItem, Device, Device.Configuration);
			if (Device.SynchronizationMode == SynchronizationMode.SyncAll)
			{
				// Strings are not populated in the deserialisation. Need to manually populate or we can lose the information.
				Device.ReadUpdatableReadOnlyProperties(item);
			}
		}
	}
}
