/*
 * Handles time settings and their NTP sub-settings at order 500. Saving happens only when a
 * real-time clock is reported present. Loading tolerates files without TimeSettings and moves a
 * top-level IPAddress attribute into the NTP element before both objects deserialise, which edits
 * the incoming XML in place.
 */
using Panther.Core.Model;
using Panther.Core.Services;
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    public class TimeSettingsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 500;
        public override int DeserialiseOrder => 500;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            // The `is true` pattern also treats a nullable value of null as false. In that case no
            // TimeSettings element is written, and a later load then leaves the time settings as
            // they were.
            if (this.Configuration.TimeSettings.IsRtcPresent is true)
            {
                var xTimeSettings = xParent.CreateAndAddWithPrefix("TimeSettings");
                var xNtp = xTimeSettings.CreateAndAddWithPrefix("NTP");
                this.Configuration.TimeSettings.Serialise(xTimeSettings, this.SerializerManager);
                this.Configuration.TimeSettings.NtpSettings.Serialise(xNtp, this.SerializerManager);

            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var xTimeSettings = xParent.ElementWithPrefix("TimeSettings");
            if (xTimeSettings is null)
            {
                return;
            }
            
            // Older files may have no NTP element under TimeSettings; one is created so the
            // old address can be moved into it.
            var ntp = xTimeSettings.ElementWithPrefix("NTP") ?? xTimeSettings.CreateAndAddWithPrefix("NTP");
            var ntpIPAddress = ntp.Attribute("IPAddress");

            //  Put the old Time IP Address into the NTP node if it is required
            var timeIPAddress = xTimeSettings.Attribute("IPAddress");
            // Example: with <TimeSettings IPAddress="x"/> and no NTP element, an NTP child is
            // created, receives IPAddress="x", and the original attribute is deleted. If NTP
            // already has IPAddress, the top-level attribute stays and the NTP value wins.
            if (ntpIPAddress is null && timeIPAddress is not null)
            {
                // LINQ to XML copies an attribute that already has a parent, so the original must
                // still be removed by the next line.
                ntp.Add(timeIPAddress);
                timeIPAddress.Remove();
            }
            
            this.Configuration.TimeSettings.Deserialise(xTimeSettings, this.SerializerManager);
            this.Configuration.TimeSettings.NtpSettings.Deserialise(ntp, this.SerializerManager);
        }
    }
}
