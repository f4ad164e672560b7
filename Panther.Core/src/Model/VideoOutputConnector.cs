/*
 * Models one video output, with most settings stored in a value store keyed by property name
 * through GetValue and SetValue. Setters for geometry, overlaps, colour scale and layout call
 * ApplyRules, which recomputes the frame-rate, canvas-bounds and overlap flags; each flag's setter
 * adds or removes a matching error. A resolution change goes through ApplyResolutionChange, which
 * copies the active size onto the canvas, reruns the rules and the card's resolution rules, and
 * then publishes completion messages. Editor geometry and bezel values are converted on each read
 * according to the application's editor pixel mode. The 32 output maps are created lazily and
 * written inside the connector's XML node, with deserialisation restoring maps before the rules
 * run.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model.Equipment;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.EdgeBlend;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Panther.Core.Model
{
    public abstract partial class VideoOutputConnector : OutputConnector, IViewport, IClosable, IAudioOutputConnector, IVPVideoOutputConnector
    {
        #region S-Curve Backing Field

        const double MinimumSCurve = 0.3;

        #endregion

        /// <summary>
        /// This is the fallback bounds for valid canvas placement when the variant gives none: it
        /// spans from -32000 to 32000 on both axes.
        /// </summary>
        private readonly PortableRect _defaultCanvasRect = new PortableRect(-32000, -32000, 64000, 64000);

        /// <summary>
        /// When false, the Resolution setter still stores the new value, but ApplyResolutionChange
        /// returns at once, so canvas size, rules and messages are not updated.
        /// </summary>
        public bool ShouldApplyResolutionChange { get; set; } = true;

        #region Display Type

        [DoNotResetProperty]
        public HDMI HDMI
        {
            get => (HDMI)GetValue(nameof(HDMI));
            set => SetValueNoTrackUndo(value, nameof(HDMI));
        }

        /// <summary>
        /// The base class offers only SDR_YCCL_709, the same value FixAutoColourScale substitutes
        /// for a stored AUTO.
        /// </summary>
        public virtual ColourScale[] SupportedColourScales => [ColourScale.SDR_YCCL_709];

        [DoNotResetProperty]
        public ColourScale ColourScale
        {
            get => (ColourScale)GetValue(nameof(ColourScale));
            set
            {
                SetValue(value, nameof(ColourScale));
                // Reruns the rules after each colour scale change.
                ApplyRules();
            }
        }

        /// <summary>
        /// Empty when Card is null or is not an OutputCard.
        /// </summary>
        public virtual ColourSampling[] SupportedColourSampling => (Card as OutputCard)?.SupportedColourSampling ?? [];

        public virtual DisplayType[] SupportedDisplayType => [DisplayType.None, DisplayType.Monitor, DisplayType.Projector];

        public ColourSampling ColourSampling
        {
            get => (ColourSampling)GetValue(nameof(ColourSampling));
            set => SetValue(value, nameof(ColourSampling));
        }

        public bool IncludeInPreview
        {
            get => (bool)GetValue(nameof(IncludeInPreview));
            set => SetValue(value, nameof(IncludeInPreview));
        }

        #endregion

        #region Canvas Properties

        public bool IsCanvasWatch => DisplayType == DisplayType.CanvasWatcher;

        #endregion

        #region Overlap Properties and Methods
        /// <summary>
        /// Falls back to 500 with no configuration; ApplyRules flags any overlap strictly greater
        /// than this value.
        /// </summary>
        public int MaxOverlapPixels => Configuration?.Variant.MaxOverlapPixels ?? 500;

        // This property is used on edge blend view model to decide if the percentage based
        // overlap calculations should be applied according to the value of this property.
        // For different outputs they may be null. In those cases percentage based update op
        // should not updates. 
        public EdgeBlendPairOverlapSide? OverlappingSides { get; set; } = null;
        #endregion

        public bool IsProjector => DisplayType is DisplayType.Projector;

        #region Edge blending and gamma properties

        public bool IsSettingOverlap { get; set; } = false;

        public EdgeBlend_Mode EdgeBlendMode
        {
            get => (EdgeBlend_Mode)GetValue(nameof(EdgeBlendMode));
            set => SetValue(value, nameof(EdgeBlendMode));
        }

        public OuterGrid OuterGrid
        {
            get => (OuterGrid)GetValue(nameof(OuterGrid));
            set => SetValueNoTrackUndo(value, nameof(OuterGrid));
        }

        public InnerGrid InnerGrid
        {
            get => (InnerGrid)GetValue(nameof(InnerGrid));
            set => SetValueNoTrackUndo(value, nameof(InnerGrid));
        }

        public int LeftEBPos
        {
            get => (int)GetValue(nameof(LeftEBPos));
            set => SetValue(value, nameof(LeftEBPos));
        }

        public int RightEBPos
        {
            get => (int)GetValue(nameof(RightEBPos));
            set => SetValue(value, nameof(RightEBPos));
        }

        public int TopEBPos
        {
            get => (int)GetValue(nameof(TopEBPos));
            set => SetValue(value, nameof(TopEBPos));
        }

        public int BottomEBPos
        {
            get => (int)GetValue(nameof(BottomEBPos));
            set => SetValue(value, nameof(BottomEBPos));
        }

        public int LeftOverlap
        {
            get => (int)GetValue(nameof(LeftOverlap));
            set
            {
                SetValue(value, nameof(LeftOverlap));
                // Each overlap setter stores its value and then reruns the rules; with a maximum
                // of 500, setting LeftOverlap to 600 sets HasInvalidEdgeBlendOverlapValues.
                ApplyRules();
            }
        }

        public int RightOverlap
        {
            get => (int)GetValue(nameof(RightOverlap));
            set
            {
                SetValue(value, nameof(RightOverlap));
                ApplyRules();
            }
        }

        public int TopOverlap
        {
            get => (int)GetValue(nameof(TopOverlap));
            set
            {
                SetValue(value, nameof(TopOverlap));
                ApplyRules();
            }
        }

        public int BottomOverlap
        {
            get => (int)GetValue(nameof(BottomOverlap));
            set
            {
                SetValue(value, nameof(BottomOverlap));
                ApplyRules();
            }
        }

        public int CentreBB
        {
            get => (int)GetValue(nameof(CentreBB));
            set => SetValue(value, nameof(CentreBB));
        }

        public int LeftBB
        {
            get => (int)GetValue(nameof(LeftBB));
            set => SetValue(value, nameof(LeftBB));
        }

        public int RightBB
        {
            get => (int)GetValue(nameof(RightBB));
            set => SetValue(value, nameof(RightBB));
        }

        public int TopBB
        {
            get => (int)GetValue(nameof(TopBB));
            set => SetValue(value, nameof(TopBB));
        }

        public int BottomBB
        {
            get => (int)GetValue(nameof(BottomBB));
            set => SetValue(value, nameof(BottomBB));
        }

        public double GammaRed
        {
            get => (double)GetValue(nameof(GammaRed));
            set => SetValue(value, nameof(GammaRed));
        }

        public double GammaGreen
        {
            get => (double)GetValue(nameof(GammaGreen));
            set => SetValue(value, nameof(GammaGreen));
        }

        public double GammaBlue
        {
            get => (double)GetValue(nameof(GammaBlue));
            set => SetValue(value, nameof(GammaBlue));
        }

        public double SCurve
        {
            get => (double)GetValue(nameof(SCurve));
            set
            {
                // Only a lower bound is enforced: 0.1 is stored as 0.3, while values above 1 are
                // stored unchanged.
                if (value < MinimumSCurve)
                {
                    value = MinimumSCurve;
                }

                SetValue(value, nameof(SCurve));
            }
        }

        public void SetBlackBoost(int blackBoost)
        {
            // Splits the boost across the sides: 10 gives ceil(3.33) = 4 for left and top and
            // floor(3.33) = 3 for right and bottom, while the centre keeps 10; 9 gives 3 on every
            // side.
            var firstPart = Convert.ToInt32(Math.Ceiling(blackBoost / 3.0));
            var secondPart = Convert.ToInt32(Math.Floor(blackBoost / 3.0));
            CentreBB = blackBoost;
            LeftBB = firstPart;
            TopBB = firstPart;
            RightBB = secondPart;
            BottomBB = secondPart;
        }

        public void ResetEdgeBlend(bool clearGammaValue = false)
        {
            EdgeBlendMode = EdgeBlend_Mode.Off;
            OuterGrid = OuterGrid.Off;
            InnerGrid = InnerGrid.Off;
            // The overlaps are zeroed inside an IgnoreEdgeBlendOverlapChange scope that is
            // disposed after the fourth assignment; each setter still calls ApplyRules.
            using (new IgnoreEdgeBlendOverlapChange(this))
            {
                RightOverlap = 0;
                LeftOverlap = 0;
                TopOverlap = 0;
                BottomOverlap = 0;
            }

            BottomEBPos = 0;
            TopEBPos = 0;
            LeftEBPos = 0;
            RightEBPos = 0;
            TopBB = 0;
            CentreBB = 0;
            BottomBB = 0;
            LeftBB = 0;
            RightBB = 0;
            // SCurve is reset to 1, not to the 0.3 minimum used as the constructor default.
            SCurve = 1;

            // Gamma is left unchanged unless the caller asks for it to be cleared.
            if (clearGammaValue)
            {
                GammaBlue = 1;
                GammaRed = 1;
                GammaGreen = 1;
            }
        }
        #endregion

        #region Alias Properties
        public string CombinedOutputAlias
        {
            get
            {
                // For a cloned output the alias names the card slot, this output and the first
                // other connector on the card; if the card has no slot the alias is empty, and
                // with no other connector it falls back to AutoAlias.
                if (CloneOutput == CloneOutput.On)
                {
                    // when this output is cloned work out if its the left or right output that cloned this. ie. Output 1 clone 2 or Output 1 clone 4
                    var displayOutput = Card.GetConnectors().FirstOrDefault(o => o.Number != Number);

                    if (displayOutput != null)
                    {
                        if (Card?.Slot is null)
                        {
                            return "";
                        }

                        return string.Format(ClonedOutputAliasFormat, Card.Slot.Number, Number, displayOutput.Number);
                    }
                }

                return AutoAlias;
            }
        }

        /// <summary>
        /// Only a clone with a number other than 1 counts as the cloned-to output.
        /// </summary>
        public bool IsClonedTo => CloneOutput == CloneOutput.On && Number != 1;

        [DoNotResetProperty]
        [SerializationOrder(5)]
        public CloneOutput CloneOutput
        {
            get => (CloneOutput)GetValue(nameof(CloneOutput));
            set
            {
                SetValue(value, nameof(CloneOutput));
                // AutoAlias is raised by hand because the alias depends on CloneOutput.
                RaisePropertyChanged(nameof(AutoAlias));
            }
        }
        #endregion

        #region Resolution Properties

        [PropertyTypeConverter(typeof(ReferencedResolutionTypeConverter))]
        [SerializationOrder(10)]
        public Resolution Resolution
        {
            get => (Resolution)GetValue(nameof(Resolution));
            set
            {
                // A null resolution is ignored, and the size and rule updates run only when
                // SetValue returns true.
                if (value != null && SetValue(value, nameof(Resolution)))
                {
                    ApplyResolutionChange();
                    RaisePropertyChanged(nameof(Resolution));
                }
            }
        }

        /// <summary>
        /// <para>This value is set when the model is loaded and overridden when Resolution is set after.
        /// We need to know the resolution before the readcards has completed in order to create the correct canvas
        /// for the output.</para>
        /// Do not use these properties to manipulate the actual values of the loaded resolution.
        /// </summary>
        public int ResolutionWidth
        {
            get => (int)GetValue(nameof(ResolutionWidth));
            set => SetValue(value, nameof(ResolutionWidth));
        }

        /// <summary>
        /// <para>This value is set when the model is loaded and overridden when Resolution is set after.
        /// We need to know the resolution before the readcards has completed in order to create the correct canvas
        /// for the output.</para>
        /// Do not use these properties to manipulate the actual values of the loaded resolution.
        /// </summary>
        public int ResolutionHeight
        {
            get => (int)GetValue(nameof(ResolutionHeight));
            set => SetValue(value, nameof(ResolutionHeight));
        }

        /// <summary>
        /// Only changes to the active width and height alter the output's size, so only those
        /// properties re-derive the canvas and aspect ratio.
        /// </summary>
        private static readonly string[] _UpdateDisplayOnResolutionProperties = ["HActive", "VActive"];

        private void OnResolutionPropertyChanged(ResolutionPropertyChangedMessage obj)
        {
            if (ReferenceEquals(obj.Sender, Resolution))
            {
                // this is a safeguard to only handle messages we are interested in.
                if (_UpdateDisplayOnResolutionProperties.Contains(obj.PropertyName))
                {
                    ApplyResolutionChange();
                    CaptureAspectRatio();
                }

                // Any other property change on this resolution still reruns the connector rules
                // and the card's resolution rules.
                ApplyRules();
                (Card as OutputCard)?.ApplyResolutionChangedRules(this);
            }
        }

        public void ApplyResolutionRules()
        {
            (Card as OutputCard)?.ApplyResolutionChangedRules(this);
        }

        /// <summary>
        /// Compares by name only, against the Resolutions list.
        /// </summary>
        public bool IsResolutionSupported(string resolutionName) => Resolutions.Any(r => r.Name == resolutionName);

        /// <summary>
        /// A null value returns without running the action. If a subscriber marks the published
        /// request as handled, this method waits on the message and does not run the action itself;
        /// otherwise it runs the action directly.
        /// </summary>
        public async Task RequestResolutionAsync(Resolution value, Func<Task> action)
        {
            if (value is null)
            {
                return;
            }

            var message = new RequestOutputResolutionChangeAsyncMessage(this, this, value, Resolution, action);
            Messenger.Publish(message, false);

            if (message.IsHandled)
            {
                await message.WaitAsync();
                return;
            }

            await action();
        }

        public void ApplyResolutionChange()
        {
            if (!ShouldApplyResolutionChange) return;

            // The size is set first, so ApplyRules and the card rules check the new canvas
            // dimensions before the completion messages go out.
            SetResolutionProperties();
            ApplyRules();
            (Card as OutputCard)?.ApplyResolutionChangedRules(this);
            Mvx.IoCProvider.Resolve<IMvxMessenger>()?.Publish(new EditorItemSizeChangeCompletedMessage(this, this), false);
            Mvx.IoCProvider.Resolve<IMvxMessenger>()?.Publish(new OutputResolutionChangeCompletedMessage(this), false);
        }

        private void SetResolutionProperties()
        {
            // CanvasWidth and CanvasHeight write through to Width and Height, so a 1920x1080
            // resolution resizes the output around an unchanged centre and moves CanvasLeft and
            // CanvasTop.
            ResolutionWidth = Resolution.HActive;
            ResolutionHeight = Resolution.VActive;
            CanvasWidth = ResolutionWidth;
            CanvasHeight = ResolutionHeight;
        }

        public void SetDefaultResolution()
        {
            // Falls back to NullResolution if the default equipment is not in the inventory or its
            // resolution name is not in Resolutions; assigning Resolution then triggers the usual
            // change handling.
            EquipmentDisplay ed = EquipmentManagerService.DisplaysInventory.FirstOrDefault(d => d.DeviceName == DefaultEquipmentName);
            Resolution = Resolutions.FirstOrDefault(r => r.Name == ed?.Resolution) ?? Resolution.NullResolution;
        }

        #endregion

        [DoNotResetProperty]
        public DisplayType DisplayType
        {
            get => (DisplayType)GetValue(nameof(DisplayType));
            set => SetValue(value, nameof(DisplayType));
        }

        public CutToBlack CutToBlack
        {
            get => (CutToBlack)GetValue(nameof(CutToBlack));
            set => SetValue(value, nameof(CutToBlack));
        }

        [PropertyTypeConverter(typeof(ReferencedLayoutTypeConverter))]
        public Layout Layout
        {
            get => (Layout)GetValue(nameof(Layout));
            set
            {
                // The derived layout properties are raised only on an actual change, but the rules
                // rerun on every assignment.
                if (SetValue(value, nameof(Layout)))
                {
                    // update derived properties
                    RaisePropertyChanged(nameof(IsOnLayout));
                    RaisePropertyChanged(nameof(CanAddToLayout));
                }

                ApplyRules();
            }
        }

        #region Canvas Properties
        /// <summary>
        /// Layout holds the NoLayout placeholder when the output is off every layout.
        /// </summary>
        public bool IsOnLayout => !(Layout is NoLayout);

        /// <summary>
        /// The output group of the output's card.
        /// </summary>
        public int Group => Card?.Group ?? 0;

        // New Maps can only be added when the output is on a layout and is valid
        public bool CanAddToLayout => !IsOnLayout || CanAddValidMaps;
        #endregion Canvas Properties

        #region Wall/Screen Properties

        public int Width
        {
            get => (int)GetValue(nameof(Width));
            set => SetValue(value, nameof(Width));
        }

        public int Height
        {
            get => (int)GetValue(nameof(Height));
            set => SetValue(value, nameof(Height));
        }

        public int CenterX
        {
            get => (int)GetValue(nameof(CenterX));
            set
            {
                SetValue(value, nameof(CenterX));
                // Moving or rotating the output reruns the rules, because the canvas-bounds check
                // depends on centre and rotation.
                ApplyRules();
            }
        }

        public int CenterY
        {
            get => (int)GetValue(nameof(CenterY));
            set
            {
                SetValue(value, nameof(CenterY));
                ApplyRules();
            }
        }

        public int Rotation
        {
            get => (int)GetValue(nameof(Rotation));
            set
            {
                SetValue(value, nameof(Rotation));
                ApplyRules();
            }
        }

        /// <summary>
        /// Rotation by the name the editor and the VWP units use for outputs.
        /// </summary>
        public int RotateOutDeg
        {
            // Assigning through this alias sets Rotation, so it also reruns the rules.
            get => Rotation;
            set => Rotation = value;
        }

        #endregion

        #region Display Size

        #region Selection and Supress Properties
        public bool IsSelected
        {
            get => (bool)GetValue(nameof(IsSelected));
            set => SetValueNoTrackUndo(value, nameof(IsSelected));
        }
        #endregion

        // The rectangle and the controls need re-adjustment
        public bool IsVisualDirty { get; set; }

        // The rectangle and the controls already adjusted conforming to the pixel size
        public double EditorTop => (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode) switch
        {
            PixelMode.Physical => ((CanvasCenterY - CanvasHeight / 2) * PhysicalYPixelSize) - BezelTop,
            PixelMode.Canvas => CanvasTop - BezelTop,
            _ => 0,
        };

        public double EditorLeft
        {
            get
            {
                switch (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode)
                {
                    case PixelMode.Physical:
                        // Unlike EditorTop and EditorWidth, the left edge falls back to
                        // WallXPixelSize when PhysicalXPixelSize is zero or negative.
                        double xpxSize = PhysicalXPixelSize <= 0 ? WallXPixelSize : PhysicalXPixelSize;
                        return ((CanvasCenterX - CanvasWidth / 2) * xpxSize) - BezelLeft;
                    case PixelMode.Canvas:
                        {
                            return CanvasLeft - BezelLeft;
                        }
                }

                return 0;
            }
        }

        public double EditorWidth
        {
            get
            {
                // Physical mode scales the canvas width by the physical pixel size, canvas mode
                // returns the width unchanged, and any other mode returns 0.
                return (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode) switch
                {
                    PixelMode.Physical => CanvasWidth * PhysicalXPixelSize,
                    PixelMode.Canvas => CanvasWidth,
                    _ => 0,
                };
            }
        }

        public double EditorHeight
        {
            get
            {
                return (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode) switch
                {
                    PixelMode.Physical => CanvasHeight * PhysicalYPixelSize,
                    PixelMode.Canvas => CanvasHeight,
                    _ => 0,
                };
            }
        }

        public double EditorWidthFull
        {
            get
            {
                // The bezels are added only in physical mode; in canvas mode the full width equals
                // EditorWidth.
                return (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode) switch
                {
                    PixelMode.Physical => EditorWidth + BezelLeft + BezelRight,
                    PixelMode.Canvas => EditorWidth,
                    _ => 0,
                };
            }
        }

        public double EditorHeightFull
        {
            get
            {
                return (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode) switch
                {
                    PixelMode.Physical => EditorHeight + BezelTop + BezelBottom,
                    PixelMode.Canvas => EditorHeight,
                    _ => 0,
                };
            }
        }
        #endregion

        #region Origional Perpective Persistence Properties
        public double OldWallXPixelSize
        {
            get => (double)GetValue(nameof(OldWallXPixelSize));
            set => SetValue(value, nameof(OldWallXPixelSize));
        }

        public double OldWallYPixelSize
        {
            get => (double)GetValue(nameof(OldWallYPixelSize));
            set => SetValue(value, nameof(OldWallYPixelSize));
        }

        public double WallXPixelSize
        {
            get => (double)GetValue(nameof(WallXPixelSize));
            set => SetValue(value, nameof(WallXPixelSize));
        }

        public double WallYPixelSize
        {
            get => (double)GetValue(nameof(WallYPixelSize));
            set => SetValue(value, nameof(WallYPixelSize));
        }

        public double AspectRatio
        {
            get => (double)GetValue(nameof(AspectRatio));
            set => SetValue(value, nameof(AspectRatio));
        }

        public double CanvasAspectRatio
        {
            get => (double)GetValue(nameof(CanvasAspectRatio));
            set => SetValue(value, nameof(CanvasAspectRatio));
        }
        #endregion

        #region Actions

        public void CaptureAspectRatio()
        {
            // Zero widths give 0 instead of dividing; a 1920x1080 canvas gives 1080 / 1920.0 =
            // 0.5625, and the double cast prevents integer division to 0.
            AspectRatio = EditorWidth == 0 ? 0 : EditorHeight / EditorWidth;
            CanvasAspectRatio = CanvasWidth == 0 ? 0 : CanvasHeight / (double)CanvasWidth;
        }
        #endregion

        #region Bezel / Border Properties

        public override void UpdatePixelMode()
        {
            // The bezel getters change their units with the pixel mode, so both sets of bezel
            // properties are raised after a mode switch.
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

        public int BezelLeft
        {
            // Canvas mode divides the stored physical value by WallXPixelSize and rounds it, so
            // 1000 / 250 gives 4; Math.Round uses round-half-to-even, so 2.5 becomes 2. Other
            // modes return the physical value directly.
            get => (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas) ? (int)Math.Round(PhysicalBezelLeft / WallXPixelSize, 0) : PhysicalBezelLeft;
            set
            {
                // The setter mirrors the getter: canvas mode multiplies by WallXPixelSize, while
                // other modes convert through WallPixelHelper.WallPixelsToMicrons.
                if (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
                {
                    PhysicalBezelLeft = (int)Math.Round(value * WallXPixelSize, 0);
                }
                else
                {
                    PhysicalBezelLeft = WallPixelHelper.WallPixelsToMicrons(value);
                }

                RaisePropertyChanged(nameof(BezelLeft));
            }
        }

        public int BezelTop
        {
            // The top bezel also divides by the X pixel size, as do the right and bottom bezels.
            get => (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas) ? (int)Math.Round(PhysicalBezelTop / WallXPixelSize, 0) : PhysicalBezelTop;
            set
            {
                if (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
                {
                    PhysicalBezelTop = (int)Math.Round(value * WallXPixelSize, 0);
                }
                else
                {
                    PhysicalBezelTop = WallPixelHelper.WallPixelsToMicrons(value);
                }

                RaisePropertyChanged(nameof(BezelTop));
            }
        }

        public int BezelRight
        {
            get => (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas) ? (int)Math.Round(PhysicalBezelRight / WallXPixelSize, 0) : PhysicalBezelRight;
            set
            {
                if (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
                {
                    PhysicalBezelRight = (int)Math.Round(value * WallXPixelSize, 0);
                }
                else
                {
                    PhysicalBezelRight = WallPixelHelper.WallPixelsToMicrons(value);
                }

                RaisePropertyChanged(nameof(BezelRight));
            }
        }

        public int BezelBottom
        {
            get => (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas) ? (int)Math.Round(PhysicalBezelBottom / WallXPixelSize, 0) : PhysicalBezelBottom;
            set
            {
                if (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
                {
                    PhysicalBezelBottom = (int)Math.Round(value * WallXPixelSize, 0);
                }

                else
                {
                    PhysicalBezelBottom = WallPixelHelper.WallPixelsToMicrons(value);
                }

                RaisePropertyChanged(nameof(BezelBottom));
            }
        }

        #endregion

        #region Pixel Size Methods
        public double XPixelSize => PhysicalXPixelSize;

        public double CalculatedXPixelSize
        {
            get
            {
                // Canvas mode returns the physical size directly; otherwise the size is
                // EditorWidth divided by the resolution width, which in physical mode equals
                // PhysicalXPixelSize whenever the canvas width matches the resolution width.
                if (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
                {
                    return PhysicalXPixelSize;
                }

                if (ResolutionWidth != 0)
                {
                    return EditorWidth / ResolutionWidth;
                }

                // A zero resolution width returns 0 instead of dividing by zero.
                return 0;
            }
        }

        public double CalculatedYPixelSize
        {
            get
            {
                if (Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings.EditorPixelMode == PixelMode.Canvas)
                {
                    return PhysicalYPixelSize;
                }

                if (ResolutionHeight != 0)
                {
                    // Like the X version, this divides EditorHeight by the resolution height; it
                    // returns 0 when the height is 0 or the mode is neither physical nor canvas.
                    return EditorHeight / ResolutionHeight;
                }

                return 0;
            }
        }


        public double YPixelSize => PhysicalYPixelSize;
        #endregion

        #region C2M_SERVER back-end inputs --> Canvas positions
        public double PhysicalXPixelSize
        {
            get => (double)GetValue(nameof(PhysicalXPixelSize));
            set => SetValue(value, nameof(PhysicalXPixelSize));
        }

        public double PhysicalYPixelSize
        {
            get => (double)GetValue(nameof(PhysicalYPixelSize));
            set => SetValue(value, nameof(PhysicalYPixelSize));
        }

        public int PhysicalBezelTop
        {
            get => (int)GetValue(nameof(PhysicalBezelTop));
            set => SetValue(value, nameof(PhysicalBezelTop));
        }

        public int PhysicalBezelBottom
        {
            get => (int)GetValue(nameof(PhysicalBezelBottom));
            set => SetValue(value, nameof(PhysicalBezelBottom));
        }

        public int PhysicalBezelLeft
        {
            get => (int)GetValue(nameof(PhysicalBezelLeft));
            set => SetValue(value, nameof(PhysicalBezelLeft));
        }

        public int PhysicalBezelRight
        {
            get => (int)GetValue(nameof(PhysicalBezelRight));
            set => SetValue(value, nameof(PhysicalBezelRight));
        }

        /// <summary>
        /// The canvas centre, size and rotation are aliases for CenterX/CenterY, Width/Height and
        /// Rotation, so writing them goes through the same setters and rule runs.
        /// </summary>
        public int CanvasCenterX
        {
            get => CenterX;
            set => CenterX = value;
        }

        public int CanvasCenterY
        {
            get => CenterY;
            set => CenterY = value;
        }

        /// <summary>
        /// Integer division makes odd sizes asymmetric: width 1921 at centre 0 gives left -960 and
        /// right 961.
        /// </summary>
        public int CanvasLeft => CanvasCenterX - (CanvasWidth / 2);

        public int CanvasTop => CanvasCenterY - (CanvasHeight / 2);

        public int CanvasRight => CanvasLeft + CanvasWidth;

        public int CanvasBottom => CanvasTop + CanvasHeight;

        public int CanvasWidth
        {
            get => Width;
            set => Width = value;
        }

        public int CanvasHeight
        {
            get => Height;
            set => Height = value;
        }

        public int CanvasRotation
        {
            get => Rotation;
            set => Rotation = value;
        }

        /// <summary>
        /// All four canvas bezels divide by PhysicalXPixelSize, whichever side they belong to.
        /// </summary>
        public int CanvasBezelLeft => (int)Math.Round(PhysicalBezelLeft / PhysicalXPixelSize, 0);

        public int CanvasBezelTop => (int)Math.Round(PhysicalBezelTop / PhysicalXPixelSize, 0);

        public int CanvasBezelRight => (int)Math.Round(PhysicalBezelRight / PhysicalXPixelSize, 0);

        public int CanvasBezelBottom => (int)Math.Round(PhysicalBezelBottom / PhysicalXPixelSize, 0);
        #endregion

        public int Zorder { get; set; }

        public bool HasPositionError
        {
            get => (bool)GetValue(nameof(HasPositionError));
            set => SetValue(value, nameof(HasPositionError));
        }

        public PortablePoint InitialDropPoint { get; set; }

        public bool ShouldSnapToBezel => true;

        public bool IsLocked
        {
            get => (bool)GetValue(nameof(IsLocked));
            set => SetValue(value, nameof(IsLocked));
        }

        public bool IsVisible
        {
            get => (bool)GetValue(nameof(IsVisible));
            set => SetValue(value, nameof(IsVisible));
        }

        #region Layout Item Properties
        // this property is a performance optimization, so we don't need to convert each item to a placeable item in the following event handlers.
        public IPlaceableItem Parent { get; set; }

        public bool IsChild => false;

        /// <summary>
        /// True only when Children is non-null and holds at least one item.
        /// </summary>
        public bool IsParent => Children is not null && Children.Count > 0;
        #endregion

        #region EquipmentLink
        public static string NoEquipment => "[none]";

        [DoNotResetProperty]
        public string Equipment
        {
            get => (string)GetValue(nameof(Equipment));
            // Every double-quote character is removed before the name is stored.
            set => SetValue(value.Replace("\"", ""), nameof(Equipment));
        }

        /// <summary>
        /// Treats both an empty name and the [none] placeholder as having no equipment.
        /// </summary>
        public bool HasEquipment => !(string.IsNullOrEmpty(Equipment) || Equipment == NoEquipment);

        public bool IsDefaultEquipment => DefaultEquipmentName == Equipment;

        /// <summary>
        /// Also names the inventory entry that SetDefaultResolution uses to find its resolution.
        /// </summary>
        public virtual string DefaultEquipmentName { get; } = "Default 16:9";
        #endregion

        #region Audio Connector
        public bool CanAudioEnable => Configuration?.SystemSettings.SupportsAudioEnabled ?? false;

        public AudioEnable AudioEnable
        {
            get => (AudioEnable)GetValue(nameof(AudioEnable));
            set => SetValue(value, nameof(AudioEnable));
        }

        public AudioMute AudioMute
        {
            get => (AudioMute)GetValue(nameof(AudioMute));
            set => SetValue(value, nameof(AudioMute));
        }
        #endregion

        #region OutputMaps

        /// <summary>
        /// Returns True when at least one valid map is available
        /// </summary>
        public bool CanAddValidMaps => OutputMaps.Any(om => om.IsValid && !om.IsOnLayout);

        public UseMaps UseMaps
        {
            get => (UseMaps)GetValue(nameof(UseMaps));
            set => SetValue(value, nameof(UseMaps));
        }

        public UnusedSpace ShowUnusedSpace
        {
            get => (UnusedSpace)GetValue(nameof(ShowUnusedSpace));
            set => SetValue(value, nameof(ShowUnusedSpace));
        }

        private OutputMapCollection _outputMaps;
        /// <summary>
        /// Created on first access with MaxMaps entries; OnClosingMaps reads this property, so it
        /// also builds the maps if needed.
        /// </summary>
        public OutputMapCollection OutputMaps => _outputMaps ??= InitialiseMaps();

        public int MaxMaps => 32;

        private OutputMapCollection InitialiseMaps()
        {
            OutputMapCollection editableMaps = new OutputMapCollection(this);
            // The handler refreshes CanAddValidMaps and CanAddToLayout when a map's IsOnLayout
            // changes, and OnClosingMaps removes it.
            editableMaps.ItemPropertyChanged += OutputMaps_ItemPropertyChanged;

            for (int i = 1; i <= MaxMaps; i++)
            {
                // Maps are numbered from 1 to 32, and each number chooses its default hue.
                var map = CreateMap(i);
                editableMaps.Add(map);
            }

            return editableMaps;
        }

        private void OnClosingMaps()
        {
            OutputMaps.ItemPropertyChanged -= OutputMaps_ItemPropertyChanged;
        }

        private void OutputMaps_ItemPropertyChanged(object sender, ItemPropertyChangedEventArgs args)
        {
            // Fire PropertyChange events for derived properties that need to be refrshed when these
            // conditions change
            if (args.PropertyName == nameof(OutputMap.IsOnLayout))
            {
                RaisePropertyChanged(nameof(CanAddValidMaps));
                RaisePropertyChanged(nameof(CanAddToLayout));
            }
        }

        public OutputMap CreateMap(int number)
        {
            var map = ObjectCreator.Create<OutputMap>(null);
            // Events are turned off while the initial number and colours are set, so building a
            // map raises no change notifications.
            map.RaiseEvents = false;
            map.Number = number;
            map.MapColor = PortableColor.FromRGB(0, 0, 0);
            map.DefaultColor = OutputMapHues.GetColour(number);
            map.RaiseEvents = true;

            return map;
        }

        private void OnSerialiseMaps(XElement node, ISerializeManager manager)
        {
            XElement maps = new(node.PrefixWithParentNodeName("Maps"));
            // Only maps that are valid or already on a layout are written, each to its own Map
            // element.
            var validMaps = OutputMaps.Where(m => m.IsValid || m.IsOnLayout);

            foreach (var map in validMaps)
            {
                XElement mapNode = new("Map");
                maps.Add(mapNode);
                map.OnSerialise(mapNode, manager);
            }

            // The Maps element is added only when at least one map was written, so outputs with no
            // maps get no empty element.
            if (maps.Elements().Any())
            {
                node.Add(maps);
            }
        }

        private void OnDeserialisedMaps(XElement node, ISerializeManager manager)
        {
            // A prefixed name beginning with Out is treated as the older format, and the maps are
            // left at their defaults.
            if (node.PrefixWithParentNodeName("Maps").StartsWith("Out"))
            {
                // previous serialisation case. It doesn't support templates yet.
                return;
            }
            else
            {
                // Looks for the prefixed element first and falls back to a plain Maps element.
                var mapNode = node.Element(node.PrefixWithParentNodeName("Maps")) ?? node.Element("Maps");

                if (mapNode is not null)
                {
                    var mapByNames = OutputMaps.ToDictionary(m => m.FullName.ToString());
                    var excludedNodeName = "Maps.";

                    // Children whose local name begins with Maps. are skipped; the rest are
                    // matched to existing maps by their FullName attribute, and any name without a
                    // match is ignored.
                    foreach (var mapNodeChild in mapNode.Elements().Where(x => !x.Name.LocalName.StartsWith(excludedNodeName)))
                    {
                        if (mapByNames.TryGetValue(mapNodeChild.Attribute(nameof(OutputMap.FullName)).Value, out var map))
                        {
                            map.Deserialise(mapNodeChild, manager);
                        }
                    }
                }
            }
        }
        #endregion

        #region Overrides

        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            base.OnSerialise(node, manager);

            // The maps are written after the base attributes, inside the same node.
            OnSerialiseMaps(node, manager);
        }

        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            // Runs before the base parse, so a stored AUTO colour scale, in any letter case, is
            // replaced with SDR_YCCL_709 before it is read.
            FixAutoColourScale(node);
            base.OnDeserialise(node, manager, parameters);
        }

        public override void OnDeserialised(XElement node, ISerializeManager manager, params object[] parameters)
        {
            // The maps are restored before ApplyRules, so OutputMaps.ApplyRules checks the loaded
            // maps rather than the defaults.
            OnDeserialisedMaps(node, manager);
            ApplyRules();
            base.OnDeserialised(node, manager, parameters);
        }

        private void FixAutoColourScale(XElement node)
        {
            if (node.Attribute("ColourScale") == null) return;

            if (node.Attribute("ColourScale").Value.ToUpperInvariant() == "AUTO")
                node.Attribute("ColourScale").Value = ColourScale.SDR_YCCL_709.ToString();
        }

        #endregion

        #region Business Rules

        public void ApplyRules()
        {
            // HasFrameRateMismatch
            HasFrameRateMismatch = Layout.FrameRateObject != FrameRate.NullFrameRate && Layout.FrameRateObject != Resolution;

            // Uses the variant's editor canvas bounds, or the fixed range of -32000 to 32000 when
            // no variant is available.
            var invalidCanvasRect = Configuration?.Variant?.PixelEditorCanvasRect ?? _defaultCanvasRect;
            var outputRect = new TransformableRect(CanvasCenterX - CanvasWidth / 2, CanvasCenterY - CanvasHeight / 2, CanvasWidth, CanvasHeight);
            // The bounding box after rotation is what gets checked: a 1920x1080 output centred at
            // 0 and rotated 90 degrees tests a 1080x1920 box.
            outputRect.RotateTransform(Rotation);

            HasInvalidCanvasCoordinates = !invalidCanvasRect.ContainsPortableRect(outputRect.BoundingBox);

            // Each side is checked separately; a value equal to MaxOverlapPixels is still
            // accepted.
            HasInvalidEdgeBlendOverlapValues = RightOverlap > MaxOverlapPixels || LeftOverlap > MaxOverlapPixels || TopOverlap > MaxOverlapPixels || BottomOverlap > MaxOverlapPixels;

            OutputMaps.ApplyRules();
        }

        /// <summary>
        /// Does nothing in this class; subclasses can override it.
        /// </summary>
        public virtual void ApplyPixelClockRules(VideoOutputConnector linkedOutput)
        {
        }

        public bool HasFrameRateMismatch
        {
            get => (bool)GetValue(nameof(HasFrameRateMismatch));
            set
            {
                SetValueNoTrackUndo(value, nameof(HasFrameRateMismatch));
                // A mismatch adds the error under both this flag and Resolution, and clearing it
                // removes both.
                if (value)
                {
                    AddError(LocalStrings.Output_FrameRateMismatch, nameof(HasFrameRateMismatch));
                    AddError(LocalStrings.Output_FrameRateMismatch, nameof(Resolution));
                }
                else
                {
                    RemoveError(nameof(HasFrameRateMismatch));
                    RemoveError(nameof(Resolution));
                }
            }
        }

        public bool HasInvalidCanvasCoordinates
        {
            get => (bool)GetValue(nameof(HasInvalidCanvasCoordinates));
            set
            {
                SetValueNoTrackUndo(value, nameof(HasInvalidCanvasCoordinates));
                // The error is added or removed each time ApplyRules writes the flag, so the error
                // follows the latest bounds check.
                if (value)
                {
                    AddError(LocalStrings.Canvas_InvalidOutputCoordinates, nameof(HasInvalidCanvasCoordinates));
                }
                else
                {
                    RemoveError(nameof(HasInvalidCanvasCoordinates));
                }
            }
        }

        public bool HasPixelClockMismatch
        {
            get => (bool)GetValue(nameof(HasPixelClockMismatch));
            set => SetValueNoTrackUndo(value, nameof(HasPixelClockMismatch));
        }

        public bool HasInvalidEdgeBlendOverlapValues
        {
            get => (bool)GetValue(nameof(HasInvalidEdgeBlendOverlapValues));
            set
            {
                SetValueNoTrackUndo(value, nameof(HasInvalidEdgeBlendOverlapValues));
                if (value)
                {
                    AddError(LocalStrings.EdgeBlend_InvalidOverlapValues, nameof(HasInvalidEdgeBlendOverlapValues));
                }
                else
                {
                    RemoveError(nameof(HasInvalidEdgeBlendOverlapValues));
                }
            }
        }

        #endregion

        /// <summary>
        /// A shared placeholder instance for a missing video output.
        /// </summary>
        public static readonly NoVideoOutputConnector NoVideoOutputConnector = new NoVideoOutputConnector();
        public override string ToString() => $"{base.ToString()} Layout[{Layout}] Resolution[{Resolution}] CloneOutput[{CloneOutput}] IsClonedTo[{IsClonedTo}] IsEnabled[{IsEnabled}]";
    }
}
