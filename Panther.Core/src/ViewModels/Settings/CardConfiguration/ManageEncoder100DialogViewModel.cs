/*
 * Backs a dialog for editing one Encoder100 device: the constructor fills the fixed encoder
 * profiles, Create binds the view model to a device and fills the picker lists, and most
 * properties read or write straight through to that device object. Changes raised by the device
 * are forwarded by Item_PropertyChanged as change notices for the matching dialog properties, and
 * every such change also re-raises CanApply. The commands wrap Encoder100Service calls (start,
 * stop, reboot, apply settings) in a progress dialog and report usage first. Closing with pending
 * changes asks whether to apply or revert, and OnNavigatingFrom empties the lists and detaches
 * from the device.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Settings.CardConfiguration
{
    /// <summary>
    /// Create must be called before any property is read or any command runs, because Encoder stays
    /// null until then.
    /// </summary>
    public class ManageEncoder100DialogViewModel : MessageDialogViewModel
    {
        // The maximum number of characters we allow in the name of the encoder.
        //
        public const int NameMaxNameLength = 62;

        private bool _settingsAppliedSuccess;
        private readonly String UseInputFamre = LocalStrings.Settings_Encoder100_UseInputFrame;
        /// <summary>
        /// Preset profiles matched against the device's current bitrate and encoding mode. It is
        /// filled once in the constructor and emptied when the dialog is left.
        /// </summary>
        public List<Encoder100Profile> AvailableEncoder100Profiles { get; private set; } = new List<Encoder100Profile>();
        public List<string> AvailableFrameSizes { get; private set; } = new List<string>();
        public List<string> AudioBitrates { get; private set; } = new List<string>();
        public List<string> AudioSampleRates { get; private set; } = new List<string>();
        public ManageEncoder100DialogViewModel() : base()
        {
            // Profile lookup compares only bitrate and encoding mode, so the three presets must
            // differ in that pair. 25000/VBR, 15000/VBR and 5000/CBR do.
            AvailableEncoder100Profiles.Add(new Encoder100Profile(targetBitrate: 25000, bitrateEncoding: BitrateEncodingType.VBR, encoderProfileName: Encoder100Profiles.HighQualty));
            AvailableEncoder100Profiles.Add(new Encoder100Profile(targetBitrate: 15000, bitrateEncoding: BitrateEncodingType.VBR, encoderProfileName: Encoder100Profiles.Balanced));
            AvailableEncoder100Profiles.Add(new Encoder100Profile(targetBitrate: 5000, bitrateEncoding: BitrateEncodingType.CBR, encoderProfileName: Encoder100Profiles.LowBandwidth));
        }
        /// <summary>
        /// Calling Create a second time would subscribe the handler again and append another copy
        /// of every list entry.
        /// </summary>
        public void Create(Encoder100 encoder)
        {
            Encoder = encoder;
            // This title shows the state even when the device is offline. Later state or
            // accessibility changes go through UpdateTitle, which shows "Offline" instead.
            Title = $"Manage encoder [{Encoder.Name}] - {Encoder.State}";

            this.ButtonOptions = MessageDialogOptions.Negative;

            this.HelpPagePath = ProductService?.Product?.VisitHelpEncoder100;
            this.ShowHelp = !string.IsNullOrEmpty(this.HelpPagePath);

            // Detached again in OnNavigatingFrom. Until then the device keeps this view model
            // reachable through the event.
            Encoder.PropertyChanged += Item_PropertyChanged;

            LoadAvailableFrameSizes();
            LoadAudioBitrates();
            LoadAudioSampleRates();
        }

        private void LoadAvailableFrameSizes()
        {
            // The input-frame option always comes first, ahead of any explicit resolution. The
            // SpecificVideoSize setter recognises it by comparing against the same string.
            AvailableFrameSizes.Add(UseInputFamre);

            // Several configured resolutions can share the same active size, so entries are
            // reduced to "WxH" and duplicates are dropped.
            foreach (var res in ConfigurationService.Configuration.Resources.Resolutions)
            {
                string descriptor = $"{res.HActive}x{res.VActive}";
                if (IsValidFrameSize(res))
                {
                    if (!AvailableFrameSizes.Contains(descriptor))
                        AvailableFrameSizes.Add(descriptor);
                }
            }
        }

        /// <summary>
        /// For example 1280x720 passes, because 1280 is a multiple of 16 and 720 is even. 1366x768
        /// is rejected, because 1366 % 16 is 6. 2560x1440 fails the 1920 width limit.
        /// </summary>
        private bool IsValidFrameSize(Resolution res)
        {
            // Horizontal resolution must be between 128 and 1920
            // Horizontal resolution must be a multiple of 16
            // Vertical resolution must be  between 96 and 1200
            // Vertical resolution must be even
            if (res.HActive >= 128 && res.HActive <= 1920 && (res.HActive % 16 == 0) && res.VActive >= 96 && res.VActive <= 1200 && (res.VActive % 2 == 0))
                return true;

            return false;
        }

        private void LoadAudioBitrates()
        {
            // Builds the labels from the enum member names, not their values. Only the first run
            // of digits in each name is used, and a name with no digits adds nothing.
            var audioBitrates = Enum.GetNames(typeof(Encoder100AudioBitrate));
            foreach (var audioBitrate in audioBitrates)
            {
                Match match = Regex.Match(audioBitrate, @"(?<NUMBER>\d+)");

                if (match.Success)
                {
                    string units = "kbps";
                    // Parsing to int drops leading zeros, so a digit run of "0128" is shown as
                    // "128 kbps".
                    int number = Int32.Parse(match.Groups["NUMBER"].Value);
                    AudioBitrates.Add($"{number} {units}");
                }
            }
        }

        private void LoadAudioSampleRates()
        {
            // Like LoadAudioBitrates, this reads the first digit run of each enum name, treats it
            // as hertz and shows it in kilohertz.
            var audioSamplingRates = Enum.GetNames(typeof(Encoder100AudioSamplingRate));
            foreach (var samplingRate in audioSamplingRates)
            {
                Match match = Regex.Match(samplingRate, @"(?<NUMBER>\d+)");

                if (match.Success)
                {
                    string units = "kHz";
                    // For example 44100 gives 44.1 and shows as "44.1 kHz", and 48000 shows as
                    // "48.0 kHz". The N1 format follows the current culture's separators.
                    decimal number = Math.Round((decimal)Int32.Parse(match.Groups["NUMBER"].Value) / 1000, 1);
                    AudioSampleRates.Add(number.ToString("N1")+" "+units);
                }
            }
        }

        public Encoder100 Encoder { get; private set; }

        public string InputResolution
        {
            get
            {
                // Any value other than true shows the no-input text. A present input of 1920x1080,
                // interlaced, at rate 60 shows as "1920x1080i60".
                if (Encoder.InputPresent == true)
                {
                    var interlacedString = Encoder.InputIsInterlaced ? "i" : "p";
                    return $"{Encoder.InputFrameSize.Width}x{Encoder.InputFrameSize.Height}{interlacedString}{Encoder.InputFrameRate}";
                }


                return LocalStrings.Settings_Encoder100_NoInput;
            }
        }

        /// <summary>
        /// An invalid value only records a validation error. It is not written to the device, so
        /// the getter keeps returning the last accepted name. No change notice is raised here; a
        /// change reaches the view through the device's Name notice in Item_PropertyChanged.
        /// </summary>
        public string Name { get => Encoder.Name; set
            {
                if (String.IsNullOrWhiteSpace(value))
                    AddError(String.Format(LocalStrings.Error_FieldCanNotBeBlank, "Name"), nameof(Name));
                else if (value.Length > NameMaxNameLength)
                    AddError(String.Format($"{nameof(Name)} is exceeding the maximum length."), nameof(Name));
                else
                {
                    RemoveError(nameof(Name));
                    this.Encoder.Name = value;
                }
            } 
        }

        /// <summary>
        /// AwaitingConnection counts as encoding along with Encoding itself.
        /// </summary>
        public bool IsEncoding { get => (Encoder.State == Encoder100EncoderState.Encoding || Encoder.State == Encoder100EncoderState.AwaitingConnection); }

        public bool IsAccessible { get => Encoder.IsAccessible; }

        /// <summary>
        /// The encoding mode is not stored on its own. It is derived from AllowFrameSkipping: false
        /// maps to VBR and true maps to CBR.
        /// </summary>
        public BitrateEncodingType BitrateEncoding { get => Encoder.AllowFrameSkipping == false ? BitrateEncodingType.VBR : BitrateEncodingType.CBR; set 
            { 
                if(value == BitrateEncodingType.VBR)
                    Encoder.AllowFrameSkipping = false;
                else
                    Encoder.AllowFrameSkipping = true;

                RaisePropertyChanged(nameof(BitrateEncoding));
            } 
        }


        /// <summary>
        /// The getter derives the profile from the current bitrate and mode, so the displayed
        /// profile can change without this setter being called.
        /// </summary>
        public Encoder100Profiles EncodeProfile { get => GetEncodingProfile(); set 
            { 
                SetEncodingProfile(value);
                RaisePropertyChanged(nameof(EncodeProfile));
            }  
        }

        /// <summary>
        /// Applies a preset by copying its bitrate and setting the mode through the BitrateEncoding
        /// property, which also raises that property's change notice. Custom has no entry in the
        /// list, so choosing it leaves the device unchanged.
        /// </summary>
        private void SetEncodingProfile(Encoder100Profiles encoderProfile)
        {
            var result = AvailableEncoder100Profiles.FirstOrDefault(e=>e.EncoderProfileName == encoderProfile);

            if(result != null)
            {
                Encoder.TargetBitrate = result.TargetBitrate;
                BitrateEncoding = result.BitrateEncoding;
            }
        }
        private Encoder100Profiles GetEncodingProfile()
        {
            // The Custom name here has no effect on matching, because Encoder100Profile.Equals
            // ignores the name. For example 15000 with VBR matches Balanced, while 15000 with CBR
            // matches nothing and returns Custom.
            var currentEncoderProfile = new Encoder100Profile(Encoder.TargetBitrate, BitrateEncoding, Encoder100Profiles.Custom);

            var retVal = AvailableEncoder100Profiles.FirstOrDefault(e => e.Equals(currentEncoderProfile));

            if (retVal == null )
                return Encoder100Profiles.Custom;
            else
                return retVal.EncoderProfileName;
        }


        public string SpecificVideoSize { get => Encoder.FrameSizeOrigin == Encoder100FrameSizeOrigin.UseInputFrame ? UseInputFamre : $"{Encoder.FrameSize.Width}x{Encoder.FrameSize.Height}"; 
            set 
            {
                // Any value other than the input-frame option must have the "WxH" form, such as
                // "1280x720", because Int32.Parse throws on anything else.
                if (value == UseInputFamre)
                    Encoder.FrameSizeOrigin = Encoder100FrameSizeOrigin.UseInputFrame;
                else
                {
                    Encoder.FrameSizeOrigin = Encoder100FrameSizeOrigin.UseExplicit;
                    // The origin is set before the size, so each assignment can raise its own
                    // device notice, and both are forwarded as a SpecificVideoSize change.
                    Encoder.FrameSize = new PortableSize(Int32.Parse(value.Split('x')[0]), Int32.Parse(value.Split('x')[1]));
                }

                RaisePropertyChanged(nameof(SpecificVideoSize));
            }
        }

        public NetworkConfiguration SelectedNetworkConfiguration { get => Encoder.UseDhcp ? NetworkConfiguration.DHCP : NetworkConfiguration.Static; set 
            { 
                Encoder.UseDhcp = (value == NetworkConfiguration.DHCP); 
                RaisePropertyChanged(nameof(SelectedNetworkConfiguration));
            } 
        }

        public bool SettingsAppliedSuccess { get => _settingsAppliedSuccess; set { _settingsAppliedSuccess = value; this.RaisePropertyChanged(nameof(SettingsAppliedSuccess)); } }

        /// <summary>
        /// Turns device property names into change notices for the dependent dialog properties.
        /// AllowFrameSkipping affects two of them, because the profile is derived from the encoding
        /// mode.
        /// </summary>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Encoder100.InputFrameRate):
                case nameof(Encoder100.InputFrameSize):
                case nameof(Encoder100.InputIsInterlaced):
                case nameof(Encoder100.InputPresent):
                    RaisePropertyChanged(nameof(InputResolution));
                    break;
                case nameof(Encoder100.AllowFrameSkipping):
                    RaisePropertyChanged(nameof(BitrateEncoding));
                    RaisePropertyChanged(nameof(EncodeProfile));
                    break;
                case nameof(Encoder100.TargetBitrate):
                    RaisePropertyChanged(nameof(EncodeProfile));
                    break;
                case nameof(Encoder100.FrameSize):
                case nameof(Encoder100.FrameSizeOrigin):
                    RaisePropertyChanged(nameof(SpecificVideoSize));
                    break;
                case nameof(Encoder100.State):
                    RaisePropertyChanged(nameof(IsEncoding));
                    UpdateTitle();
                    break;
                case nameof(Encoder100.UseDhcp):
                    RaisePropertyChanged(nameof(SelectedNetworkConfiguration));
                    break;
                case nameof(Encoder100.Name):
                    RaisePropertyChanged(nameof(Name));
                    break;
                case nameof(Encoder100.IsAccessible):
                    UpdateTitle();
                    RaisePropertyChanged(nameof(IsAccessible));
                    break;
            }
            
            // Raised for every device change, including names not listed above, because any edit
            // can change whether HasSettingsChanged reports pending settings.
            RaisePropertyChanged(nameof(CanApply));
        }

        private void UpdateTitle()
        {
            if(this.IsAccessible)
                Title = $"Manage encoder [{Encoder.Name}] - {Encoder.State}";
            else
                Title = $"Manage encoder [{Encoder.Name}] - Offline";
        }

        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();

        }

        protected override void OnNavigatingFrom()
        {
            // Emptied here so the picker lists do not keep entries once the dialog is left. The
            // constructor is the only place that fills the profile list.
            AvailableEncoder100Profiles.Clear();
            AvailableFrameSizes.Clear();
            AudioBitrates.Clear();
            AudioSampleRates.Clear();

            Encoder.PropertyChanged -= Item_PropertyChanged;

            base.OnNavigatingFrom();
        }


        void SetApplyProgressDialogStrings(ProgressDialogViewModel progress)
        {
            progress.Title = LocalStrings.Settings_Encoder100_ApplySettings;
            progress.Message = LocalStrings.Settings_Encoder100_ApplyMessage;
            progress.Status = LocalStrings.Settings_Encoder100_Applying;
        }

        /// <summary>
        /// Start, stop and apply all show the same "applying" progress text. The progress dialog
        /// exists only for the duration of the using block around the service call.
        /// </summary>
        [WCCommand("StopEncoding")]
        public async Task StopEncoding()
        {
            UsageReporting.ReportUsage(featureID: "ManageEncoder100DialogView_StopEncoding", message: Encoder.Name ?? "");

            using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                SetApplyProgressDialogStrings(progress);
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                await Encoder100Service.StopEncoding(Encoder);
            }
        }

        [WCCommand("StartEncoding")]
        public async Task StartEncoding()
        {
            UsageReporting.ReportUsage(featureID: "ManageEncoder100DialogView_StartEncoding", message: Encoder.Name ?? "");

            using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                SetApplyProgressDialogStrings(progress);
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                await Encoder100Service.StartEncoding(Encoder);
            }
        }


        [WCCommand("RebootDevice")]
        public async Task RebootDevice()
        {
            UsageReporting.ReportUsage(featureID: "ManageEncoder100DialogView_Reboot", message: Encoder.Name ?? "");

            // The first progress dialog covers only the request. Its result decides whether the
            // fixed wait runs or a failure notice is shown.
            bool requestSucceeded = false;
            using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                SetApplyProgressDialogStrings(progress);
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                requestSucceeded = await Encoder100Service.RebootDevice(Encoder);
            }

            if (requestSucceeded == true)
            {
                using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = LocalStrings.Settings_Encoder100_RebootEncoder;
                    progress.Message = LocalStrings.Settings_Encoder100_RebootMessage;
                    progress.Status = LocalStrings.Settings_Encoder100_Rebooting;
                    Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                    // Give it time to reboot
                    //
                    await Task.Delay(TimeSpan.FromSeconds(10));
                }

                // Marks the device as unreachable while it restarts. CanApply requires
                // IsAccessible, so no changes can be applied in the meantime. The dialog then
                // closes through the negative path.
                this.Encoder.IsAccessible = false;
                await this.NegativeAsync();
                
            }
            else
            {
                var dialogSettings = new DialogSettings();
                dialogSettings.AffirmativeButtonText = "Dismiss";
                // The failure notice is not awaited. The command finishes while the notice is
                // still shown.
                Mvx.IoCProvider.Resolve<IInteractionService>()
                                    .ShowContentDialogAsync(title: LocalStrings.Settings_Encoder100_RebootFailed_Title,
                                                            message: LocalStrings.Settings_Encoder100_RebootFailed_Message,
                                                            buttonOptions: MessageDialogOptions.Affirmative,
                                                            settings: dialogSettings).Forget();
            }
        }

        [WCCommand("Apply", "CanApply")]
        public async Task Apply()
        {
            UsageReporting.ReportUsage(featureID: "ManageEncoder100DialogView_Apply", message: Encoder.Name ?? "");

            // Cleared first, so a failed attempt never leaves an earlier success shown.
            this.SettingsAppliedSuccess = false;

            using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                SetApplyProgressDialogStrings(progress);
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);

                var results = await Encoder100Service.UpdateEncoderSettings(Encoder);

                if (results.IsSuccess == true)
                {                   
                    // On success the applied values become the new baseline that
                    // HasSettingsChanged and RevertToOriginals work from.
                    this.Encoder.AcceptChanges();
                    this.SettingsAppliedSuccess = true;                    
                }
                else
                {
                    var dialogSettings = new DialogSettings();
                    dialogSettings.AffirmativeButtonText = "Dismiss";
                    Mvx.IoCProvider.Resolve<IInteractionService>()
                                        .ShowContentDialogAsync(title: LocalStrings.Settings_Encoder100_ApplyFailed_Title,
                                                                message: LocalStrings.Settings_Encoder100_ApplyFailed_Message,
                                                                buttonOptions: MessageDialogOptions.Affirmative,
                                                                settings: dialogSettings).Forget();
                }

            
                // The CanApply getter clears SettingsAppliedSuccess whenever it finds pending
                // changes. The success flag therefore stays set only while the device reports no
                // further changes.
                this.RaisePropertyChanged(nameof(CanApply));
            }
        }

        /// <summary>
        /// Reading this property has a side effect. When changes are pending on an accessible
        /// device, it resets SettingsAppliedSuccess to false and raises that change.
        /// </summary>
        public bool CanApply
        {
            get {
                var canApply = ((this.Encoder.HasSettingsChanged()) && (IsAccessible == true));
                if (canApply)
                    SettingsAppliedSuccess = false;

                return canApply;
            }
        }

        public override string NegativeButtonText
        {
            get
            {
                return "Close";
            }
        }

        /// <summary>
        /// Any answer other than Affirmative, including dismissing the prompt, discards the edits
        /// through RevertToOriginals. When nothing is pending, the dialog closes without asking.
        /// </summary>
        protected override async Task OnNegativeAsync()
        {
            if (CanApply)
            {
                var dialogSettings = new DialogSettings();
                dialogSettings.AffirmativeButtonText = "Apply changes";
                dialogSettings.NegativeButtonText = "Close without saving";

                var response = await InteractionService.ShowContentDialogAsync(
                                     title: LocalStrings.Settings_Encoder100_Close_Title,
                                     message: LocalStrings.Settings_Encoder100_Close_Message,
                                     buttonOptions: MessageDialogOptions.AffirmativeAndNegative,
                                     settings: dialogSettings);

                // Did the user say they wanted to apply?
                //
                if (response == MessageDialogButtons.Affirmative)
                {
                    await Apply();
                }
                else
                {
                    this.Encoder.RevertToOriginals(false);
                }
            }

            UsageReporting.ReportUsage(featureID: "ManageEncoder100DialogView_Close", message: Encoder.Name ?? "");
        }
    }

    /// <summary>
    /// One preset pairing a target bitrate with an encoding mode, under a profile name.
    /// </summary>
    public class Encoder100Profile
    {
        public Encoder100Profile(int targetBitrate, BitrateEncodingType bitrateEncoding, Encoder100Profiles encoderProfileName ) 
        {
            this.TargetBitrate = targetBitrate;
            this.BitrateEncoding = bitrateEncoding;
            this.EncoderProfileName = encoderProfileName;
        }
        public int TargetBitrate { get; set; }
        public BitrateEncodingType BitrateEncoding { get; set; }
        public Encoder100Profiles EncoderProfileName { get; set; }

        /// <summary>
        /// Two profiles are equal when bitrate and mode match, whatever their names.
        /// GetEncodingProfile relies on this to match a Custom probe against the named presets.
        /// </summary>
        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            else
            {
                var item = obj as Encoder100Profile;
                if (this.TargetBitrate.Equals(item.TargetBitrate))
                    return this.BitrateEncoding.Equals(item.BitrateEncoding);
            }
            return false;
        }
        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, so equal profiles always give the
            // same hash.
            return this.TargetBitrate.GetHashCode() ^ this.BitrateEncoding.GetHashCode();
        }
    }
}
