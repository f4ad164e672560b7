/*
 * Describes a numbered network stream (name, URL, transport and encryption settings) held in the
 * DeviceModel value store and named IPStreams.Stream plus its number. On save, OnSerialised
 * appends the encryption settings to the URL attribute as a fragment, filling an empty key or IV
 * from the configuration's security defaults. On load, OnDeserialised splits that fragment off
 * again and sets URL, EncryptionMode and Key from it. Clear reverts the content properties but
 * keeps Number.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Model.Playlists;
using System;
using System.Diagnostics;
using System.Xml.Linq;

//PubApi
namespace Panther.Core.Model
{
    [DebuggerDisplay("{FullName} {Name} {URL}")]
    //PubApi
    public class IPStream : DeviceModel, IXmlableOverride
    {
        /// <summary>
        /// With Number 3, FullName becomes IPStreams.Stream3.
        /// </summary>
        static public readonly string NameFormat = "IPStreams.Stream{0}";
        //PubApi
        public IPStream()
        {
            // Only Name, Transport and Key get defaults here; URL, IV and EncryptionMode get none
            // in this constructor.
            this.SetValue(string.Empty, "Name", DefaultValue);
            this.SetValue(StreamTransport.Auto, "Transport", DefaultValue);
            this.SetValue(string.Empty, "Key", DefaultValue);
        }

        //PubApi
        public override string FullName
        {
            get
            {
                return string.Format(NameFormat, Number);
            }
        }

        //PubApi
        [SerializationOrder(1)]
        public int Number
        {
            get { return (int)GetValue("Number"); }
            set { SetValueNoTrackUndo(value, "Number"); }
        }

        //PubApi
        public string Name
        {
            get { return (string)GetValue("Name"); }
            set { SetValueNoTrackUndo(value, "Name"); }
        }

        //PubApi
        [PropertyTypeConverter(typeof(UriEscapedStringTypeConverter))]
        public Uri URL
        {
            get { return (Uri)GetValue("URL"); }
            set { SetValueNoTrackUndo(value, "URL"); }
        }

        //PubApi
        public StreamTransport Transport
        {
            get { return (StreamTransport)GetValue("Transport"); }
            set { SetValueNoTrackUndo(value, "Transport"); }
        }

        //PubApi
        public EncryptionMode EncryptionMode
        {
            get { return (EncryptionMode)GetValue("EncryptionMode"); }
            set { SetValueNoTrackUndo(value, "EncryptionMode"); }
        }

        //PubApi
        public string Key
        {
            get { return (string)GetValue("Key"); }
            set { SetValueNoTrackUndo(value, "Key"); }
        }

        //PubApi
        public string IV
        {
            get { return (string)GetValue("IV"); }
            set { SetValueNoTrackUndo(value, "IV"); }
        }

        /// <summary>
        /// Number is left out, so a cleared stream keeps its position and FullName.
        /// </summary>
        public void Clear()
        {
            RevertToDefaults("Name", false);
            RevertToDefaults("URL", false);
            RevertToDefaults("Transport", false);
            RevertToDefaults("Key", false);
            RevertToDefaults("IV", false);
            RevertToDefaults("EncryptionMode", false);
        }

        #region Serialization

        public override void OnSerialised(XElement node, ISerializeManager manager)
        {
            // The base runs first, so any URL attribute it wrote is already on the node to be
            // extended below.
            base.OnSerialised(node, manager);

            //
            //  Add Defaults from security...
            //

            string mod = "";
            // With encryption on, the settings go on the URL as a fragment; an empty Key falls
            // back to the security default, and so does an empty IV.
            if (EncryptionMode != EncryptionMode.None)
            {
                // Configuration and its security defaults must be set whenever encryption is on.
                var security = Configuration.Security.DefaultSettings;
                var key = string.IsNullOrEmpty(Key) ? security.MpegtsKey : Key;
                var iv = string.IsNullOrEmpty(IV) ? security.MpegtsIV : IV;
                // With Key k1 and an empty IV, mod becomes #aesmode= followed by the mode name,
                // then /aeskey=k1/aesiv= followed by the security default IV.
                mod = $"#aesmode={EncryptionMode}/aeskey={key}/aesiv={iv}";
            }

            //
            //  Update/Create the Url...
            //

            var urlAttr = node.Attribute("URL");
            if (urlAttr != null)
            {
                var url = urlAttr.Value;
                // The fragment and a trailing space are appended; with encryption off mod is
                // empty, so only the space is added.
                urlAttr.Value = url + mod + " ";
            }
            else if (HasChanged("EncryptionMode") || HasChanged("Key"))
            {
                // When no URL attribute was written, one is added only if EncryptionMode or Key
                // changed; a null URL interpolates as empty, leaving just the fragment and the
                // space.
                node.Add(new XAttribute("URL", $"{URL}{mod} "));
            }
        }

        public override void OnDeserialised(XElement node, ISerializeManager manager, params object[] parameters)
        {
            // The base loads first, so the values set below replace what it loaded for URL,
            // EncryptionMode and Key.
            base.OnDeserialised(node, manager, parameters);

            var url = node.Attribute("URL");
            // Only URLs containing #aesmode are split. The raw URL is everything before the last
            // #aesmode, so a value of the form address#aesmode=… gives back just the address.
            if (url != null && !string.IsNullOrEmpty(url.Value) && url.Value.Contains("#aesmode"))
            {
                //
                //  Get the raw..
                //

                var rawUrl = url.Value.Substring(0, url.Value.LastIndexOf("#aesmode"));

                //
                //  Get mods..
                //

                var mods = ActiveQueueItemFactory.GetEncryptionsSettings(url.Value.TrimEnd().TrimEnd());

                //
                //  Use the raw and parts from the Url attribute..
                //
                SetPropertyFromString("URL", rawUrl, false);
                SetPropertyFromString("EncryptionMode", mods["aesmode"], false);
                SetPropertyFromString("Key", mods["aeskey"], false);
            }
        }
        #endregion
    }
}
