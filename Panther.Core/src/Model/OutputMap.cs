/*
 * Models one output map: a mapped region that belongs to an output connector. It holds the map
 * values (MapX, MapY, MapWidth, MapHeight) and also the map's position, size and rotation on the
 * layout canvas. Property setters store through GetValue/SetValue and then re-validate. Map-value
 * setters call ApplyMapValueRules. Canvas, layout and rotation setters call ApplyRules, which also
 * checks the frame rate against the connector and checks that the rotated rectangle stays on the
 * configuration canvas. The constructor subscribes to messenger messages so that rules re-run
 * after a configuration load or an undo/redo, and OnClosed releases those subscriptions.
 * OutputMapCollection ties each inserted map to its connector and numbers it.
 */
#region Using Directives

using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;

using Panther.Core.Devices;
using Panther.Core.MVVM;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;

using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;

#endregion Using Directives

namespace Panther.Core.Model
{
	public class OutputMap : DeviceModel, IViewport, IPlaceableItem, ICanvasPosition, INotifyPropertyChanged, IClosable, ISelectable
	{
		#region Public Constructors

		public OutputMap()
		{
			// Defaults are seeded with RaiseEvents off, and it is switched back on only after the
			// messenger subscriptions below are in place.
			RaiseEvents = false;
			SetValue(Layout.NoLayout, nameof(Layout), Operation.DefaultValue, true, true);
			SetValue(0.0, nameof(AspectRatio), Operation.DefaultValue, true, true);
			SetValue(CutToBlack.Off, nameof(CutToBlack), Operation.DefaultValue, true, true);
			SetValue(DisplayType.Monitor, nameof(DisplayType), Operation.DefaultValue, true, true);
			SetValue(true, nameof(IncludeInPreview), Operation.DefaultValue, true, true);
			SetValue(true, nameof(IsEnabled), Operation.DefaultValue, true, true);
			SetValue(true, nameof(IsVisible), Operation.DefaultValue, true, true);
			SetValue(false, nameof(IsLocked), Operation.DefaultValue, true, true);

			// Both tokens are kept in fields so OnClosed can unsubscribe. Every map receives every
			// such message, and the handlers filter by Configuration.
			_configurationLoadCompletedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>()
				.Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
			_undoRedoCompleteMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>()
				.Subscribe<UndoRedoCompleteMessage>(OnUndoRedoComplete);
			RaiseEvents = true;
		}

		#endregion Public Constructors

		#region Protected Methods

		protected override void OnClosed()
		{
			// Releases the two constructor subscriptions before the base close logic runs. The
			// token fields are passed by ref.
			Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
			Messenger?.UnsubscribeGuarded(ref _undoRedoCompleteMessageToken);

			base.OnClosed();
		}

		#endregion Protected Methods

		#region Private Methods

		// For the initial Load we could get the listener for this object added before the OutputConnector has been deserialised or added to the configuration.
		// At that point the Rules would not have been applied properly, so we need to wait to allow the OutputConnector to be fully deserialised and added to the Configuration.
		// Then we can apply the rules.
		private void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage obj)
		{
			// Maps belonging to other configurations ignore the message.
			if (obj.Configuration != Configuration) return;
			ApplyRules();
		}

		// Undo Redo to the Configuration operates on the entire Configuration object, in order to ensure referential integrity in the Configuration.
		// For example, when removing an input from a Map it is restored based on the OutputConnectorName, which is the fullname of the output connector.
		// We then search for this and add it back into the OutputConnector.  Since this is operating on the entire configuration (that is, basically
		// all Configurations become new objects, they should all become equal.  Aspect Ratios are calculated based on map values
		// [which means they are normalized]
		// so we need to recalculate the aspect ratios.
		private void OnUndoRedoComplete(UndoRedoCompleteMessage obj)
		{
			if (obj.Sender != Configuration) return;
			// Recaptures AspectRatio and CanvasAspectRatio from the restored editor and canvas
			// sizes, then re-evaluates the validation flags.
			CaptureAspectRatio();
			ApplyRules();
		}

		/// <summary>
		/// Called by OutputMapCollection to forward a layout frame-rate change. Only a map on that
		/// exact layout re-validates.
		/// </summary>
		public void OnLayoutFrameRateChanged(LayoutFrameRateChangedMessage obj)
		{
			if (obj.Layout != Layout) return;

			ApplyRules();
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Recomputes the three validation flags: frame-rate mismatch, canvas bounds, and map
		/// values through ApplyMapValueRules. Each flag's setter adds or removes its own error
		/// entry.
		/// </summary>
		public void ApplyRules()
		{
			// A layout whose FrameRateObject is FrameRate.NullFrameRate never reports a mismatch.
			// Otherwise the layout's frame rate must equal the connector's Resolution.
			HasFrameRateMismatch = Layout?.FrameRateObject != FrameRate.NullFrameRate && Layout?.FrameRateObject != OutputConnector.Resolution;

			// The fallback canvas spans -32000 to 32000 on each axis (left -32000, width 64000).
			PortableRect configurationCanvas = Configuration?.Variant?.PixelEditorCanvasRect ?? DefaultCanvasRect;
			// Builds the rectangle from its center and size using integer division. Center (0,0),
			// width 1920 and height 1080 give left -960 and top -540. An odd width of 1921 also
			// gives left -960, so the right edge reaches 961.
			TransformableRect transformableRect =
				new TransformableRect(
				CanvasCenterX - CanvasWidth / 2,
				CanvasCenterY - CanvasHeight / 2,
				CanvasWidth,
				CanvasHeight);

			// The containment test uses the bounding box taken after rotation, not the unrotated
			// rectangle.
			transformableRect.RotateTransform(Rotation);
			HasInvalidCanvasCoordinates = !configurationCanvas.ContainsPortableRect(transformableRect.BoundingBox);

			ApplyMapValueRules();
		}

		#endregion Public Methods

		#region Public Properties

		/// <summary>
		/// IsOnLayout and CanAddToLayout are raised only when SetValue reports a change. ApplyRules
		/// runs on every assignment because the frame-rate check depends on the layout.
		/// </summary>
		[Panther.Core.Devices.CustomTypeConverters.PropertyTypeConverter(
			typeof(Panther.Core.Devices.CustomTypeConverters.ReferencedLayoutTypeConverter))]
		[SerializationOrder(60)]
		public Layout Layout
		{
			get { return (Layout)GetValue(); }
			set
			{
				if (SetValue(value))
				{
					RaisePropertyChanged("IsOnLayout");
					RaisePropertyChanged("CanAddToLayout");
				}
				ApplyRules();
			}
		}

		#endregion Public Properties

		#region Private Fields

		/// <summary>
		/// Example: slot 2, output 3 and map 4 give "Slot2.Out3.Maps.Map4". The FullName setter
		/// parses the map number back out of such a name.
		/// </summary>
		public static readonly string NameFormat = "Slot{0}.Out{1}.Maps.Map{2}";

		private MvxSubscriptionToken _configurationLoadCompletedMessageToken;
		private MvxSubscriptionToken _undoRedoCompleteMessageToken;

		#endregion Private Fields

		#region Commands

		#endregion Commands

		#region Public Properties

		[XmlIgnore]
		[MvxInject]
		public IApplicationService ApplicationService { get; set; }

		/// <summary>
		/// Falls back to Canvas when no application service or settings are present, so the Editor*
		/// values then use canvas units.
		/// </summary>
		public PixelMode EditorPixelMode => ApplicationService?.ApplicationSettings?.EditorPixelMode ?? PixelMode.Canvas;

		public bool IsCanvasValues => EditorPixelMode == PixelMode.Canvas;
		public VideoOutputConnector OutputConnector { get; set; } = VideoOutputConnector.NoVideoOutputConnector;

		/// <summary>
		/// Used by ApplyRules when the configuration or its variant supplies no
		/// PixelEditorCanvasRect.
		/// </summary>
		private static readonly PortableRect DefaultCanvasRect = new PortableRect(-32000, -32000, 64000, 64000);

		#endregion Public Properties

		#region Map

		/// <summary>
		/// Map values count as valid only with a non-empty Alias and a non-zero MapWidth and
		/// MapHeight. Only zero is rejected here.
		/// </summary>
		public bool IsValid => !string.IsNullOrEmpty(Alias) && MapWidth != 0 && MapHeight != 0;

		public override string FullName
		{
			// A null anywhere in the connector, card or slot chain puts 0 in that position of the
			// name.
			get { return string.Format(NameFormat, OutputConnector?.Card?.Slot?.Number ?? 0, OutputConnector?.Number ?? 0, Number); }
			set
			{
				// the name may be a custom name, so we need to check
				Match m = Regex.Match(value, @"Map(?<NUMBER>\d+)");

				// Only the map number is taken from the value: "Slot2.Out3.Maps.Map7" sets Number
				// to 7. The slot and output parts are ignored. A name with no "Map" followed by
				// digits leaves Number unchanged.
				if (m.Success)
					Number = int.Parse(m.Groups["NUMBER"].Value);
			}
		}

		public override string Alias
		{
			get
			{
				var baseAlias = base.Alias;

				// A stored alias that is NULL or equal to FullName is replaced by AutoAlias when
				// the connector sits in a slot. Any other stored alias is returned as it is.
				return
					(baseAlias == NULL ||
					baseAlias == FullName) &&
					OutputConnector?.Card?.Slot != null ?
					AutoAlias :
					baseAlias;
			}
			set
			{
				// When a slot is known, a NULL alias is stored as the current AutoAlias text. From
				// then on it stays at that text instead of following later renumbering.
				if (value == NULL &&
					OutputConnector?.Card?.Slot != null)
				{
					value = AutoAlias;
				}
				base.Alias = value;
			}
		}

		public virtual string AliasFormat => "{0}v{1}";
		/// <summary>
		/// With AliasFormat "{0}v{1}", a connector alias "Out3" and Number 2 give "Out3v2". With no
		/// slot the result is an empty string.
		/// </summary>
		public virtual string AutoAlias =>
			OutputConnector?.Card?.Slot == null ?
			"" :
			string.Format(AliasFormat, OutputConnector.Alias, Number);

		public DisplayType DisplayType
		{
			get { return (DisplayType)GetValue(); }
			set { SetValue(value); }
		}

		public bool IsCanvasWatch => DisplayType == DisplayType.CanvasWatcher;

		public bool IncludeInPreview
		{
			get { return (bool)GetValue(); }
			set { SetValue(value); }
		}

		[DoNotResetProperty]
		public string Equipment
		{
			get { return (string)GetValue(); }
			// Double quotes are stripped before the value is stored.
			set { SetValue(value.Replace("\"", "")); }
		}
		#endregion Map

		#region Map

		[DoNotResetProperty]
		public int Number
		{
			get { return (int)GetValue(); }
			set
			{
				// FullName is built from Number, so its change is raised only when Number actually
				// changes.
				if (SetValue(value))
				{
					RaisePropertyChanged("FullName");
				}
			}
		}

		[DoNotResetProperty]
		public PortableColor DefaultColor { get; set; }

		[DoNotResetProperty]
		[SerializationOrder(10)]
		public PortableColor MapColor
		{
			get { return (PortableColor)GetValue(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Map-value setters re-check only IsValid; they do not re-run the canvas-bounds or
		/// frame-rate checks.
		/// </summary>
		[DoNotResetProperty]
		[SerializationOrder(20)]
		public int MapX
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyMapValueRules();
			}
		}

		[DoNotResetProperty]
		[SerializationOrder(30)]
		public int MapY
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyMapValueRules();
			}
		}

		[DoNotResetProperty]
		[SerializationOrder(40)]
		public int MapWidth
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyMapValueRules();
			}
		}

		[DoNotResetProperty]
		[SerializationOrder(50)]
		public int MapHeight
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyMapValueRules();
			}
		}

		/// <summary>
		/// Number of pixels the map covers, e.g. 1920 x 1080 = 2073600.
		/// </summary>
		public int PixelLoad => MapWidth * MapHeight;

		/// <summary>
		/// True for any Layout value that is not a NoLayout instance.
		/// </summary>
		public bool IsOnLayout => !(Layout is NoLayout);

		public bool CanAddToLayout => !IsOnLayout;

		/// <summary>
		/// Canvas geometry setters re-run the full ApplyRules, so moving, resizing or rotating
		/// re-validates canvas bounds as well as map values.
		/// </summary>
		[SerializationOrder(70)]
		public int CenterX
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyRules();
			}
		}
		[SerializationOrder(80)]
		public int CenterY
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyRules();
			}
		}
		[SerializationOrder(90)]
		public int Width
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyRules();
			}
		}
		[SerializationOrder(100)]
		public int Height
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyRules();
			}
		}
		[SerializationOrder(110)]
		public int Rotation
		{
			get { return (int)GetValue(); }
			set
			{
				SetValue(value);
				ApplyRules();
			}
		}

		public CutToBlack CutToBlack
		{
			get { return (CutToBlack)GetValue(); }
			set { SetValue(value); }
		}

		#endregion Map

		#region Locater

		public bool IsSelected
		{
			get { return (bool)GetValue(); }
			// Selection is stored without undo tracking.
			set { SetValueNoTrackUndo(value); }
		}
		public bool IsVisualDirty { get; set; }

		/// <summary>
		/// Only maps on the canvas of the message's layout respond.
		/// </summary>
		public bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj)
		=> obj.Canvas == Layout?.Canvas;

		public double EditorTop
		{
			get
			{
				// Physical mode scales the canvas top by the vertical pixel size. For example,
				// center Y 500, height 200 and PhysicalYPixelSize 1.5 give (500-100)*1.5 = 600.
				// Canvas mode uses canvas units directly, and any other mode gives 0. Bezels are
				// always 0 here.
				return EditorPixelMode switch
				{
					PixelMode.Physical => (CanvasCenterY - CanvasHeight / 2) * PhysicalYPixelSize - BezelTop,
					PixelMode.Canvas => CanvasTop - BezelTop,
					_ => 0.0,
				};
			}
		}

		public double EditorLeft
		{
			get
			{
				// Unlike the other Physical values, the left edge falls back to WallXPixelSize
				// when PhysicalXPixelSize is zero or negative.
				return EditorPixelMode switch
				{
					PixelMode.Physical => (CanvasCenterX - CanvasWidth / 2) * (PhysicalXPixelSize <= 0 ? WallXPixelSize : PhysicalXPixelSize) - BezelLeft,
					PixelMode.Canvas => CanvasLeft - BezelLeft,
					_ => 0.0,
				};
			}
		}

		public double EditorWidth
		{
			get
			{
				return EditorPixelMode switch
				{
					PixelMode.Physical => CanvasWidth * PhysicalXPixelSize,
					PixelMode.Canvas => CanvasWidth,
					_ => 0.0,
				};
			}
		}

		public double EditorHeight
		{
			get
			{
				return EditorPixelMode switch
				{
					PixelMode.Physical => CanvasHeight * PhysicalYPixelSize,
					PixelMode.Canvas => CanvasHeight,
					_ => 0.0,
				};
			}
		}

		/// <summary>
		/// Bezels are added only in Physical mode. Because every bezel is 0, the full sizes equal
		/// EditorWidth and EditorHeight.
		/// </summary>
		public double EditorWidthFull
		{
			get
			{
				return EditorPixelMode switch
				{
					PixelMode.Physical => EditorWidth + BezelLeft + BezelRight,
					PixelMode.Canvas => EditorWidth,
					_ => 0.0,
				};
			}
		}

		public double EditorHeightFull
		{
			get
			{
				return EditorPixelMode switch
				{
					PixelMode.Physical => EditorHeight + BezelTop + BezelBottom,
					PixelMode.Canvas => EditorHeight,
					_ => 0.0,
				};
			}
		}

		#endregion Locater

		// This is basically a RestoreAspectRatio, it retains a fixed shape for the Map on the Layout in the GenlockPixelEditor.
		// It is important to recognize that the EditorHeight and EditorWidth are determined by the PixelEditorSettings and not
		// by the logical size of the Map. Thus it makes sense to recompute the aspect ratio at certain times. When changes happen such
		// that the EditorHeight, EditorWidth, or AspectRatio change will force us to resize or adjust the Map to restore the AspectRatio;
		// at that point we may want to recompute the aspect ratio.  Those are times like:
		// *Layout Mode changes.
		// *Wall X and Wall Y sizes change
		// *Wall Bezel sizes change.

		#region AspectRatio

		public double OldWallXPixelSize { get { return (double)GetValue(); } set { SetValue(value); } }
		public double OldWallYPixelSize { get { return (double)GetValue(); } set { SetValue(value); } }
		public double WallXPixelSize { get { return (double)GetValue(); } set { SetValue(value); } }
		public double WallYPixelSize { get { return (double)GetValue(); } set { SetValue(value); } }

		public double AspectRatio
		{
			get { return (double)GetValue(); }
			set { SetValue(value); }
		}

		public double CanvasAspectRatio
		{
			get { return (double)GetValue(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Example: an editor size of 1920x1080 gives AspectRatio 0.5625. A zero width stores 0
		/// instead of dividing. CanvasHeight is cast to double so the canvas ratio is not
		/// integer-divided.
		/// </summary>
		public void CaptureAspectRatio()
		{
			AspectRatio = EditorWidth == 0 ? 0 : EditorHeight / EditorWidth;
			CanvasAspectRatio = CanvasWidth == 0 ? 0 : (double)CanvasHeight / CanvasWidth;
		}

		#endregion AspectRatio

		#region Bezel

		/// <summary>
		/// Raises change notifications for all eight bezel properties after the base mode update,
		/// so bindings re-read them even though they are constant.
		/// </summary>
		public override void UpdatePixelMode()
		{
			base.UpdatePixelMode();
			RaisePropertyChanged(nameof(BezelLeft));
			RaisePropertyChanged(nameof(BezelTop));
			RaisePropertyChanged(nameof(BezelRight));
			RaisePropertyChanged(nameof(BezelBottom));
            RaisePropertyChanged(nameof(PhysicalBezelLeft));
            RaisePropertyChanged(nameof(PhysicalBezelTop));
            RaisePropertyChanged(nameof(PhysicalBezelRight));
            RaisePropertyChanged(nameof(PhysicalBezelBottom));
        }

        /// <summary>
        /// Every bezel reads as 0, and assignments are discarded.
        /// </summary>
        public int BezelLeft
		{
			get => 0;
			set { }
		}

		public int BezelTop
		{
			get => 0;
			set { }
		}

		public int BezelRight
		{
			get => 0;
			set { }
		}

		public int BezelBottom
		{
			get => 0;
			set { }
		}
		#endregion Bezel

		#region PixelSize

		/// <summary>
		/// Outside canvas mode this is editor width per map pixel: EditorWidth 3840 over MapWidth
		/// 1920 gives 2.0. A zero MapWidth falls back to PhysicalXPixelSize.
		/// </summary>
		public double CalculatedXPixelSize => IsCanvasValues ?
			PhysicalXPixelSize :
			MapWidth == 0 ? PhysicalXPixelSize : EditorWidth / MapWidth;

		public double CalculatedYPixelSize => IsCanvasValues ?
			PhysicalYPixelSize :
			MapHeight == 0 ? PhysicalYPixelSize : EditorHeight / MapHeight;

		public double XPixelSize => PhysicalXPixelSize;

		public double YPixelSize => PhysicalYPixelSize;

		public double PhysicalXPixelSize
		{
			get { return (double)GetValue(); }
			set { SetValue(value); }
		}

		public double PhysicalYPixelSize
		{
			get { return (double)GetValue(); }
			set { SetValue(value); }
		}

        public int PhysicalBezelTop { get => 0; set { } }

        public int PhysicalBezelBottom { get => 0; set { } }

        public int PhysicalBezelLeft { get => 0; set { } }

        public int PhysicalBezelRight { get => 0; set { } }
		#endregion PixelSize

		#region Canvas

		/// <summary>
		/// The Canvas* properties alias CenterX, CenterY, Width, Height and Rotation, so writing
		/// them triggers ApplyRules.
		/// </summary>
		public int CanvasCenterX { get => CenterX; set => CenterX = value; }
		public int CanvasCenterY { get => CenterY; set => CenterY = value; }

		/// <summary>
		/// Uses integer division: center 50 with width 101 gives left 0 and right 101.
		/// </summary>
		public int CanvasLeft => CanvasCenterX - CanvasWidth / 2;

		public int CanvasTop => CanvasCenterY - CanvasHeight / 2;

		public int CanvasRight => CanvasLeft + CanvasWidth;

		public int CanvasBottom => CanvasTop + CanvasHeight;

		public int CanvasWidth { get => Width; set => Width = value; }
		public int CanvasHeight { get => Height; set => Height = value; }

		public int CanvasRotation { get => Rotation; set => Rotation = value; }

		public int CanvasBezelLeft => 0;
		public int CanvasBezelTop => 0;
		public int CanvasBezelRight => 0;
		public int CanvasBezelBottom => 0;

		public int Zorder { get; set; }

		/// <summary>
		/// The three Has* validation flags share one pattern. They store the value without undo
		/// tracking, then add an error keyed by the property name when true, or remove it when
		/// false.
		/// </summary>
		public bool HasFrameRateMismatch
		{
			get { return (bool)GetValue(); }
			set
			{
				SetValueNoTrackUndo(value);
				if (value)
				{
					AddError(LocalStrings.Output_FrameRateMismatch, "HasFrameRateMismatch");
					return;
				}
				RemoveError("HasFrameRateMismatch");
			}
		}

		public bool HasInvalidCanvasCoordinates
		{
			get { return (bool)GetValue(); }
			set
			{
				SetValueNoTrackUndo(value);
				if (value)
				{
					AddError(LocalStrings.Canvas_InvalidOutputCoordinates, "HasInvalidCanvasCoordinates");
					return;
				}
				RemoveError("HasInvalidCanvasCoordinates");
			}
		}

		public bool HasPositionError
		{
			get { return (bool)GetValue(); }
			set { SetValue(value); }
		}

		public PortablePoint InitialDropPoint { get; set; }

		public bool ShouldSnapToBezel => true;

		public bool IsLocked
		{
			get { return (bool)GetValue(); }
			set { SetValue(value); }
		}
		public bool IsVisible
		{
			get { return (bool)GetValue(); }
			set { SetValue(value); }
		}

		public IPlaceableItem? Parent { get; set; }

		/// <summary>
		/// A map never reports itself as a child. IsParent depends only on Children having entries.
		/// </summary>
		public bool IsChild => false;

		public bool IsParent => Children != null && Children.Count > 0;

		#endregion Canvas

		#region Preview

		/// <summary>
		/// Validates only the map values; the canvas and frame-rate checks need ApplyRules.
		/// </summary>
		public void ApplyMapValueRules()
		{
			HasInvalidMapValues = !IsValid;
		}

		[DoNotResetProperty]	// default value is true
		public virtual bool IsEnabled
		{
			get { return (bool)GetValue(); }
			set { SetValue(value); }
		}

		public bool HasInvalidMapValues
		{
			get { return (bool)GetValue(); }
			set
			{
				SetValueNoTrackUndo(value);
				if (value)
				{
					AddError("Output map values are invalid", "HasInvalidMapValues");
					return;
				}
				RemoveError("HasInvalidMapValues");
			}
		}

		#endregion Preview

        #region IPlaceableItem

        public List<IPlaceableItem> Children { get; set; } = new List<IPlaceableItem>();
        #endregion IPlaceableItem

        /// <summary>
        /// Rules are evaluated before the base deserialisation hook runs. They run again when a
        /// ConfigurationLoadCompletedMessage arrives for this configuration.
        /// </summary>
        public override void OnDeserialised(XElement node, ISerializeManager manager, params object[] parameters)
		{
			ApplyRules();
			base.OnDeserialised(node, manager, parameters);
		}
	}

    #region PortableMapCollection

	public class OutputMapCollection : ObservableNotifiableCollection<OutputMap>
	{
		public VideoOutputConnector Connector { get; set; }

		public OutputMapCollection(VideoOutputConnector connector)
		{
			Connector = connector;
		}

		/// <summary>
		/// Each inserted map takes the collection's connector and that connector's configuration
		/// before it is added. FullName, Alias and the message filters then refer to them.
		/// </summary>
		protected override void InsertItem(int index, OutputMap item)
		{
			item.OutputConnector = Connector;
			item.Configuration = Connector.Configuration;

			// Unnumbered maps get Count + 1, using the count before insertion. A map added to a
			// collection of 3 becomes number 4.
			if (item.Number == 0)
				item.Number = Count + 1;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			// The removed map is pointed at NoVideoOutputConnector before removal, which detaches
			// it from this connector.
			this[index].OutputConnector = VideoOutputConnector.NoVideoOutputConnector;
			base.RemoveItem(index);
		}

		public void RevertToDefaults()
		{
			foreach (OutputMap outputMap in this)
				outputMap.RevertToDefaults();
		}

		public void ApplyRules()
		{
			foreach (OutputMap outputMap in this)
				outputMap.ApplyRules();
		}

		/// <summary>
		/// Forwards the message to every map. Each map ignores it unless it is on the message's
		/// layout.
		/// </summary>
		public void OnLayoutFrameRateChanged(LayoutFrameRateChangedMessage obj)
		{
			foreach (OutputMap outputMap in this)
				outputMap.OnLayoutFrameRateChanged(obj);
		}
	}

	#endregion PortableMapCollection
}
