/*
 * Keeps seven observable lists of device resources and writes five of them as XML sections. It
 * rebuilds those same five from XML by creating each item through Configuration.ModelBuilder and
 * keeping its events off until it sits in its list. Configuration has to be set before loading or
 * before VideoOutputResolutions is read, because both use it. OnDeserialise adds to the lists as
 * they are and does not empty them first. After OnClosed every list property is null.
 */
using System.Linq;
using System.Xml.Linq;
using Panther.Core.Devices;
using Panther.Core.Labels.Model;

namespace Panther.Core.Model
{
    /// <summary>
    /// Holds the device's resource lists and reads and writes them as XML sections.
    /// </summary>
    public class DeviceResources : DeviceModel
    {
        public DeviceResources()
        {
        }

        /// <summary>
        /// Each list is created with the object and is replaced only by OnClosed, which sets it to
        /// null.
        /// </summary>
        public ObservableNotifiableCollection<Resolution> Resolutions { get; private set; } = new ObservableNotifiableCollection<Resolution>();
        public ObservableNotifiableCollection<IPStream> IPStreams { get; private set; } = new ObservableNotifiableCollection<IPStream>();
        public ObservableNotifiableCollection<Playlist> Playlists { get; private set; } = new ObservableNotifiableCollection<Playlist>();
        public ObservableNotifiableCollection<Font> Fonts { get; private set; } = new ObservableNotifiableCollection<Font>();
        public ObservableNotifiableCollection<Edid> Edids { get; private set; } = new ObservableNotifiableCollection<Edid>();
        public ObservableNotifiableCollection<TPG> TPGs { get; private set; } = new ObservableNotifiableCollection<TPG>();
        public ObservableNotifiableCollection<StillImage> StillImages { get; private set; } = new ObservableNotifiableCollection<StillImage>();

        /// <summary>
        /// The filter comes from Configuration.Variant and is applied again on every enumeration,
        /// so later changes to Resolutions show up without a refresh.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Resolution> VideoOutputResolutions =>
            Resolutions.Where(Configuration.Variant.VideoOutputResolutionsSupportedFilter);

        /// <summary>
        /// Only resolutions and IP streams have their changes accepted along with this object.
        /// </summary>
        public override void AcceptChanges()
        {
            base.AcceptChanges();
            foreach (var resolution in Resolutions)
            {
                resolution.AcceptChanges();
            }

            foreach (var stream in IPStreams)
            {
                stream.AcceptChanges();
            }
        }

        /// <summary>
        /// Lists are emptied and dropped on close, so any use afterwards fails.
        /// </summary>
        protected override void OnClosed()
        {
            // base.OnClosed runs only after all seven lists are gone.
            Resolutions.Clear();
            Resolutions = null;
            IPStreams.Clear();
            IPStreams = null;
            Playlists.Clear();
            Playlists = null;
            Fonts.Clear();
            Fonts = null;
            Edids.Clear();
            Edids = null;
            TPGs.Clear();
            TPGs = null;
            StillImages.Clear();
            StillImages = null;
            base.OnClosed();
        }

        #region Serialisation

        /// <summary>
        /// Edids and StillImages are not written by this method.
        /// </summary>
        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            // Element names contain a dot; XName.Get accepts them as local names.
            var rezz = new XElement(XName.Get("Resources.Resolutions"));
            // The section element is written even when the list is empty, so OnDeserialise, which
            // needs the resolutions section, can still read the output.
            node.Add(rezz);
            foreach (var resolution in Resolutions)
            {
                var rez = new XElement(XName.Get("Resolution"));
                rezz.Add(rez);
                // Each item fills in the child element it is given; the element is attached to its
                // section first.
                resolution.OnSerialise(rez, manager);
            }

            // IP streams are written as "Stream" elements, but loading reads every child of a
            // section whatever its name.
            var iPStreams = new XElement(XName.Get("Resources.IPStreams"));
            node.Add(iPStreams);
            foreach (var stream in IPStreams)
            {
                var s = new XElement(XName.Get("Stream"));
                iPStreams.Add(s);
                stream.OnSerialise(s, manager);
            }

            var playlists = new XElement(XName.Get("Resources.Playlists"));
            node.Add(playlists);
            foreach (var playlist in Playlists)
            {
                var s = new XElement(XName.Get("Playlist"));
                playlists.Add(s);
                playlist.OnSerialise(s, manager);
            }

            var fonts = new XElement(XName.Get("Resources.Fonts"));
            node.Add(fonts);
            foreach (var font in Fonts)
            {
                var s = new XElement(XName.Get("Font"));
                fonts.Add(s);
                font.OnSerialise(s, manager);
            }

            var tpgs = new XElement(XName.Get("Resources.TPGs"));
            node.Add(tpgs);
            foreach (var tpg in TPGs)
            {
                var s = new XElement(XName.Get("TPG"));
                tpgs.Add(s);
                tpg.OnSerialise(s, manager);
            }
        }

        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            // Unlike the other sections, the resolutions section must be present or this throws.
            var res = node.Element(XName.Get("Resources.Resolutions"));
            // Each child element becomes one Resolution in document order. Items are appended
            // after any already in the list.
            foreach (var rezz in res.Elements())
            {
                var rez = Configuration.ModelBuilder.Create<Resolution>();
                // Events stay off while loading so building a list publishes no change messages;
                // they resume once the item is in the list.
                rez.RaiseEvents = false;
                rez.Configuration = Configuration;
                // Resolutions use Deserialise, which ends in OnDeserialised and so ApplyRules; the
                // other resources call OnDeserialise directly.
                rez.Deserialise(rezz, manager);
                Resolutions.Add(rez);
                rez.RaiseEvents = true;
            }

            var streams = node.Element(XName.Get("Resources.IPStreams"));
            // A missing section leaves that list as it was and raises no error; the same holds for
            // playlists and fonts.
            if (streams != null)
            {
                foreach (var xps in streams.Elements())
                {
                    var ips = Configuration.ModelBuilder.Create<IPStream>();
                    ips.RaiseEvents = false;
                    ips.Configuration = Configuration;
                    ips.OnDeserialise(xps, manager);
                    IPStreams.Add(ips);
                    ips.RaiseEvents = true;
                }
            }

            var playLists = node.Element(XName.Get("Resources.Playlists"));
            if (playLists != null)
            {
                foreach (var xpl in playLists.Elements())
                {
                    // Playlist creation passes the configuration and a number of 0 to the builder
                    // as well as setting Configuration afterwards.
                    var pl = Configuration.ModelBuilder.Create<Playlist>(new { configuration = Configuration, number = 0 });
                    pl.RaiseEvents = false;
                    pl.Configuration = Configuration;
                    pl.OnDeserialise(xpl, manager);
                    Playlists.Add(pl);
                    pl.RaiseEvents = true;
                }
            }

            var fonts = node.Element(XName.Get("Resources.Fonts"));
            if (fonts != null)
            {
                foreach (var fnt in fonts.Elements())
                {
                    var font = Configuration.ModelBuilder.Create<Font>();
                    font.RaiseEvents = false;
                    font.Configuration = Configuration;
                    font.OnDeserialise(fnt, manager);
                    Fonts.Add(font);
                    font.RaiseEvents = true;
                }
            }

            var tpgs = node.Element(XName.Get("Resources.TPGs"));
            if (tpgs != null)
            {
                foreach (var xtpg in tpgs.Elements())
                {
                    // Each TPG element is loaded without ApplyRules or OnDeserialised, the same as
                    // every other kind except resolutions.
                    var tpg = Configuration.ModelBuilder.Create<TPG>();
                    tpg.RaiseEvents = false;
                    tpg.Configuration = Configuration;
                    tpg.OnDeserialise(xtpg, manager);
                    TPGs.Add(tpg);
                    tpg.RaiseEvents = true;
                }
            }
            else
            {
                // A file with no TPGs section still gets one default TPG built from the
                // configuration. A section that exists but is empty gives no TPGs at all. The
                // default's RaiseEvents is left as the builder set it.
                var defaultTpg = Configuration.ModelBuilder.Create<TPG>(new { Configuration });
                TPGs.Add(defaultTpg);
            }
        }

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            // Returns a fixed label and not any of the resource contents.
            return "DeviceResources";
        }

        #endregion
    }
}
