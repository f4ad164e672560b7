/*
 * Holds the editable alias, colour and rectangle of one input map inside the manage-maps dialog,
 * and Update copies them back to the InputMap. Alias changes are checked by the configuration's
 * alias checker and against the sibling maps in OtherMaps. ApplyRules checks the rectangle against
 * Parent's resolution. Both checks report through the error collection that IsValid reads. Mouse
 * calls move the map while it is being dragged, clamped inside the resolution. Map, Parent and
 * OtherMaps are read by most members, so they have to be set before Alias is assigned or the rules
 * are applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Behaviors;
using Panther.Core.Devices.Checkers;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels
{
    public class InputMapViewModel : BaseViewModel, IMouseInput
    {
        private int _number;
        private string _alias;
        private PortableColor _color;
        private int? _x;
        private int? _y;
        private int? _width;
        private int? _height;
        private bool _hasInvalidMapCoordinates;
        private readonly int MinimumMapSize = 1;
        /// <summary>
        /// Pixel tolerance that CalculateSnapCoordinate uses to decide whether two edges are close
        /// enough to snap together.
        /// </summary>
        private int _snapDistance = 16;
        private bool _isDragging;

        public ManageInputMapsDialogViewModel Parent { get; set; }
        public InputMap Map { get; set; }

        public int Number
        {
            get => _number;
            set => SetProperty(ref _number, value);
        }

        public virtual string Alias
        {
            // A stored value equal to DeviceModel.NULL reads back as the map's AutoAlias, and the
            // setter converts that value the same way before storing it.
            get => _alias != DeviceModel.NULL ? _alias : Map.AutoAlias;
            set
            {
                if (value == DeviceModel.NULL)
                {
                    value = Map.AutoAlias;
                }

                // A true result from ValidateAlias is treated as a failure with an error message.
                // The duplicate check runs only when the checker passes. The value is stored even
                // when a check fails, so the typed text stays visible alongside the error.
                if (ValidateAlias(value, out var error))
                {
                    AddError(error, nameof(Alias));
                }
                else if (IsAliasUsedByOtherMaps(value))
                {
                    AddError(string.Format(LocalStrings.AliasAlreadyInUse, value), nameof(Alias));
                }
                else
                {
                    RemoveError(nameof(Alias));
                }

                SetProperty(ref _alias, value);
                // The dialog's affirmative button depends on these errors, so it is re-evaluated
                // after every alias change.
                Parent.RaisePropertyChanged(nameof(Parent.CanExecuteAffirmative));
            }
        }

        private bool ValidateAlias(string value, out string error)
        {
            var checker = Map.Configuration.AliasChecker;
            // The checker receives this map plus every sibling, together with the new value and
            // the alias currently shown.
            var aliasables = new List<IAliasable>() { Map };
            aliasables.AddRange(OtherMaps.Select(m => m.Map));
            return checker.ValidateAlias(aliasables, value, Alias, out error);
        }

        private bool IsAliasUsedByOtherMaps(string value)
        {
            // The comparison ignores case, so "Cam1" clashes with a sibling named "CAM1".
            return OtherMaps.Any(om => om.Alias.Equals(value, StringComparison.InvariantCultureIgnoreCase));
        }

        public PortableColor Color
        {
            get => _color;
            set
            {
                if (SetProperty(ref _color, value))
                {
                    RaisePropertyChanged(nameof(RGBColor));
                }
            }
        }

        public string RGBColor => Color.RGB.ToString("X6");

        public int? X
        {
            get => _x;
            set
            {
                if (SetProperty(ref _x, value))
                {
                    RaisePropertyChanged(nameof(Left));
                }
                RaisePropertyChanged(nameof(Right));
            }
        }

        public int? Y
        {
            get => _y;
            set
            {
                if (SetProperty(ref _y, value))
                {
                    RaisePropertyChanged(nameof(Top));
                }
                RaisePropertyChanged(nameof(Bottom));
            }
        }

        public int? Width
        {
            get => _width;
            set
            {
                if (SetProperty(ref _width, value))
                {
                    RaisePropertyChanged(nameof(Right));
                }
                RaisePropertyChanged(nameof(PixelLoad));
            }
        }

        public int? Height
        {
            get => _height;
            set
            {
                if (SetProperty(ref _height, value))
                {
                    RaisePropertyChanged(nameof(Bottom));
                }
                RaisePropertyChanged(nameof(PixelLoad));
            }
        }

        public int PixelLoad => Width.GetValueOrDefault() * Height.GetValueOrDefault();
        public int Left => X.GetValueOrDefault();
        public int Top => Y.GetValueOrDefault();
        /// <summary>
        /// Right and Bottom are inclusive last pixels, so X 0 with Width 1920 gives Right 1919. If
        /// either operand is null, the lifted sum is null and the edge reads as -1.
        /// </summary>
        public int Bottom => (Y + Height).GetValueOrDefault() - 1;
        public int Right => (X + Width).GetValueOrDefault() - 1;

        /// <summary>
        /// HasErrors includes the coordinate error set through HasInvalidMapCoordinates, so a map
        /// flagged by ApplyRules is never valid.
        /// </summary>
        public bool IsValid =>
            !HasErrors &&
            X is not null &&
            Y is not null &&
            Width is not null and not 0 &&
            Height is not null and not 0;

        public IList<InputMapViewModel> OtherMaps { get; set; } = new List<InputMapViewModel>();

        public InputMapViewModel()
        {
            ShouldNotifyErrorPropertyChanges = true;
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();

            OtherMaps.Clear();
            OtherMaps = null;
            Map = null;
            Parent = null;
        }

        [WCCommand]
        public async Task Clear()
        {
            // Returns the map to a wholly undefined state: default colour copied through FromRGB,
            // the auto alias, and all four coordinates null. IsPartiallyDefined accepts that
            // state.
            Color = PortableColor.FromRGB(Map.DefaultColor.RGB);
            Alias = Map.AutoAlias;
            X = null;
            Y = null;
            Width = null;
            Height = null;
        }

        [WCCommand]
        public async Task ResetColour()
        {
            Color = PortableColor.FromRGB(Map.DefaultColor.RGB);
        }

        public void ApplyRules()
        {
            // Any one of the three checks sets the flag, and the setter turns the flag into an
            // error on HasInvalidMapCoordinates.
            HasInvalidMapCoordinates = IsPartiallyDefined() || IsOutsideBoundaries() || IsMapTooSmall();
        }

        private bool IsOutsideBoundaries()
        {
            // Compares against the inclusive edges. For example, X 1800 with Width 200 on a
            // 1920-wide source gives Right 1999, which counts as outside. When there is no
            // resolution or a coordinate is null, the lifted comparisons are false.
            return
                X < 0 || Right > Parent.Resolution?.HActive ||
                Y < 0 || Bottom > Parent.Resolution?.VActive;
        }

        private bool IsPartiallyDefined()
        {
            // True only when some, but not all, of the four values are set. All null or all set
            // passes.
            return (X == null || Y == null || Width == null || Height == null) &&
                   (X != null || Y != null || Width != null || Height != null);
        }

        private bool IsMapTooSmall()
        {
            // A null size compares false here, so an empty map does not count as too small.
            return Width < MinimumMapSize || Height < MinimumMapSize;
        }

        public bool HasInvalidMapCoordinates
        {
            get => _hasInvalidMapCoordinates;
            set
            {
                // The error added here feeds HasErrors, which both IsValid and the dialog's
                // affirmative check read.
                SetProperty(ref _hasInvalidMapCoordinates, value);

                if (value)
                {
                    AddError("Maps must stay within the bounds of the source, and have a size greater than 0", nameof(HasInvalidMapCoordinates));
                }
                else
                {
                    RemoveError(nameof(HasInvalidMapCoordinates));
                }
            }
        }

        public void Update()
        {
            if (IsValid)
            {
                Map.ForceHasChanges();
            }
            // Invalid maps are written with black, and unset coordinates are written as 0.
            // ForceHasChanges is called only for valid maps.
            Map.MapColor = IsValid ? PortableColor.FromRGB(Color.RGB) : PortableColor.FromRGB(byte.MinValue, byte.MinValue, byte.MinValue);
            Map.Alias = Alias;
            Map.MapX = X.GetValueOrDefault();
            Map.MapY = Y.GetValueOrDefault();
            Map.MapWidth = Width.GetValueOrDefault();
            Map.MapHeight = Height.GetValueOrDefault();
        }

        public void MouseMove(double mouseX, double mouseY, double offsetX, double offsetY)
        {
            if (_isDragging)
            {
                // Subtracting the grab offset from the pointer position gives the map's new
                // top-left corner.
                ClampToInputBounds(mouseX - offsetX, mouseY - offsetY);
            }
        }

        private void SnapToValidMaps()
        {
            // Each valid sibling is tried in turn, so a later sibling's snap can replace an
            // earlier one.
            foreach (var map in OtherMaps.Where(m => m.IsValid))
            {
                SnapToMapEdges(map);
            }
        }

        private void ClampToInputBounds(double x, double y)
        {
            // The upper limit keeps the whole map inside: at 1920 wide with Width 200, X is
            // clamped to 0..1720. A null Width makes the subtraction null, so the limit and X both
            // become 0. Max keeps the limit at 0 or above when the map is wider than the source.
            // Doubles are truncated toward zero before clamping.
            X = Math.Clamp((int)x, 0, Math.Max(Parent.Resolution.HActive - Width ?? 0, 0));

            Y = Math.Clamp((int)y, 0, Math.Max(Parent.Resolution.VActive - Height ?? 0, 0));
        }

        private void SnapToMapEdges(InputMapViewModel targetMap)
        {
            X = CalculateSnapCoordinate(Left, Width.GetValueOrDefault(), Right, targetMap.Left, targetMap.Right);
            Y = CalculateSnapCoordinate(Top, Height.GetValueOrDefault(), Bottom, targetMap.Top, targetMap.Bottom);
        }

        /// <summary>
        /// Returns the new start on one axis, trying the cases in this order: own end near the
        /// target's start places the map just before the target; own start near the target's end
        /// places it just after; starts close together align; ends close together align. Otherwise
        /// the start is unchanged. For example, a 100-pixel map at 100..199 near a target starting
        /// at 205 returns 105, so its end lands at 204, touching the target.
        /// </summary>
        private int? CalculateSnapCoordinate(int currentStart, int dimension, int currentEnd, int targetStart, int targetEnd)
        {
            if (Math.Abs(currentEnd - targetStart) <= _snapDistance)
            {
                return targetStart - dimension;
            }
            else if (Math.Abs(currentStart - targetEnd) <= _snapDistance)
            {
                return targetEnd + 1;
            }
            else if (Math.Abs(currentStart - targetStart) <= _snapDistance)
            {
                return targetStart;
            }
            else if (Math.Abs(currentEnd - targetEnd) <= _snapDistance)
            {
                return targetEnd - dimension + 1;
            }
            return currentStart;
        }

        /// <summary>
        /// Only starts dragging. Positions come from later MouseMove calls, and MouseUp ends the
        /// drag.
        /// </summary>
        public void MouseDown(double mouseX, double mouseY, double offsetX, double offsetY)
        {
            _isDragging = true;
        }

        public void MouseUp(double mouseX, double mouseY, double offsetX, double offsetY)
        {
            _isDragging = false;
        }
    }
}
