/*
 * Holds connection settings for an EZTV server and a list of EztvChannel models, with discovery
 * switched on or off by the vendor's AllowEztvChannelDiscovery flag. Initialise runs
 * GetChannelList once. RefreshChannelListAsync clears the channel list and runs it again, but only
 * after Initialise. GetChannelList reloads the server address and password from the application
 * settings. GetEztvChannelFromItem maps a server channel item, with its encryption type and key,
 * to an EztvChannel, and ValidateCert accepts a TLS certificate only when there are no SSL policy
 * errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.Services;

namespace Panther.WPF.Services
{
    public class EztvServerService :IEztvServerService
    {
        private MvvmCross.Plugin.Messenger.IMvxMessenger _messenger;
        private IConfigurationService _configurationService;
        private IApplicationService _applicationService;
        private IVendorService _vendorService;
        private bool _initialised;
        private string EztvServerChannelPath { get; set; } = @"channels";
        private uint EztvServerChannelLimit { get; set; } = 1500;
        private string EztvServerChannelTargetUA { get; set; } = @"PC_Mac";
        private string EztvServerChannelFilter { get; set; } = @"dynamic::false|type::IPV4";
        private string EztvServerUsername { get; set; } = @"admin@eztv-internal";

        public EztvServerService(MvvmCross.Plugin.Messenger.IMvxMessenger messenger, IConfigurationService configurationService, IApplicationService applicationService, IVendorService vendorService)
        {
            _messenger = messenger;
            _configurationService = configurationService;
            _applicationService = applicationService;
            _vendorService = vendorService;
            AllEztvChannels = new List<EztvChannel>();
            // The address and password are read here and again on every GetChannelList run, so
            // changed application settings take effect on the next Initialise or refresh.
            EztvServerIpAddress = _applicationService.ApplicationSettings.EztvServerIpAddress;
            EztvServerPassword = _applicationService.ApplicationSettings.EztvServerPassword;
        }

        private string EztvServerIpAddress { get; set; }
        private uint EztvServerChannelOffset { get; set; } = 0;
        private string EztvServerPassword { get; set; }

        public List<EztvChannel> AllEztvChannels { get; }

        /// <summary>
        /// Does nothing when the vendor disallows discovery or after the first call has set
        /// _initialised. GetChannelList is not awaited, but it contains no await, so it has
        /// finished by the time _initialised is set.
        /// </summary>
        public void Initialise()
        {
            if (_vendorService.Vendor.AllowEztvChannelDiscovery is false) return;

            if (_initialised)
            { 
                return;
            }

            GetChannelList().Forget();
            _initialised = true;
        }

        /// <summary>
        /// Returns false when discovery is disallowed or Initialise has not run yet; otherwise the
        /// channel list is emptied before GetChannelList runs, and true is returned.
        /// </summary>
        public async Task<bool> RefreshChannelListAsync()
        {
            if (_vendorService.Vendor.AllowEztvChannelDiscovery is false) return false;
            
            if(_initialised)
            {
                AllEztvChannels.Clear();
                await GetChannelList();
                return true;
            }
            return  false;
        }

        private async Task GetChannelList()
        {
            EztvServerIpAddress = _applicationService.ApplicationSettings.EztvServerIpAddress;
            EztvServerPassword = _applicationService.ApplicationSettings.EztvServerPassword;
        }

        private EztvChannel GetEztvChannelFromItem(EztvServer.Item item)
        {
            EztvChannel tmp = _configurationService.Configuration.ModelBuilder.Create<EztvChannel>(new { _configurationService.Configuration });
            tmp.Name = item.name;
            tmp.Number = item.number;
            tmp.URL = new Uri($@"udp://{item.iPAddress}:{item.port}");
            if (item.encryptionType.Equals(@"bit128"))
            {
                tmp.EncryptionMode = EncryptionMode.aes128;
            }
            else if (item.encryptionType.Equals(@"bit128stb"))
            {
                tmp.EncryptionMode = EncryptionMode.aes128stb;
            }
            else if (item.encryptionType.Equals(@"bit256"))
            {
                tmp.EncryptionMode = EncryptionMode.aes256;
            }

            // Keys are set only for an encrypted channel. A String key is turned into its bytes
            // under Encoding.Default and written as colon-separated hex: "ab" gives 61-62 from
            // BitConverter, then 61:62. A Hex key is copied unchanged. An empty String key or any
            // other key type leaves Key unset.
            if (tmp.EncryptionMode != EncryptionMode.None)
            {
                if (item.encryptionKeyType.Equals(@"String") && item.encryptionKey.Length > 0)
                {
                    string key = BitConverter.ToString(Encoding.Default.GetBytes(item.encryptionKey));
                    key = key.Replace('-', ':');
                    tmp.Key = key;
                }
                else if (item.encryptionKeyType.Equals(@"Hex"))
                {
                    tmp.Key = item.encryptionKey;
                }
            }
            return tmp;
        }

        /// <summary>
        /// Certificate callback that returns true only when SslPolicyErrors is None, so a
        /// certificate with any chain, name or availability error is refused.
        /// </summary>
        private bool ValidateCert(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
