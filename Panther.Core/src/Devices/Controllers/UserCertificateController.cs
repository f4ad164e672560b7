/*
 * Reads and writes certificate settings and sends certificate and file-transfer commands to the
 * device. A pull reads the current certificate settings and then the user certificate settings,
 * accepting changes only on the user settings. A push writes the user certificate settings through
 * Device.PutObject. The other methods are standalone commands: updating or deleting the user
 * certificate, reading the transfer password, and starting or stopping the FTP service. The FTP
 * methods throw FactoryResetFailedException with the first error's description if the reply has
 * errors. PutAsync writes the time and NTP settings, but only when a real-time clock is present.
 */
using System.Threading.Tasks;
using System.Xml.Linq;
using Panther.Core.Messaging.Messages;
using System.Linq;

namespace Panther.Core.Devices.Controllers
{
	public class UserCertificateController : PushPullController, IUserCertificateController
	{
		public override int PullOrder => 200;
		public override int PushOrder => 200;

		protected override async Task OnPullAsync()
		{
			await GetCurrentCertificateSettingsAsync();
			await GetUserCertificateSettingsAsync();
		}

		protected override Task OnPushAsync()
		{
			return Device.PutObject(Device.Configuration.CertificateSettings.UserCertificateSettings);
		}

		public async Task GetCurrentCertificateSettingsAsync()
		{
			IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = "System.Security.Certificates.Current" });
			XElement xCert = Device.MakeXElement("CurrentCertificate", m);
			Device.Configuration.CertificateSettings.CurrentCertificateSettings.Deserialise(xCert, Device, Device.Configuration);
		}

		public async Task GetUserCertificateSettingsAsync()
		{
			IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = "System.Security.Certificates.User" });
			XElement xCert = Device.MakeXElement("UserCertificate", m);
			Device.Configuration.CertificateSettings.UserCertificateSettings.Deserialise(xCert, Device, Device.Configuration);
			Device.Configuration.CertificateSettings.UserCertificateSettings.AcceptChanges();
		}

		public async Task UpdateUserCertificateAsync()
		{
			await MessageProcessor.SendAsync(new CommandMessage() { CommandText = "System.Security.Certificates.User.UpdateCert()" });
		}

		public async Task RemoveUserCertificateAsync()
		{
			await MessageProcessor.SendAsync(new CommandMessage() { CommandText = "System.Security.Certificates.User.DeleteCert()" });
		}

		public async Task<string> GetEncrpytionKey()
		{
			string property = "TransferPassword";
			IMessage m = await MessageProcessor.SendAsync(new ReadMessage() { CommandText = "System.Security.Certificates.User." + property });
			// The boolean result of TryGetValue is not checked, so the method returns whatever
			// TryGetValue left in the out parameter when the property is missing.
			m.TryGetValue(property, out string transferPassword);
			return transferPassword;
		}

		public async Task StartTftpServiceAsync()
		{
			IMessage m = await MessageProcessor.SendAsync(new StartFTPMessage());
			if (m.HasErrors)
			{
				throw new FactoryResetFailedException(m.Errors.First().Description);
			}
		}

		public async Task StopTftpServiceAsync()
		{
			IMessage m = await MessageProcessor.SendAsync(new StopFTPMessage());
			if (m.HasErrors)
			{
				throw new FactoryResetFailedException(m.Errors.First().Description);
			}
		}

		/// <summary>
		/// Pushes the time settings to the device when a real-time clock is present.
		/// </summary>
		/// <returns></returns>
		public async Task PutAsync()
		{
			if (Device.Configuration.TimeSettings.IsRtcPresent)
			{
				await Device.PutObject(Device.Configuration.TimeSettings);
				await Device.PutObject(Device.Configuration.TimeSettings.NtpSettings);
			}
		}
	}
}
