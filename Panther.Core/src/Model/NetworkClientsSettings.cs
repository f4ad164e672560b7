/*
 * Models the unit's network client settings as a DeviceModel whose one child, the FTP client
 * settings, is created in the constructor. The child property is XmlIgnore, so DeepCopy
 * round-trips the parent through XmlSerializer and then copies the child itself. AcceptChanges and
 * HasChanges forward to the child, so its edits count as edits of the parent. Alias and FullName
 * are overridden only to add XmlIgnore, so a copy gets its FullName from its own constructor.
 */
using System.IO;
using System.Xml.Serialization;
using Panther.Core.Providers;

namespace Panther.Core.Model
{
    /// <summary>
    /// The unit's network clients ("System.Clients"); the FTP client settings are a child model.
    /// </summary>
    public class NetworkClientsSettings : DeviceModel
    {
        public NetworkClientsSettings()
        {
            FullName = "System.Clients";
            FtpClientSettings = ObjectCreator.Create<FtpClientSettings>();
        }

        protected override void OnClosed()
        {
            // Once this runs, AcceptChanges, HasChanges and DeepCopy all dereference
            // FtpClientSettings, so they must not be called on a closed model.
            FtpClientSettings = null;
            base.OnClosed();
        }

        /// <summary>
        /// FtpClientSettings is XmlIgnore, so it is copied on its own.
        /// </summary>
        public NetworkClientsSettings DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(NetworkClientsSettings));
            NetworkClientsSettings copy;
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                // Rewinds the stream so Deserialize reads everything that was just written.
                ms.Position = 0;
                copy = (NetworkClientsSettings)serializer.Deserialize(ms);
            }
            // The serializer skipped the child, so the copy's constructor-made child is replaced
            // with a deep copy of this one.
            copy.FtpClientSettings = FtpClientSettings.DeepCopy();
            return copy;
        }

        [XmlIgnore]
        public override string Alias { get => base.Alias; set => base.Alias = value; }

        [XmlIgnore]
        public override string FullName { get => base.FullName; set => base.FullName = value; }

        [XmlIgnore]
        public FtpClientSettings FtpClientSettings { get; private set; }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            FtpClientSettings.AcceptChanges();
        }

        public override bool HasChanges() => base.HasChanges() || FtpClientSettings.HasChanges();
    }
}
