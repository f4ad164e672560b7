/*
 * Mirrors the device's EDID files into Device.Configuration.Resources.Edids and issues install and
 * remove commands. A pull at order 440 clears the local list and reads the EDID menu. For each
 * entry whose key carries an "EDID." name, it reads that file separately and deserialises it into
 * a new Edid model tagged with its file name. Install upper-cases the file name and turns a
 * faulted or errored reply into EdidInstallException.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Panther.Core.DependencyInjection;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    public class EdidController : PushPullController, IEdidController
    {
        public override int PullOrder => 440;

        public override int PushOrder => 440;

        protected override Task OnPullAsync()
        {
            return GetAsync();
        }
        public async Task GetAsync()
        {
            // Because the list is cleared first, a read that fails part-way leaves only the EDIDs
            // fetched before the failure.
            Device.Configuration.Resources.Edids.Clear();
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "EDID" }, true);
            foreach (var entry in response.Response)
            {
                if (TryGetEdidFileName(entry, "EDID.", out var edidFileName))
                {
                    var edid = await GetAsync(edidFileName);
                    Device.Configuration.Resources.Edids.Add(edid);
                }
            }
        }

        /// <summary>
        /// The entry must first parse as a menu key/value pair. The name is the run of word
        /// characters after the prefix, so the key "EDID.Custom1" yields "Custom1". Entries that do
        /// not parse or match return false with an empty name.
        /// </summary>
        private bool TryGetEdidFileName(string response, string prefix, out string edidFileName)
        {
            edidFileName = "";
            if (response.TryExtractMenuValue(out var key, out _))
            {
                var match = Regex.Match(key, $"{prefix}(?<NAME>\\w+)");
                if (match.Success)
                {
                    edidFileName = match.Groups["NAME"].Value;
                    return true;
                }
            }
            return false;
        }

        public async Task<Edid> GetAsync(string edidFileName)
        {
            var commandText = string.Format(Edid.NameFormat, edidFileName);
            var response = await MessageProcessor.SendAsync(new ReadMessage { CommandText = commandText }, true);
            var edid = ModelBuilder.Create<Edid>(new { Device.Configuration });
            var element = Device.MakeXElement("EDID", response);
            // The file name is not taken from the reply, so it is attached to the element as an
            // EdidFileName attribute before deserialising.
            element.Add(new XAttribute("EdidFileName", edidFileName));
            edid.Deserialise(element, Device, Device.Configuration);
            return edid;
        }

        public async Task RemoveAsync(Edid edid)
        {
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = edid.FullName + ".RemoveFile()" }, true);
        }

        /// <summary>
        /// Performs a full reload, the same as a pull.
        /// </summary>
        public async Task UpdateEdidsAsync()
        {
            await GetAsync();
        }

        public async Task InstallEdidAsync(string edidFileName)
        {
            var response = await MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.EdidUtils.InstallEdid(\"" + edidFileName.ToUpperInvariant() + "\")" }, true);
            // Faulted is checked before errors, so a faulted reply always yields the fixed
            // validation message with error code 0, which ToString prints without a code.
            if(response.ResponseCode == ResponseCode.Faulted)
            {
                throw new EdidInstallException("Validation failed. Not a valid EDID.");
            }

            if (response.HasErrors)
            {
                throw new EdidInstallException(response.Errors.First().Description, response.Errors.First().Code);
            }
        }

        public async Task RemoveAllUserEdids()
        {
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.EdidUtils.RemoveUserEdids()" }, true);
        }
    }
}
