using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvevik.Types;
using Garvevik.WebServiceModel;
using Xunit;

namespace Panther.Tests
{
    public class GarvevikSerializerTests
    {
        private static readonly GarvevikServiceModelSerializer _model = new GarvevikServiceModelSerializer();

        private static T RoundTrip<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                _model.Serialize(stream, value);
                stream.Position = 0;
                return (T)_model.Deserialize(stream, null, typeof(T));
            }
        }

        [Fact]
        public void ContextDataKeepsEncoderSubtypesAndValues()
        {
            var settings = new EncoderSettingsData
            {
                FriendlyName = "Lobby",
                TimeZone = DeviceTimeZone.CET,
                Action = StreamAction.Stop,
                CaptureData = new CaptureData { AudioIn = new CaptureAudioData { Bitrate = AudioBitrate.At128K, SamplingRate = AudioSamplingRate.At44100HZ, Port = AudioInPort.Hdmi } },
                EncodingData = new EncodingData { FrameSizeOrigin = FrameSizeOrigin.UseExplicit, FrameSize = new Size(1280, 720), Preset = EncodingPreset.BetterQuality, TargetBitrate = 15000 },
                RTSP = new RtspData { Port = 8554, Path = "live" },
            };
            settings.AllNetworkData["ETH0"] = new NetworkConfigData { UseDhcp = true, Ipv4Address = "127.0.0.1" };
            var context = new ContextData
            {
                Info = new EncoderInfoData
                {
                    DeviceType = DeviceType.Encoder,
                    State = EncoderState.Encoding,
                    StreamAddress = "rtsp://127.0.0.1/live",
                    HdmiInVideoMode = new VideoMode { FrameSize = new Size(1920, 1080), FrameRate = 59.94 },
                    Result = new Result { Value = ResultValue.RequestTimeout, Source = ResultSource.NotAuthorized },
                },
                Settings = settings,
                Statistics = new DeviceStatistics[] { new EncoderStatistics { Mark = 7, StreamStatistics = new EncodingStreamStatistics { CurrentState = EncoderState.Recording, BitCountInLastSecond = 4000000, ElapsedTime = 2000000 } } },
            };

            var copy = RoundTrip(context);

            var info = Assert.IsType<EncoderInfoData>(copy.Info);
            Assert.Equal(DeviceType.Encoder, info.DeviceType);
            Assert.Equal(EncoderState.Encoding, info.State);
            Assert.Equal("rtsp://127.0.0.1/live", info.StreamAddress);
            Assert.Equal(1080, info.HdmiInVideoMode.FrameSize.Height);
            Assert.Equal(59.94, info.HdmiInVideoMode.FrameRate);
            Assert.Equal(ResultValue.RequestTimeout, info.Result.Value);
            Assert.Equal(ResultSource.NotAuthorized, info.Result.Source);
            var copiedSettings = Assert.IsType<EncoderSettingsData>(copy.Settings);
            Assert.Equal("Lobby", copiedSettings.FriendlyName);
            Assert.Equal(DeviceTimeZone.CET, copiedSettings.TimeZone);
            Assert.Equal(StreamAction.Stop, copiedSettings.Action);
            Assert.Equal(AudioBitrate.At128K, copiedSettings.CaptureData.AudioIn.Bitrate);
            Assert.Equal(AudioSamplingRate.At44100HZ, copiedSettings.CaptureData.AudioIn.SamplingRate);
            Assert.Equal(AudioInPort.Hdmi, copiedSettings.CaptureData.AudioIn.Port);
            Assert.Equal(FrameSizeOrigin.UseExplicit, copiedSettings.EncodingData.FrameSizeOrigin);
            Assert.Equal(EncodingPreset.BetterQuality, copiedSettings.EncodingData.Preset);
            Assert.Equal(1280, copiedSettings.EncodingData.FrameSize.Width);
            Assert.Equal(8554, copiedSettings.RTSP.Port);
            Assert.Equal("127.0.0.1", copiedSettings.AllNetworkData["ETH0"].Ipv4Address);
            var statistics = Assert.IsType<EncoderStatistics>(Assert.Single(copy.Statistics));
            Assert.Equal(7, statistics.Mark);
            Assert.Equal(EncoderState.Recording, statistics.StreamStatistics.CurrentState);
            Assert.Equal(4000000, statistics.StreamStatistics.BitCountInLastSecond);
        }

        [Fact]
        public void NetworkResponseKeepsInterfacesResultAndStatus()
        {
            var response = new NetworkRequestResponse
            {
                ResponseStatus = new ServiceStack.ResponseStatus
                {
                    ErrorCode = "Busy",
                    Errors = new List<ServiceStack.ResponseError> { new ServiceStack.ResponseError { FieldName = "Ipv4Address", Message = "in use" } },
                    Meta = new Dictionary<string, string> { ["unit"] = "ETH0" },
                },
                Result = new DeviceResult { Value = ResultValue.Success, SerialNumber = "SN1" },
            };
            response.Interfaces["ETH0"] = new NetworkConfigData { NetworkLinkConfiguration = NetworkLinkConfiguration.Quad, Ipv4Metric = 5 };
            response.Interfaces["ETH0:AVAHI"] = new NetworkConfigData { NetworkLinkConfiguration = NetworkLinkConfiguration.DualLink };

            var copy = RoundTrip(response);

            Assert.Equal(NetworkLinkConfiguration.Quad, copy.Interfaces["ETH0"].NetworkLinkConfiguration);
            Assert.Equal(5, copy.Interfaces["ETH0"].Ipv4Metric);
            Assert.Equal(NetworkLinkConfiguration.DualLink, copy.Interfaces["ETH0:AVAHI"].NetworkLinkConfiguration);
            var result = Assert.IsType<DeviceResult>(copy.Result);
            Assert.True(result.IsSuccess);
            Assert.Equal("SN1", result.SerialNumber);
            Assert.Equal("Busy", copy.ResponseStatus.ErrorCode);
            Assert.Equal("in use", Assert.Single(copy.ResponseStatus.Errors).Message);
            Assert.Equal("ETH0", copy.ResponseStatus.Meta["unit"]);
        }

        /// <summary>
        /// Every enum member, every enum-keyed dictionary entry, in every data type: what one piece
        /// writes, the piece that reads it must map back to the same member.
        /// </summary>
        [Fact]
        public void EveryEnumValueComesBackInEveryType()
        {
            var failures = new List<string>();
            var types = typeof(ContextData).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.Namespace != null && t.Namespace.StartsWith("Garvevik") && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in types)
            {
                foreach (var property in type.GetProperties().Where(p => p.CanWrite))
                {
                    var propertyType = property.PropertyType;
                    if (propertyType.IsEnum)
                    {
                        foreach (var value in Enum.GetValues(propertyType))
                        {
                            var item = Activator.CreateInstance(type);
                            property.SetValue(item, value);
                            var copy = _model.DeepClone(item);
                            if (!value.Equals(property.GetValue(copy)))
                            {
                                failures.Add($"{type.Name}.{property.Name} = {value}");
                            }
                        }
                    }
                    else if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Dictionary<,>) && propertyType.GetGenericArguments()[0].IsEnum)
                    {
                        var keyType = propertyType.GetGenericArguments()[0];
                        var valueType = propertyType.GetGenericArguments()[1];
                        var item = Activator.CreateInstance(type);
                        var dictionary = (IDictionary)(property.GetValue(item) ?? Activator.CreateInstance(propertyType));
                        property.SetValue(item, dictionary);
                        var values = valueType.IsEnum ? Enum.GetValues(valueType).Cast<object>().ToArray() : null;
                        var i = 0;
                        foreach (var key in Enum.GetValues(keyType))
                        {
                            dictionary[key] = values != null ? values[i++ % values.Length] : Activator.CreateInstance(valueType);
                        }
                        var copied = (IDictionary)property.GetValue(_model.DeepClone(item));
                        foreach (DictionaryEntry entry in dictionary)
                        {
                            if (!copied.Contains(entry.Key) || (values != null && !entry.Value.Equals(copied[entry.Key])))
                            {
                                failures.Add($"{type.Name}.{property.Name}[{entry.Key}]");
                            }
                        }
                    }
                }
            }
            Assert.Empty(failures);
        }
    }
}
