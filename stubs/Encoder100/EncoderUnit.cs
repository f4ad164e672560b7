// Stand-in for an Encoder100 streaming unit (HDMI capture, RTSP/multicast encoder): the state it
// keeps and how it answers the Garvevik requests the project's SV2Client sends.
using System;
using System.Collections.Generic;
using System.IO;
using Garvevik.Types;
using Garvevik.WebServiceModel;

namespace Encoder100StandIn
{
    /// <summary>
    /// Keeps one ContextData and the user's access codes. Each change moves a mark in GeneralData:
    /// InfoMark (state, stream address), SettingsMark, StatisticsMark (every look while encoding),
    /// BootMark (reboot), UserAccountMark. A ContextRequest gets back only the parts whose mark
    /// differs from the one it carries; a differing BootMark gets everything.
    /// </summary>
    public sealed class EncoderUnit
    {
        public const string UserName = "admin";

        private static readonly GarvevikServiceModelSerializer _model = new GarvevikServiceModelSerializer();

        private readonly object _lock = new object();
        private readonly Dictionary<string, string> _accessCodes = new Dictionary<string, string>();
        private readonly GeneralData _general = new GeneralData { InfoMark = 1, SettingsMark = 1, StatisticsMark = 1, BootMark = 1, GeneralMark = 1, UserAccountMark = 1 };
        private readonly EncoderInfoData _info;
        private readonly EncoderStatistics _statistics = new EncoderStatistics();
        private EncoderSettingsData _settings;
        private DateTime _encodingSince;

        public EncoderUnit(string serialNumber, string friendlyName, string accessCode)
        {
            _accessCodes[UserName] = accessCode;
            _info = new EncoderInfoData
            {
                DeviceType = DeviceType.Encoder,
                SerialNumber = serialNumber,
                FirmwareRevision = "1.0.0",
                State = EncoderState.Ready,
                HdmiInVideoPresent = true,
                HdmiInAudioPresent = true,
                HdmiInVideoMode = new VideoMode { FrameSize = new Size(1920, 1080), FrameRate = 60, IsInterlaced = false },
                Result = Success()
            };
            _settings = new EncoderSettingsData
            {
                FriendlyName = friendlyName,
                HdmiInEdid = Edid(),
                Action = StreamAction.Stop,
                CaptureData = new CaptureData { AudioIn = new CaptureAudioData { Bitrate = AudioBitrate.At128K, SamplingRate = AudioSamplingRate.At48000HZ, Port = AudioInPort.Hdmi } },
                EncodingData = new EncodingData
                {
                    FrameSizeOrigin = FrameSizeOrigin.UseInputFrame,
                    FrameSize = new Size(1920, 1080),
                    Preset = EncodingPreset.BetterQuality,
                    Gop = new GroupOfPictures { IFrameInterval = 60, PFrameInterval = 1 },
                    RateControl = new RateControl { AllowFrameSkipping = false },
                    TargetBitrate = 25000
                },
                RTSP = new RtspData { Port = 8554, Path = "stream" },
                Multicast = new MulticastData { MulticastIPAddress = "239.0.0.1", MulticastTimeToLive = 16 }
            };
            _settings.AllNetworkData["ETH0"] = new NetworkConfigData
            {
                AdapterName = "eth0",
                MacAddress = "02:00:00:00:01:00",
                UseDhcp = false,
                Ipv4Address = "127.0.0.1",
                Ipv4NetMask = "255.0.0.0",
                Ipv4Gateway = "127.0.0.1"
            };
            _info.StreamAddress = StreamAddress();
        }

        public int Reboots { get; private set; }

        /// <summary>
        /// Decodes the request named dtoName, answers it and encodes the answer; null for a request
        /// the unit does not know.
        /// </summary>
        public byte[] Answer(string dtoName, byte[] body, string user, string password)
        {
            lock (_lock)
            {
                var isAdministrator = user != null && _accessCodes.TryGetValue(user, out var code) && code == password;
                object response = dtoName switch
                {
                    nameof(ContextRequest) => Context(Read<ContextRequest>(body)),
                    nameof(SetSettingsRequest) => SetSettings(Read<SetSettingsRequest>(body), isAdministrator),
                    nameof(CommandReboot) => Reboot(isAdministrator),
                    nameof(GetUserRoleRequest) => UserRole(Read<GetUserRoleRequest>(body), isAdministrator),
                    nameof(SetUserAccessCodeRequest) => SetAccessCode(Read<SetUserAccessCodeRequest>(body), isAdministrator),
                    _ => null
                };
                if (response == null)
                {
                    return null;
                }

                using var stream = new MemoryStream();
                _model.Serialize(stream, response);
                return stream.ToArray();
            }
        }

        private static T Read<T>(byte[] body)
        {
            using var stream = new MemoryStream(body);
            return (T)_model.Deserialize(stream, null, typeof(T));
        }

        private ContextRequestResponse Context(ContextRequest request)
        {
            UpdateStatistics();
            var everything = request.BootMark != _general.BootMark;
            var context = new ContextData { General = _general };
            if (everything || request.InfoMark != _general.InfoMark)
            {
                context.Info = _info;
            }
            if (everything || request.SettingsMark != _general.SettingsMark)
            {
                context.Settings = _settings;
            }
            if (everything || request.StatisticsMark != _general.StatisticsMark)
            {
                context.Statistics = new DeviceStatistics[] { _statistics };
            }
            return new ContextRequestResponse { ContextData = context, Result = Success() };
        }

        /// <summary>
        /// Takes the settings whole; their Action starts or stops encoding.
        /// </summary>
        private SetSettingsRequestResponse SetSettings(SetSettingsRequest request, bool isAdministrator)
        {
            var response = new SetSettingsRequestResponse { Results = new ResultCollection() };
            if (!isAdministrator)
            {
                response.Results.Add(Failure(ResultValue.InvalidCredentials, ResultSource.NotAuthenticated));
            }
            else if (request.UnitSettings is not EncoderSettingsData settings)
            {
                response.Results.Add(Failure(ResultValue.InvalidArgument, ResultSource.FailureParamsError));
            }
            else
            {
                _settings = settings;
                _general.SettingsMark++;
                var state = settings.Action == StreamAction.Stop ? EncoderState.Ready : EncoderState.Encoding;
                var streamAddress = StreamAddress();
                if (state != _info.State || streamAddress != _info.StreamAddress)
                {
                    if (state != _info.State)
                    {
                        _encodingSince = DateTime.UtcNow;
                    }
                    _info.State = state;
                    _info.StreamAddress = streamAddress;
                    _general.InfoMark++;
                    UpdateStatistics();
                }
                response.Results.Add(Success());
            }
            response.ContextData = new ContextData { Info = _info, Settings = _settings, General = _general, Statistics = new DeviceStatistics[] { _statistics } };
            return response;
        }

        /// <summary>
        /// A reboot comes back with the same settings, so an encoding unit starts its stream anew.
        /// </summary>
        private Result Reboot(bool isAdministrator)
        {
            if (!isAdministrator)
            {
                return Failure(ResultValue.InvalidCredentials, ResultSource.NotAuthenticated);
            }
            Reboots++;
            _general.BootMark++;
            _encodingSince = DateTime.UtcNow;
            UpdateStatistics();
            return Success();
        }

        private GetUserRoleRequestResponse UserRole(GetUserRoleRequest request, bool isAdministrator)
        {
            var known = isAdministrator && request.Username != null && _accessCodes.ContainsKey(request.Username);
            return new GetUserRoleRequestResponse { Role = known ? Garvevik.Types.UserRole.Administrator : Garvevik.Types.UserRole.NotLogged };
        }

        private AccessCodeRequestResponse SetAccessCode(SetUserAccessCodeRequest request, bool isAdministrator)
        {
            if (!isAdministrator)
            {
                return new AccessCodeRequestResponse { Result = Failure(ResultValue.InvalidCredentials, ResultSource.NotAuthenticated) };
            }
            if (request.Username == null || !_accessCodes.ContainsKey(request.Username))
            {
                return new AccessCodeRequestResponse { Result = Failure(ResultValue.NotFound, ResultSource.FailureParamsError) };
            }
            _accessCodes[request.Username] = request.AccessCode;
            _general.UserAccountMark++;
            return new AccessCodeRequestResponse { Result = Success() };
        }

        /// <summary>
        /// While encoding, the stream runs at the target bitrate (kbit/s) and the input frame rate.
        /// </summary>
        private void UpdateStatistics()
        {
            if (_info.State != EncoderState.Encoding)
            {
                if (_statistics.StreamStatistics != null)
                {
                    _statistics.StreamStatistics = null;
                    _general.StatisticsMark++;
                }
                return;
            }

            var elapsed = DateTime.UtcNow - _encodingSince;
            var bitsPerSecond = _settings.EncodingData.TargetBitrate * 1000L;
            var framesPerSecond = (long)Math.Round(_info.HdmiInVideoMode.FrameRate);
            _statistics.StreamStatistics = new EncodingStreamStatistics
            {
                CurrentState = EncoderState.Encoding,
                ElapsedTime = (long)(elapsed.TotalMilliseconds * 1000),
                BitCountInLastSecond = bitsPerSecond,
                FrameCountInLastSecond = framesPerSecond,
                TotalBitCount = (long)(bitsPerSecond * elapsed.TotalSeconds),
                TotalFrameCount = (long)(framesPerSecond * elapsed.TotalSeconds)
            };
            _general.StatisticsMark++;
        }

        private string StreamAddress()
        {
            return $"rtsp://{_settings.AllNetworkData["ETH0"].Ipv4Address}:{_settings.RTSP.Port}/{_settings.RTSP.Path}";
        }

        private static Result Success()
        {
            return new Result { Value = ResultValue.Success, Source = ResultSource.Success };
        }

        private static Result Failure(ResultValue value, ResultSource source)
        {
            return new Result { Value = value, Source = source };
        }

        /// <summary>
        /// A 128-byte EDID 1.3 block of the HDMI input: manufacturer "TVO" (three 5-bit letters,
        /// 'A' = 1, in bytes 8-9), 1920x1080 at 60 Hz preferred, the monitor name, the checksum.
        /// </summary>
        private static byte[] Edid()
        {
            var edid = new byte[128];
            new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 }.CopyTo(edid, 0);
            var manufacturer = ('T' - 'A' + 1) << 10 | ('V' - 'A' + 1) << 5 | ('O' - 'A' + 1);
            edid[8] = (byte)(manufacturer >> 8);
            edid[9] = (byte)manufacturer;
            edid[10] = 0x00;
            edid[11] = 0x01;
            edid[12] = 0x01;
            edid[16] = 1;
            edid[17] = 2024 - 1990;
            edid[18] = 1;
            edid[19] = 3;
            edid[20] = 0x80;
            edid[21] = 53;
            edid[22] = 30;
            edid[23] = 120;
            edid[24] = 0x0A;
            new byte[] { 0xEE, 0x91, 0xA3, 0x54, 0x4C, 0x99, 0x26, 0x0F, 0x50, 0x54 }.CopyTo(edid, 25);
            edid[35] = 0x21;
            edid[36] = 0x08;
            for (var i = 38; i < 54; i += 2)
            {
                edid[i] = 0x01;
                edid[i + 1] = 0x01;
            }
            edid[38] = 0xD1;
            edid[39] = 0xC0;
            new byte[] { 0x02, 0x3A, 0x80, 0x18, 0x71, 0x38, 0x2D, 0x40, 0x58, 0x2C, 0x45, 0x00, 0x13, 0x2B, 0x21, 0x00, 0x00, 0x1E }.CopyTo(edid, 54);
            new byte[] { 0x00, 0x00, 0x00, 0xFC, 0x00 }.CopyTo(edid, 72);
            System.Text.Encoding.ASCII.GetBytes("STAND-IN\n    ").CopyTo(edid, 77);
            new byte[] { 0x00, 0x00, 0x00, 0x10 }.CopyTo(edid, 90);
            new byte[] { 0x00, 0x00, 0x00, 0x10 }.CopyTo(edid, 108);
            var sum = 0;
            for (var i = 0; i < 127; i++)
            {
                sum += edid[i];
            }
            edid[127] = (byte)(256 - sum % 256);
            return edid;
        }
    }
}
