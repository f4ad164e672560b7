/*
 * Holds an encoder device's settings and reported status as named values in the DeviceModel value
 * store, with almost every setter writing through SetValueNoTrackUndo. Properties marked with
 * Encoder100InfoProperty are status fields that HasSettingsChanged ignores, so only the unmarked
 * configuration properties count as changes. AcceptUpdateFromDevice accepts one property's change
 * and then raises a single notification named UpdatedFromDevice. DeepCopy clones through an XML
 * round trip, which copies only public read-write properties that are not XmlIgnore.
 */
using Panther.Core.Devices;
using System.IO;
using System.Xml.Serialization;
namespace Panther.Core.Model
{
    public class Encoder100 : DeviceModel
    {
        public void Clear()
        {
        }

        /// <summary>
        /// Only properties without the Encoder100InfoProperty marker are checked, so a change in
        /// IsAccessible, Bitrate or State alone returns false, while a change in Name or
        /// TargetBitrate returns true.
        /// </summary>
        public bool HasSettingsChanged()
        {
            return HasChangesIgnorePropertyWithAttribute<Encoder100InfoPropertyAttribute>();
        }

        /// <summary>
        /// Accepts the change for the one named property, then raises a notification under the
        /// fixed name UpdatedFromDevice whichever property was accepted, so listeners cannot tell
        /// from the event name which value arrived.
        /// </summary>
        public void AcceptUpdateFromDevice(string propertyName)
        {
            AcceptChange(propertyName);
            RaisePropertyChanged("UpdatedFromDevice");
        }

        /// <summary>
        /// Get-only and assigned nowhere in this class, so it holds false; its name is what
        /// AcceptUpdateFromDevice raises as a notification.
        /// </summary>
        public bool UpdatedFromDevice { get; }

        #region Avio100 Model Properties

        //
        //  Key configuration properties
        //

        //PubApi
        [XmlIgnore]
        public override string Alias
        {
            // The override only adds XmlIgnore, so the serializer skips Alias and a DeepCopy
            // result does not carry it.
            get
            {
                return base.Alias;
            }
            set
            {
                base.Alias = value;
            }
        }

        //PubApi
        [XmlIgnore]
        public override string FullName
        {
            // FullName reads back Name, so renaming the device changes FullName, and a null Name
            // gives a null FullName.
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// The marker excludes this status field from HasSettingsChanged.
        /// </summary>
        [Encoder100InfoProperty]
        public bool IsAccessible
        {
            get { return (bool)GetValue("IsAccessible"); }
            set { SetValueNoTrackUndo(value, "IsAccessible"); }
        }

        [Encoder100InfoProperty]
        public bool HdmiInVideoPresent
        {
            get { return (bool)GetValue("HdmiInVideoPresent"); }
            set { SetValueNoTrackUndo(value, "HdmiInVideoPresent"); }
        }

        //
        //  Device info properties
        //
        public string Name
        {
            // Name has no info marker, so editing it counts as a settings change and also changes
            // FullName.
            get { return (string)GetValue("Name"); }
            set { SetValueNoTrackUndo(value, "Name"); }
        }

        [Encoder100InfoProperty]
        public string URL
        {
            get { return (string)GetValue("URL"); }
            set { SetValueNoTrackUndo(value, "URL"); }
        }

        //PubApi Folder=Encoders
        [Encoder100InfoProperty]
        public PortableSize InputFrameSize
        {
            get { return (PortableSize)GetValue("InputFrameSize"); }
            set { SetValueNoTrackUndo(value, "InputFrameSize"); }
        }

        //PubApi Folder=Encoders
        [Encoder100InfoProperty]
        public double InputFrameRate
        {
            get { return (double)GetValue("InputFrameRate"); }
            set { SetValueNoTrackUndo(value, "InputFrameRate"); }
        }

        //PubApi Folder=Encoders
        [Encoder100InfoProperty]
        public bool InputIsInterlaced
        {
            get { return (bool)GetValue("InputIsInterlaced"); }
            set { SetValueNoTrackUndo(value, "InputIsInterlaced"); }
        }

        //PubApi Folder=Encoders
        [Encoder100InfoProperty]
        public bool InputPresent
        {
            get { return (bool)GetValue("InputPresent"); }
            set { SetValueNoTrackUndo(value, "InputPresent"); }
        }

        //PubApi Folder=Encoders
        [Encoder100InfoProperty]
        public Encoder100EncoderState State
        {
            get { return (Encoder100EncoderState)GetValue("State"); }
            set { SetValueNoTrackUndo(value, "State"); }
        }

        //PubApi
        [Encoder100InfoProperty]
        public long Bitrate
        {
            get { return (long)GetValue("Bitrate"); }
            set { SetValueNoTrackUndo(value, "Bitrate"); }
        }

        //PubApi
        [Encoder100InfoProperty]
        public double AverageBitrate
        {
            get { return (double)GetValue("AverageBitrate"); }
            set { SetValueNoTrackUndo(value, "AverageBitrate"); }
        }

        //PubApi
        [Encoder100InfoProperty]
        public long Framerate
        {
            get { return (long)GetValue("Framerate"); }
            set { SetValueNoTrackUndo(value, "Framerate"); }
        }

        //PubApi
        [Encoder100InfoProperty]
        public double AverageFramerate
        {
            get { return (double)GetValue("AverageFramerate"); }
            set { SetValueNoTrackUndo(value, "AverageFramerate"); }
        }

        /// <summary>
        /// This and the properties after it carry no info marker, so a change to any of them makes
        /// HasSettingsChanged return true.
        /// </summary>
        public Encoder100AudioInPort AudioCaptureInPort
        {
            get { return (Encoder100AudioInPort)GetValue("AudioCaptureInPort"); }
            set { SetValueNoTrackUndo(value, "AudioCaptureInPort"); }
        }

        public PortableSize FrameSize
        {
            get { return (PortableSize)GetValue("FrameSize"); }
            set { SetValueNoTrackUndo(value, "FrameSize"); }
        }

        public Encoder100AudioSamplingRate AudioCaptureSampleRate
        {
            get { return (Encoder100AudioSamplingRate)GetValue("AudioCaptureSampleRate"); }
            set { SetValueNoTrackUndo(value, "AudioCaptureSampleRate"); }
        }

        public Encoder100FrameSizeOrigin FrameSizeOrigin
        {
            get { return (Encoder100FrameSizeOrigin)GetValue("FrameSizeOrigin"); }
            set { SetValueNoTrackUndo(value, "FrameSizeOrigin"); }
        }

        public int TargetBitrate
        {
            // The getter unboxes straight to int, so the store must hold exactly an int here; a
            // stored long, as used for Bitrate, would throw InvalidCastException on read.
            get { return (int)GetValue("TargetBitrate"); }
            set { SetValueNoTrackUndo(value, "TargetBitrate"); }
        }

        public Encoder100AudioBitrate AudioEncodeBitrate
        {
            get { return (Encoder100AudioBitrate)GetValue("AudioEncodeBitrate"); }
            set { SetValueNoTrackUndo(value, "AudioEncodeBitrate"); }
        }

        public bool AllowFrameSkipping
        {
            get { return (bool)GetValue("AllowFrameSkipping"); }
            set { SetValueNoTrackUndo(value, "AllowFrameSkipping"); }
        }

        public Encoder100EncodingPreset EncodingStrategy
        {
            get { return (Encoder100EncodingPreset)GetValue("EncodingStrategy"); }
            set { SetValueNoTrackUndo(value, "EncodingStrategy"); }
        }

        public int RtspPort
        {
            get { return (int)GetValue("RtspPort"); }
            set { SetValueNoTrackUndo(value, "RtspPort"); }
        }

        public string MulticastIPAddress
        {
            get { return (string)GetValue("MulticastIPAddress"); }
            set { SetValueNoTrackUndo(value, "MulticastIPAddress"); }
        }

        public int MulticastTimeToLive
        {
            get { return (int)GetValue("MulticastTimeToLive"); }
            set { SetValueNoTrackUndo(value, "MulticastTimeToLive"); }
        }

        public bool UseDhcp
        {
            get { return (bool)GetValue("UseDhcp"); }
            set { SetValueNoTrackUndo(value, "UseDhcp"); }
        }

        public string IPAddress
        {
            get { return (string)GetValue("IPAddress"); }
            set { SetValueNoTrackUndo(value, "IPAddress"); }
        }

        public string IPSubnetMask
        {
            get { return (string)GetValue("IPSubnetMask"); }
            set { SetValueNoTrackUndo(value, "IPSubnetMask"); }
        }

        public string IPGateway
        {
            get { return (string)GetValue("IPGateway"); }
            set { SetValueNoTrackUndo(value, "IPGateway"); }
        }

        public string MacAddress
        {
            get { return (string)GetValue("MacAddress"); }
            set { SetValueNoTrackUndo(value, "MacAddress"); }
        }

        //PubApi
        public string SerialNumber
        {
            // With no setter, XmlSerializer skips SerialNumber and Version, so DeepCopy results do
            // not carry them.
            get { return (string)GetValue("SerialNumber"); }
        }

        //PubApi
        public string Version
        {
            get { return (string)GetValue("Version"); }
        }

        #endregion

        /// <summary>
        /// Serializes this model into a memory stream and reads a new instance back, so the copy
        /// shares no references with the original; a new XmlSerializer is built on each call.
        /// </summary>
        public Encoder100 DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(Encoder100));
            Encoder100 newModel = null;
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                // After Serialize the stream sits at its end; rewinding is needed or Deserialize
                // would find no XML to read.
                ms.Position = 0;
                newModel = (Encoder100)serializer.Deserialize(ms);
            }
            return newModel;
        }
    }

    /// <summary>
    /// A data-free marker for properties only, found through HasChangesIgnorePropertyWithAttribute.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class Encoder100InfoPropertyAttribute : System.Attribute
    {
    }
}
