/*
 * Edits the on-screen label settings of one input channel on a media input card. Create must run
 * first to bind the card, the channel and its AvipLabel. Start then copies the label's values into
 * local fields, fills the 3×3 alignment grid and subscribes to module messages. Every edit stays
 * in this view model until Apply copies it onto the AvipLabel, and Close discards it. The label
 * position is a single index: 0–8 are grid cells and 9 means absolute placement, and the mode and
 * alignment properties are views over that index.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ManageAvipLabelSettingsDialogViewModel : MessageDialogViewModel
    {
        public Media4KInputCard Card { get; private set; }

        public Media4KInputConnector Channel { get; private set; }

        public AvipLabel AvipLabel { get; private set; }

        /// <summary>
        /// Row-major grid of the nine alignment cells, filled in Start, with index = row × 3 +
        /// column; for example, Right/Middle is 1 × 3 + 2 = 5.
        /// </summary>
        public List<LabelAlignment> LabelAlignments { get; set; } = new List<LabelAlignment>();

        public void Create(Media4KInputCard card, Media4KInputConnector channel)
        {
            Card = card;
            Channel = channel;
            AvipLabel = Channel.AvipLabel;
            Title = $"Label Settings for {Channel.Alias} ({Channel.FullName})";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
        }
        MvxSubscriptionToken _moduleStatusUpdateMessageToken;
        MvxSubscriptionToken _moduleUpdateTransferProgressMessageToken;
        MvxSubscriptionToken _moduleCoreTemperatureAlertMessageToken;

        public override void Start()
        {
            base.Start();

            ModuleStatus = $"{Card.Status}...";
            // UpdateCardSettings contains no await, so the settings are copied and all properties
            // re-notified before Start continues.
            UpdateCardSettings().Forget();

            // Each token is released in OnNavigatingFrom.
            _moduleStatusUpdateMessageToken = Messenger.Subscribe<ModuleStatusUpdateMessage>(OnModuleStatusChanged);
            _moduleUpdateTransferProgressMessageToken = Messenger.Subscribe<ModuleUpdateTransferProgressMessage>(OnModuleUpdateTransferProgressChanged);
            _moduleCoreTemperatureAlertMessageToken = Messenger.Subscribe<ModuleCoreTemperatureAlertMessage>(OnModuleCoreTemperatureAlertChanged);

            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Left, VerticalAlignment.Top, 0));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Center, VerticalAlignment.Top, 1));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Right, VerticalAlignment.Top, 2));

            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Left, VerticalAlignment.Middle, 3));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Center, VerticalAlignment.Middle, 4));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Right, VerticalAlignment.Middle, 5));

            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Left, VerticalAlignment.Bottom, 6));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Center, VerticalAlignment.Bottom, 7));
            LabelAlignments.Add(new LabelAlignment(HorizontalAlignment.Right, VerticalAlignment.Bottom, 8));

        }


        private async Task UpdateCardSettings()
        {
            PoplulateInitialLabelSettings();
            
            RaiseAllPropertiesChanged();
        }

        private void PoplulateInitialLabelSettings()
        {
            // Backing fields are written directly, so no per-property notification or text
            // validation runs; UpdateCardSettings then raises a single notification for every
            // property.
            _labelText = AvipLabel.LabelText;
            _labelTextSize = AvipLabel.LabelTextSize;
            _labelPosition = AvipLabel.LabelPosition;
            _labelInverse = AvipLabel.LabelInverse;
            _labelFormat = AvipLabel.LabelFormat;
            _labelEnable = AvipLabel.LabelEnabled;
            _labelBorderWidth = AvipLabel.LabelBorderWidth;
            _labelBorderRGB = AvipLabel.LabelBorderRGB;
        }

        LabelEnabled _labelEnable;
        public LabelEnabled LabelEnabled
        {
            get
            {

                return _labelEnable;
            }
            set
            {
                _labelEnable = value;

                RaisePropertyChanged();
            }
        }

        int _labelTextSize;
        public int LabelTextSize
        {
            get
            {
                return _labelTextSize;
            }
            set
            {
                _labelTextSize = value;
                RaisePropertyChanged();
            }
        }

        AvipLabelFormat _labelFormat;
        public AvipLabelFormat LabelFormat
        {
            get
            {
                return _labelFormat;
            }
            set
            {
                _labelFormat = value;

                RaisePropertyChanged();
            }
        }

        LabelColoursInvert _labelInverse;
        public LabelColoursInvert LabelInverse
        {
            get
            {
                return _labelInverse;
            }
            set
            {
                _labelInverse = value;

                RaisePropertyChanged();
            }
        }

        int _labelBorderWidth;
        public int LabelBorderWidth
        {
            get
            {
                return _labelBorderWidth;
            }
            set
            {
                _labelBorderWidth = value;

                RaisePropertyChanged();
            }
        }


        PortableColor _labelBorderRGB;
        [PropertyTypeConverter(typeof(PortableColorRGBStringTypeConverter))]
        public PortableColor LabelBorderRGB
        {
            get
            {
                return _labelBorderRGB;
            }
            set
            {
                _labelBorderRGB = value;

                RaisePropertyChanged();
            }

        }

        /// <summary>
        /// Holds text that failed validation until LabelText is next read.
        /// </summary>
        string _notValidLabelText = string.Empty;

        string _labelText = string.Empty;

        public string LabelText
        {
            get
            {

                // A rejected value is returned by exactly one read and then cleared; the read
                // after that removes the LabelText error and returns the last valid text.
                if (!string.IsNullOrEmpty(_notValidLabelText))
                {
                    var rv = _notValidLabelText;
                    _notValidLabelText = string.Empty;
                    return rv;
                }

                RemoveError("LabelText");
                return _labelText;
            }
            set
            {
                // Rejected text never replaces _labelText, so Apply writes only text that passed
                // validation.
                if (IsLabelTextValid(value))
                {
                    _labelText = value;
                }
                else
                {
                    _notValidLabelText = value;
                }
            }
        }

        public bool IsLabelTextValid(string value)
        {
            bool hasError = false;

            // Setting the current text again passes without checks, so it never adds an error.
            if (value == _labelText)
            {
                return true;
            }


            if (!string.IsNullOrEmpty(value))
            {
                // Any character above U+00FF fails: "café" passes, but "€5" does not.
                if (value.ToCharArray().Any(c => c > 255))
                {
                    AddError("Must be using the first 256 characters of Unicode, see help.", "LabelText");
                    hasError = true;
                }
            }

            // Both checks run, so a long text with such characters gets both errors, while 21
            // plain letters get only the length error. A null or empty value passes and clears the
            // error.
            if (!string.IsNullOrEmpty(value) && value.Length > 20)
            {
                AddError("Must be no more than 20 characters.", "LabelText");
                hasError = true;
            }

            if (!hasError)
            {
                RemoveError("LabelText");
            }

            return !hasError;
        }

        /// <summary>
        /// Entries are picked by each format's integer value, so entry 0 describes the format whose
        /// value is 0.
        /// </summary>
        string[] LabelFormatDesciption = new string[] { "Friendly name or filename", "Label text only", "File title or filename", "Filename only" };

        public List<object> LabelFormats
        {
            get
            {
                var rv = new List<object>();

                // Only the formats the label reports as supported are offered, each paired with
                // its description.
                foreach (AvipLabelFormat labelFormat in AvipLabel.SupportedLabelFormats)
                {
                    rv.Add(
                        new
                        {
                            LabelFormat = labelFormat,
                            Name = LabelFormatDesciption[(int)labelFormat]
                        });
                }

                return rv;
            }
        }

        public PositionMode _positionMode;

        public PositionMode PositionMode
        {
            get
            {
                // Reads and writes the edited LabelPosition, so switching modes changes the
                // channel only on Apply.
                return (LabelPosition == 9) ? PositionMode.Absolute : PositionMode.Alignment;
            }
            set
            {
                // Choosing Alignment resets the edited label position to 0 (top-left).
                LabelPosition = (value == PositionMode.Absolute) ? 9 : 0;
                // HorizontalAlignment and VerticalAlignment are derived from LabelPosition, so
                // they are re-notified whenever the mode changes it.
                RaisePropertyChanged(nameof(PositionMode));
                RaisePropertyChanged(nameof(VerticalAlignment));
                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }
        
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                // In absolute mode (position 9) no grid cell matches, so the two getters fall back
                // to Left and Top.
                var position = GetLablePosition();
                return position?.HorizontalAlignment ?? HorizontalAlignment.Left;
            }

            set
            {
                // Keeps the current vertical alignment. From absolute mode that is the Top
                // fallback, so choosing Right gives index 2, and PositionMode then reads as
                // Alignment.
                SetLablePostion(value, VerticalAlignment);

                RaisePropertyChanged(nameof(HorizontalAlignment));
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get
            {
                var position = GetLablePosition();
                return position?.VerticalAlignment ?? VerticalAlignment.Top;
            }
            set
            {
                SetLablePostion(HorizontalAlignment, value);
                RaisePropertyChanged(nameof(VerticalAlignment));
            }
        }

        private void SetLablePostion(HorizontalAlignment hvalue, VerticalAlignment vvalue)
        {
            // If no grid cell matches the pair, LabelPosition is left unchanged.
            var labelPositioniIndex = LabelAlignments.FirstOrDefault(i => i.HorizontalAlignment == hvalue && i.VerticalAlignment == vvalue)?.LabelPositioniIndex;
            if (labelPositioniIndex.HasValue)
            {
                LabelPosition = labelPositioniIndex.Value;
            }
        }

        int _labelPosition;
        public virtual int LabelPosition
        {
            get
            {
                return _labelPosition;
            }
            set
            {
                _labelPosition = value;
                RaisePropertyChanged();
            }
        }

        private LabelAlignment GetLablePosition()
        {
            return LabelAlignments.FirstOrDefault(i => i.LabelPositioniIndex == LabelPosition);
        }




        /// <summary>
        /// StatusMessage, IsModuleReady and ModuleHasError read the card live, but they refresh on
        /// screen only when OnModuleStatusChanged re-notifies them.
        /// </summary>
        public string StatusMessage
        {
            get
            {
                return Card.StatusMessage;
            }
        }

        public bool IsModuleReady
        {
            get
            {
                return Card.IsModuleReady;
            }
        }

        public bool ModuleHasError
        {
            get
            {
                return Card.ModuleHasError;
            }
        }

        string _moduleStatus;
        public string ModuleStatus
        {
            get
            {
                return _moduleStatus;
            }
            set
            {
                _moduleStatus = value;
                RaisePropertyChanged();
            }
        }

        private void OnModuleStatusChanged(ModuleStatusUpdateMessage obj)
        {
            // Messages about other cards are ignored.
            if (obj.Card == Card)
            {
                RaisePropertyChanged("ModuleHasError");
                // Re-notified because Apply is enabled only while the module is ready.
                RaisePropertyChanged("CanExecuteAffirmative");
                RaisePropertyChanged("IsModuleReady");
                RaisePropertyChanged("StatusMessage");
                ModuleStatus = $"{Card.Status}...";
            }
        }

        private void OnModuleUpdateTransferProgressChanged(ModuleUpdateTransferProgressMessage obj)
        {
            // Progress is shown only while this card is updating; for example, status UPDATING at
            // 45 percent gives "UPDATING...45%".
            if ((obj.Card == Card) && (Card.Status == Model.ModuleStatus.UPDATING))
            {
                ModuleStatus = $"{Card.Status}...{obj.PercentComplete}%";
            }
        }

        private void OnModuleCoreTemperatureAlertChanged(ModuleCoreTemperatureAlertMessage obj)
        {            
        }
        protected override void OnNavigatingFrom()
        {
            // Tokens are released before the base handler runs, so no further module messages
            // reach this dialog.
            Messenger?.UnsubscribeGuarded(ref _moduleStatusUpdateMessageToken);
            Messenger?.UnsubscribeGuarded(ref _moduleUpdateTransferProgressMessageToken);
            Messenger?.UnsubscribeGuarded(ref _moduleCoreTemperatureAlertMessageToken);

            base.OnNavigatingFrom();
        }

        public override string AffirmativeButtonText { get { return "Apply"; } }
        public override string NegativeButtonText { get { return "Close"; } }

        public override bool CanExecuteAffirmative
        {
            get
            {
                return IsModuleReady;
            }
        }

        protected override Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("ManageAvipLabelSettingsDialogViewModel_Apply", Card.FullName ?? "");
            // ApplyLabelSettings contains no await, so all of its assignments finish before
            // base.OnAffirmativeAsync is called.
            ApplyLabelSettings();
            return base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("ManageAvipLabelSettingsDialogViewModel_Close", Card.FullName ?? "");
            return base.OnNegativeAsync();
        }

        async Task ApplyLabelSettings()
        {
            // Copies the pending values onto the channel's AvipLabel. _labelText is read directly,
            // so a pending rejected text in LabelText is not consumed.
            AvipLabel.LabelEnabled = LabelEnabled;
            AvipLabel.LabelFormat = LabelFormat;
            AvipLabel.LabelText = _labelText;
            AvipLabel.LabelTextSize = LabelTextSize;
            AvipLabel.LabelPosition = LabelPosition;
            AvipLabel.LabelInverse = LabelInverse;
            AvipLabel.LabelBorderWidth = LabelBorderWidth;
            AvipLabel.LabelBorderRGB = LabelBorderRGB;
        }

        [WCCommand("RebootModule")]
        public void RebootModule()
        {
            UsageReporting.ReportUsage("ManageAvipLabelSettingsDialogViewModel_RebootModule", $"{Card}");
            // The reboot is started but not awaited, and the dialog stays open, so status messages
            // for this card keep updating it.
            DeviceManagerService.DeviceContext.State.RebootModuleAsync(Card);
        }

        [WCCommand("RestartDevice")]
        public void RestartDevice()
        {
            UsageReporting.ReportUsage("ManageAvipLabelSettingsDialogViewModel_RestartDevice", $"{Card}");
            // The restart is started without awaiting, and the dialog is then dismissed through
            // the negative path.
            DeviceManagerService.DeviceContext.State.RestartUnitAsync();
            NegativeAsync();
        }
    }
}
