/*
 * Copies device state from a unit snapshot into an Encoder100 model, and writes model values back
 * into device settings. UpdateEncoder drives a refresh: it sets accessibility, then passes the
 * snapshot's info, settings and newest statistics sample to UpdateInformation, UpdateSettings and
 * UpdateStatistics in that order. Values move between device types and model types through
 * ConvertedPropertyValue, which matches enums by name and switches between Size and PortableSize.
 * Settings pass through SetEncoderValue, which leaves alone any property the model reports as
 * changed. UpdateGarvevikEncoderSettings works in the other direction, filling an
 * EncoderSettingsData from the model.
 */
using Garvevik.Types;
using Panther.Core.Model;
using Panther.Core.MVVM;
using SV2Client;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Panther.Streaming.Core
{
    /// <summary>
    /// All members are static, so the class keeps no state between calls; all state lives in the
    /// Encoder100 passed in.
    /// </summary>
    public class Encoder100Helper
    {
        public static void UpdateEncoder(UnitSnapshot unitSnapshot, Encoder100 encoder)
        {
            var context = unitSnapshot.Context as ContextData;
            // Info and Settings are cast with as, so a value of another type becomes null here,
            // and the matching Update method then returns without touching the model.
            var encoderInfo = context.Info as EncoderInfoData;
            var encoderSettings = context.Settings as EncoderSettingsData;
            var encoderss = context.Statistics;

            // The unit counts as accessible only when it is both present and Responsive; a present
            // unit with any other responsiveness value is marked inaccessible.
            encoder.IsAccessible = unitSnapshot.IsPresent && unitSnapshot.Responsiveness == UnitResponsiveness.Responsive;

            // UpdateInformation must run before UpdateStatistics, because UpdateStatistics reads
            // encoder.State, which UpdateInformation sets from this same snapshot.
            UpdateInformation(encoder, encoderInfo);
            UpdateSettings(encoder, encoderSettings);
            // Only the newest sample in Statistics is used. If that sample is not an
            // EncoderStatistics, or there are no samples, the model's rates keep their previous
            // values.
            if (encoderss != null && encoderss.Length > 0)
            {
                var encoderStatistics = encoderss.Last() as EncoderStatistics;
                if (encoderStatistics != null)
                {
                    UpdateStatistics(encoder, encoderStatistics);
                }
            }
        }

        /// <summary>
        /// The second argument is never read for its value; its only job is to fix T, which decides
        /// the conversion branch below.
        /// </summary>
        private static T ConvertedPropertyValue<T>(object newValue, T currentValue)
        {
            Type type = typeof(T);

            dynamic convertedValue;
            // Enums are matched by member name, ignoring case, so a member of one enum maps onto
            // the same-named member of T; Enum.Parse throws if T has no member with that name.
            if (type.GetTypeInfo().IsEnum)
            {
                string enumName = newValue.ToString();
                convertedValue = (T)Enum.Parse(type, enumName, true);
            }
            else if (type == typeof(PortableSize))
            {
                // A Size from the device becomes a PortableSize with the same width and height.
                convertedValue = new PortableSize((newValue as Size).Width, (newValue as Size).Height);
            }
            else if (type == typeof(Size))
            {
                var portableSize = newValue as PortableSize;
                // If newValue is not a PortableSize, including when it is null, the result is a
                // 0x0 Size instead of an exception.
                if (portableSize != null)
                {
                    convertedValue = new Size(Convert.ToInt32(portableSize.Width), Convert.ToInt32(portableSize.Height));
                }
                else
                {
                    convertedValue = new Size(0, 0);
                }
            }
            else
            {
                // Any other type goes through Convert.ChangeType with the invariant culture, so
                // numeric text converts the same way on every machine locale.
                convertedValue = (T)Convert.ChangeType(newValue, type, CultureInfo.InvariantCulture);
            }

            return convertedValue;
        }

        private static void SetEncoderValue<T>(Encoder100 encoder, string propertyName, object value, T currentValue, Operation setOperation)
        {
            // A property that HasChanged reports as changed on the model is skipped, so a device
            // refresh does not overwrite it. AcceptUpdateFromDevice is called only when SetValue
            // reports that the stored value actually changed.
            if (!encoder.HasChanged(propertyName))
            {
                bool valueChanged = encoder.SetValue(ConvertedPropertyValue<T>(value, currentValue), propertyName, setOperation, false, true);
                if (valueChanged)
                {
                    encoder.AcceptUpdateFromDevice(propertyName);
                }
            }
        }

        /// <summary>
        /// Unlike UpdateSettings, this calls SetValue directly with no HasChanged check, so every
        /// field here is copied whenever info is present. Encoder100ModelFactory passes
        /// OriginalValue instead of the default BaseValue.
        /// </summary>
        public static void UpdateInformation(Encoder100 encoder, EncoderInfoData encoderInfo, Operation setOperation = Operation.BaseValue)
        {
            if (encoderInfo != null)
            {
                encoder.SetValue(ConvertedPropertyValue<string>(encoderInfo.StreamAddress, encoder.URL), "URL", setOperation, false, true);
                encoder.SetValue(ConvertedPropertyValue<Encoder100EncoderState>(encoderInfo.State, encoder.State), "State", setOperation, false, true);
                encoder.SetValue(ConvertedPropertyValue<string>(encoderInfo.SerialNumber, encoder.SerialNumber), "SerialNumber", setOperation, false, true);
                // The device's frame size arrives as a Size and is converted to the model's
                // PortableSize by ConvertedPropertyValue.
                encoder.SetValue(ConvertedPropertyValue<PortableSize>(encoderInfo.HdmiInVideoMode.FrameSize, encoder.InputFrameSize), "InputFrameSize", setOperation, false, true);
                encoder.SetValue(ConvertedPropertyValue<double>(encoderInfo.HdmiInVideoMode.FrameRate, encoder.InputFrameRate), "InputFrameRate", setOperation, false, true);
                encoder.SetValue(ConvertedPropertyValue<bool>(encoderInfo.HdmiInVideoMode.IsInterlaced, encoder.InputIsInterlaced), "InputIsInterlaced", setOperation, false, true);
                encoder.SetValue(ConvertedPropertyValue<bool>(encoderInfo.HdmiInVideoPresent, encoder.InputPresent), "InputPresent", setOperation, false, true);
                encoder.SetValue(ConvertedPropertyValue<string>(encoderInfo.FirmwareRevision, encoder.Version), "Version", setOperation, false, true);
            }
        }
        /// <summary>
        /// Each setting goes through SetEncoderValue, where the same property-name string is used
        /// for both the HasChanged check and SetValue. Null settings leave the model unchanged.
        /// </summary>
        public static void UpdateSettings(Encoder100 encoder, EncoderSettingsData encoderSettings, Operation setOperation = Operation.BaseValue)
        {
            if (encoderSettings != null)
            {
                SetEncoderValue<string>(encoder, "Name", encoderSettings.FriendlyName, encoder.Name, setOperation);
                SetEncoderValue<Encoder100AudioInPort>(encoder, "AudioCaptureInPort", encoderSettings.CaptureData.AudioIn.Port, encoder.AudioCaptureInPort, setOperation);
                SetEncoderValue<Encoder100AudioSamplingRate>(encoder, "AudioCaptureSampleRate", encoderSettings.CaptureData.AudioIn.SamplingRate, encoder.AudioCaptureSampleRate, setOperation);
                SetEncoderValue<Encoder100FrameSizeOrigin>(encoder, "FrameSizeOrigin", encoderSettings.EncodingData.FrameSizeOrigin, encoder.FrameSizeOrigin, setOperation);
                SetEncoderValue<PortableSize>(encoder, "FrameSize", encoderSettings.EncodingData.FrameSize, encoder.FrameSize, setOperation);
                SetEncoderValue<int>(encoder, "TargetBitrate", encoderSettings.EncodingData.TargetBitrate, encoder.TargetBitrate, setOperation);
                SetEncoderValue<Encoder100AudioBitrate>(encoder, "AudioEncodeBitrate", encoderSettings.CaptureData.AudioIn.Bitrate, encoder.AudioEncodeBitrate, setOperation);
                SetEncoderValue<bool>(encoder, "AllowFrameSkipping", encoderSettings.EncodingData.RateControl.AllowFrameSkipping, encoder.AllowFrameSkipping, setOperation);
                SetEncoderValue<Encoder100EncodingPreset>(encoder, "EncodingStrategy", encoderSettings.EncodingData.Preset, encoder.EncodingStrategy, setOperation);
                SetEncoderValue<int>(encoder, "RtspPort", encoderSettings.RTSP.Port, encoder.RtspPort, setOperation);
                SetEncoderValue<string>(encoder, "MulticastIPAddress", encoderSettings.Multicast.MulticastIPAddress, encoder.MulticastIPAddress, setOperation);
                SetEncoderValue<int>(encoder, "MulticastTimeToLive", encoderSettings.Multicast.MulticastTimeToLive, encoder.MulticastTimeToLive, setOperation);

                // Finds the network entry whose key is ETH0 in any letter case. When nothing
                // matches, FirstOrDefault returns a default pair whose Value is null, and all
                // network fields are skipped.
                var networkData = encoderSettings.AllNetworkData.FirstOrDefault(n => n.Key.ToUpperInvariant() == "ETH0").Value;
                if (networkData != null)
                {
                    SetEncoderValue<bool>(encoder, "UseDhcp", networkData.UseDhcp, encoder.UseDhcp, setOperation);
                    SetEncoderValue<string>(encoder, "MacAddress", networkData.MacAddress, encoder.MacAddress, setOperation);
                    // With DHCP on and no IPv4 address on ETH0, the address, mask and gateway come
                    // from the ETH0:AVAHI entry instead; if that entry is also missing, the
                    // model's IP fields stay as they were. In every other case, including DHCP
                    // off, ETH0's own values are copied.
                    if (networkData.UseDhcp && string.IsNullOrEmpty(networkData.Ipv4Address))
                    {
                        var avahiNetworkData = encoderSettings.AllNetworkData.FirstOrDefault(n => n.Key.ToUpperInvariant() == "ETH0:AVAHI").Value;
                        if (avahiNetworkData != null)
                        {
                            SetEncoderValue<string>(encoder, "IPAddress", avahiNetworkData.Ipv4Address, encoder.IPAddress, setOperation);
                            SetEncoderValue<string>(encoder, "IPSubnetMask", avahiNetworkData.Ipv4NetMask, encoder.IPSubnetMask, setOperation);
                            SetEncoderValue<string>(encoder, "IPGateway", avahiNetworkData.Ipv4Gateway, encoder.IPGateway, setOperation);
                        }
                    }
                    else
                    {
                        SetEncoderValue<string>(encoder, "IPAddress", networkData.Ipv4Address, encoder.IPAddress, setOperation);
                        SetEncoderValue<string>(encoder, "IPSubnetMask", networkData.Ipv4NetMask, encoder.IPSubnetMask, setOperation);
                        SetEncoderValue<string>(encoder, "IPGateway", networkData.Ipv4Gateway, encoder.IPGateway, setOperation);
                    }
                }
            }
        }

        /// <summary>
        /// Rates are filled only while the model's State is Encoding. In any other state all four
        /// are set to -1, while an encoding unit with no StreamStatistics gets 0, so the two cases
        /// stay distinguishable.
        /// </summary>
        public static void UpdateStatistics(Encoder100 encoder, EncoderStatistics encoderStatistics, Operation setOperation = Operation.BaseValue)
        {
            if (encoder.State == Encoder100EncoderState.Encoding)
            {
                if (encoderStatistics.StreamStatistics != null)
                {
                    encoder.Bitrate = encoderStatistics.StreamStatistics.BitCountInLastSecond;
                    // Each average divides a running total by ElapsedTime scaled by 10^-6 and
                    // rounds to a whole number. For example, TotalBitCount 8,000,000 with
                    // ElapsedTime 4,000,000 gives 8,000,000 / 4 = 2,000,000.
                    encoder.AverageBitrate = Math.Round(encoderStatistics.StreamStatistics.TotalBitCount / (encoderStatistics.StreamStatistics.ElapsedTime * Math.Pow(10, -6)), 0);
                    encoder.Framerate = encoderStatistics.StreamStatistics.FrameCountInLastSecond;
                    encoder.AverageFramerate = Math.Round(encoderStatistics.StreamStatistics.TotalFrameCount / (encoderStatistics.StreamStatistics.ElapsedTime * Math.Pow(10, -6)), 0);
                }
                else
                {
                    encoder.Bitrate = 0;
                    encoder.Framerate = 0;
                    encoder.AverageBitrate = 0;
                    encoder.AverageFramerate = 0;
                }
            }
            else
            {
                encoder.Bitrate = -1;
                encoder.Framerate = -1;
                encoder.AverageBitrate = -1;
                encoder.AverageFramerate = -1;
            }
        }

        /// <summary>
        /// This is the reverse of UpdateSettings: model values are written into the device settings
        /// object. Enum and size fields go through ConvertedPropertyValue, with the settings'
        /// current value fixing T as the device-side type; ints, bools and strings are assigned
        /// directly.
        /// </summary>
        public static void UpdateGarvevikEncoderSettings(EncoderSettingsData encoderSettings, Encoder100 encoder)
        {
            encoderSettings.FriendlyName = encoder.Name;
            encoderSettings.CaptureData.AudioIn.Port = ConvertedPropertyValue(encoder.AudioCaptureInPort, encoderSettings.CaptureData.AudioIn.Port);
            encoderSettings.CaptureData.AudioIn.SamplingRate = ConvertedPropertyValue(encoder.AudioCaptureSampleRate, encoderSettings.CaptureData.AudioIn.SamplingRate);
            encoderSettings.EncodingData.FrameSizeOrigin = ConvertedPropertyValue(encoder.FrameSizeOrigin, encoderSettings.EncodingData.FrameSizeOrigin);
            // The model's PortableSize becomes a device Size; a null model FrameSize is written as
            // 0x0.
            encoderSettings.EncodingData.FrameSize = ConvertedPropertyValue<Size>(encoder.FrameSize, encoderSettings.EncodingData.FrameSize);
            encoderSettings.EncodingData.TargetBitrate = encoder.TargetBitrate;
            encoderSettings.CaptureData.AudioIn.Bitrate = ConvertedPropertyValue(encoder.AudioEncodeBitrate, encoderSettings.CaptureData.AudioIn.Bitrate);
            encoderSettings.EncodingData.RateControl.AllowFrameSkipping = encoder.AllowFrameSkipping;
            encoderSettings.EncodingData.Preset = ConvertedPropertyValue(encoder.EncodingStrategy, encoderSettings.EncodingData.Preset);
            encoderSettings.RTSP.Port = encoder.RtspPort;
            encoderSettings.Multicast.MulticastIPAddress = encoder.MulticastIPAddress;
            encoderSettings.Multicast.MulticastTimeToLive = encoder.MulticastTimeToLive;
            // Network values go only to the ETH0 entry, and only for properties the model marks as
            // changed, so every other field keeps what the device last reported.
            var networkData = encoderSettings.AllNetworkData.FirstOrDefault(n => n.Key.ToUpperInvariant() == "ETH0").Value;
            if (networkData != null)
            {
                if (encoder.HasChanged("UseDhcp"))
                {
                    networkData.UseDhcp = encoder.UseDhcp;
                }
                // Address, mask and gateway are written only when the model has DHCP off; with
                // DHCP on, the device's values are left in place even if they changed in the
                // model.
                if (!encoder.UseDhcp)
                {
                    if (encoder.HasChanged("IPAddress"))
                    {
                        networkData.Ipv4Address = encoder.IPAddress;
                    }

                    if (encoder.HasChanged("IPSubnetMask"))
                    {
                        networkData.Ipv4NetMask = encoder.IPSubnetMask;
                    }

                    if (encoder.HasChanged("IPGateway"))
                    {
                        networkData.Ipv4Gateway = encoder.IPGateway;
                    }
                }
            }
        }
    }
}
