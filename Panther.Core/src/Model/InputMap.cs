namespace Panther.Core.Model
{
    using MvvmCross;
    using MvvmCross.IoC;
    using MvvmCross.Plugin.Messenger;
    using Panther.Core.Devices;
    using Panther.Core.Services;
    using Panther.Core.ViewModels;
    using System;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// InputMap represents any input matrix variations.
    /// </summary>
    public class InputMap : DeviceModel, IWindowSource, ISelectable, ISourceCrop
    {
        public static readonly string NameFormat = "Slot{0}.In{1}.Maps.Map{2}";
        private MvxSubscriptionToken? _configurationLoadCompletedMessageToken;

        private MvxSubscriptionToken? _undoRedoCompleteMessageToken;

        /// <summary>
        /// Gets or sets the <see cref="IApplicationService"/> service.
        /// </summary>
        /// <value>
        /// The <see cref="IApplicationService"/> that is currently used.
        /// </value>
        [MvxInject]
        [XmlIgnore]
        public IApplicationService? ApplicationService { get; set; }

        public PixelMode EditorPixelMode => ApplicationService?.ApplicationSettings?.EditorPixelMode ?? PixelMode.Canvas;

        public bool IsCanvasValues => EditorPixelMode == PixelMode.Canvas;

        public WindowSourceVideoInputConnector InputConnector { get; set; } = Panther.Core.Model.InputConnector.NoInputConnector;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputMap"/> class.
        /// </summary>
        public InputMap() : base()
        {
            // Events are held back while defaults are seeded and subscriptions are made, so
            // construction raises no change notifications.
            RaiseEvents = false;            

            SetValue(false, nameof(IsValid), DefaultValue, trackUndo: true);
            SetValue(true, nameof(IsFree), DefaultValue, trackUndo: true);

            // Both subscriptions are released in OnClosed; without that, the messenger would keep
            // calling ApplyRules on a closed map.
            _configurationLoadCompletedMessageToken = Mvx.IoCProvider!.Resolve<IMvxMessenger>()
                .Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);

            _undoRedoCompleteMessageToken = Mvx.IoCProvider!.Resolve<IMvxMessenger>()
                .Subscribe<UndoRedoCompleteMessage>(OnUndoRedoComplete);

            RaiseEvents = true;
        }
        /// <summary>
        /// Unsubscribes from messages when this <see cref="InputMap"/> is closed.
        /// </summary>
        protected override void OnClosed()
        {
            Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _undoRedoCompleteMessageToken);

            base.OnClosed();
        }

        private void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage obj)
        {
            // Messages are broadcast for every configuration; only those for this map's own
            // configuration trigger revalidation.
            if (obj.Configuration != Configuration)
            {
                return;
            }

            ApplyRules();
        }

        /// <summary>
        /// Undo and redo restore stored values and skip the setters, so IsValid and IsFree have to
        /// be recomputed afterwards.
        /// </summary>
        private void OnUndoRedoComplete(UndoRedoCompleteMessage obj)
        {
            if (obj.Sender != Configuration)
            {
                return;
            }

            ApplyRules();
        }

        /// <summary>
        /// Applies the appropriate validation rules to IsFree and IsValid.
        /// </summary>
        public void ApplyRules()
        {
            // A map counts as valid only with a non-empty alias and a nonzero width and height,
            // and as free only when both sizes are zero. A map with one size zero is neither valid
            // nor free.
            IsValid = !string.IsNullOrEmpty(Alias) && MapWidth != 0 && MapHeight != 0;
            IsFree = MapWidth == 0 && MapHeight == 0;
        }

        #region Properties
        /// <summary>
        /// Gets the format used to build the automatic alias.
        /// </summary>
        /// <value>
        /// The alias format.
        /// </value>
        public virtual string AliasFormat => "{0}v{1}";

        /// <summary>
        /// With no card slot the alias stays empty; otherwise it follows AliasFormat, for example
        /// connector alias "In1" and number 3 give "In1v3".
        /// </summary>
        public virtual string AutoAlias =>
            InputConnector?.Card?.Slot != null ? string.Format(AliasFormat, InputConnector.Alias, Number) : "";

        /// <summary>
        /// Gets or sets the device defined Alias.
        /// </summary>
        /// <value>
        /// The device defined Alias.
        /// </value>
        public override string Alias
        {
            get
            {
                string? alias = base.Alias;
                
                // A missing alias, or one still equal to FullName, shows the automatic alias once
                // the connector sits in a slot.
                if (alias == NULL || alias == FullName)
                {
                    if (InputConnector?.Card?.Slot != null)
                        return AutoAlias;
                }
                return alias;
            }

            set
            {
                // Assigning NULL stores the automatic alias when a slot exists, so the stored
                // value follows the slot position at that moment.
                if (value == NULL)
                {
                    if (InputConnector?.Card?.Slot != null)
                        value = AutoAlias;
                }

                base.Alias = value;
                
                ApplyRules();
            }
        }

        /// <summary>
        /// Gets or sets the DTV device name or manufacturer.
        /// </summary>
        /// <value>
        /// The DTV device name or manufacturer.
        /// </value>
        [DoNotResetProperty]
        public string Equipment 
        { 
            get => (string)GetValue(nameof(Equipment))!; 
            // Double quotes are stripped from the value before it is stored.
            set => SetValue(value.Replace("\"", ""), nameof(Equipment));
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid based on defined rules.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get => (bool)GetValue(nameof(IsValid))!;
            set => SetValueNoTrackUndo(value, nameof(IsValid));
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is free on the card.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is free; otherwise, <c>false</c>.
        /// </value>
        public bool IsFree
        {
            get => (bool)GetValue(nameof(IsFree))!;
            set => SetValueNoTrackUndo(value, nameof(IsFree));
        }

        public override string FullName
        {
            // Missing connector, card or slot numbers format as 0, for example
            // "Slot0.In0.Maps.Map2".
            get => string.Format(NameFormat, InputConnector?.Card?.Slot?.Number ?? 0, InputConnector?.Number ?? 0, Number);
            set
            {
                // The setter reads only the map number; slot and input numbers come from the
                // connector, so a name without "Map" followed by digits is ignored.
                var match = Regex.Match(value, @"Map(?<NUMBER>\d+)");

                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        [DoNotResetProperty]
        public int Number
        {
            get => (int)GetValue(nameof(Number))!;
            set
            {
                // FullName is computed from Number, so it is notified only when the number really
                // changed.
                if (SetValue(value, nameof(Number)))
                {
                    RaisePropertyChanged(nameof(FullName));
                }
            }
        }

        [DoNotResetProperty]
        public PortableColor DefaultColor { get; set; } = null!;

        /// <summary>
        /// Gets or sets the map color.
        /// </summary>
        /// <value>
        /// The map color.
        /// </value>
        [SerializationOrder(10)]
        [DoNotResetProperty]
        public PortableColor MapColor
        {
            get => (PortableColor)GetValue(nameof(MapColor))!;
            set => SetValue(value, nameof(MapColor));
        }

        /// <summary>
        /// Gets or sets the map X coordinate.
        /// </summary>
        /// <value>
        /// The x coordinate.
        /// </value>
        [SerializationOrder(20)]
        [DoNotResetProperty]
        public int MapX
        {
            get => (int)GetValue(nameof(MapX))!;
            set
            {
                SetValue(value, nameof(MapX));
                // The crops on both sides depend on MapX, because the right crop is the actual
                // width minus MapX minus MapWidth.
                RaisePropertyChanged(nameof(SourceCropLeft), nameof(SourceCropRight));

                ApplyRules();
            }
        }

        /// <summary>
        /// Gets or sets the map Y coordinate.
        /// </summary>
        /// <value>
        /// The y coordinate.
        /// </value>
        [SerializationOrder(30)]
        [DoNotResetProperty]
        public int MapY
        {
            get => (int)GetValue(nameof(MapY))!;
            set
            {
                SetValue(value, nameof(MapY));
                RaisePropertyChanged(nameof(SourceCropTop), nameof(SourceCropBottom));

                ApplyRules();
            }
        }

        /// <summary>
        /// Gets or sets the map width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [SerializationOrder(40)]
        [DoNotResetProperty]
        public int MapWidth
        {
            get => (int)GetValue(nameof(MapWidth))!;
            set
            {
                SetValue(value, nameof(MapWidth));
                RaisePropertyChanged(nameof(SourceCropRight), nameof(IsValid));

                ApplyRules();
            }
        }

        /// <summary>
        /// Gets or sets the map height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [SerializationOrder(50)]
        [DoNotResetProperty]
        public int MapHeight
        {
            get => (int)GetValue(nameof(MapHeight))!;
            set
            {
                SetValue(value, nameof(MapHeight));
                RaisePropertyChanged(nameof(SourceCropBottom), nameof(IsValid));

                ApplyRules();
            }
        }

        public bool IsSelected
        {
            get => (bool)GetValue(nameof(IsSelected))!;
            set => SetValueNoTrackUndo(value, nameof(IsSelected));
        }

        public object DataItem => InputConnector;

        /// <summary>
        /// Gets the adjusted resolution of the map.
        /// </summary>
        /// <value>
        /// A <see cref="ValueTuple"/> of width, height, scan type and vertical frequency.
        /// </value>
        public (int, int, ScanType, double) AdjustedResolution => (MapWidth, MapHeight, InputConnector.SetResolution.ScanType, InputConnector.SetResolution.VFrequency);

        /// <summary>
        /// Gets the actual resolution of the source.
        /// </summary>
        /// <value>
        /// A <see cref="ValueTuple"/> of width, height, scan type and vertical frequency.
        /// </value>
        public (int, int, ScanType, double) ActualResolution => InputConnector.ActualResolution;

        /// <summary>
        /// Rules are applied before the base handler, since deserialisation sets values without
        /// running these setters.
        /// </summary>
        public override void OnDeserialised(XElement node, ISerializeManager manager, params object?[] parameters)
        {
            ApplyRules();

            base.OnDeserialised(node, manager, parameters);
        }

        public string ActualResolutionText
        {
            get
            {
                (int width, int height, ScanType interlaced, double vFreq) = this.ActualResolution;

                // No detected signal (width 0) shows NULL; otherwise for example "1920x1080"
                // followed by the scan type and a frequency such as "59.94".
                if (width == 0) return NULL;

                return $"{width}x{height}{interlaced}{vFreq:0.##}";
            }
        }

        public int PreviewVideoType
        {
            get => InputConnector.PreviewVideoType;
            set => InputConnector.PreviewVideoType = value;
        }

        public int SourceCropLeft 
        {
            get => MapX;
            set => MapX = value;
        }

        public int SourceCropRight // (Actual Width - MapX - MapWidth)
        {
            // For example, an actual width of 1920 with MapX 100 and MapWidth 1600 gives a right
            // crop of 220.
            get => InputConnector.ActualResolution.Item1 - MapX - MapWidth;

            // Setting the right crop resizes the map and keeps MapX; a crop larger than the
            // remaining width gives a negative MapWidth.
            set => MapWidth = InputConnector.ActualResolution.Item1 - MapX - value;
        }

        public int SourceCropTop
        {
            get => MapY;
            set => MapY = value;
        }

        public int SourceCropBottom // (Actual Height - MapY - MapHeight)
        {
            get => InputConnector.ActualResolution.Item2 - MapY - MapHeight;

            set => MapHeight = InputConnector.ActualResolution.Item2 - MapY - value;
        }
        #endregion
    }
}
