/*
 * Backs one rectangular output map inside the packaged-output dialog. It holds an editable alias,
 * a colour and an optional position and size, and checks them against the sibling maps in
 * OtherMaps and the parent's resolution. It also handles mouse dragging with edge snapping. Edits
 * stay in this view model's fields until Update copies them into the OutputMap model, writing
 * zeros and black for a map that is not IsValid. ApplyRules turns the overlap, bounds and size
 * checks into the HasInvalidMapCoordinates error. The Alias setter needs Parent and Map set,
 * because it notifies the parent and reads Map's checker and automatic alias.
 */
using Panther.Core.Behaviors;
using Panther.Core.Devices;
using Panther.Core.Devices.Checkers;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    public class OutputMapViewModel : BaseViewModel, IMouseInput
    {
        private int _number;
        private string _alias;
        private PortableColor _color;
        private int? _x;
        private int? _y;
        private int? _width;
        private int? _height;

        public ManagePackagedOutputDialogViewModel Parent { get; set; }
        public OutputMap Map { get; set; }
        /// <summary>
        /// Sibling maps of the same dialog, used for alias uniqueness, collision tests and drag
        /// snapping. If this map were in the list, its own alias would clash and it would collide
        /// with and snap to itself.
        /// </summary>
        public IList<OutputMapViewModel> OtherMaps { get; set; } = new List<OutputMapViewModel>();
        public int Number { get => _number; set => SetProperty(ref _number, value); }
        public virtual string Alias
        {
            get
            {
                // A stored NULL sentinel reads back as the map's automatic alias.
                if (_alias == DeviceModel.NULL) return Map.AutoAlias;
                return _alias;
            }
            set
            {
                // Assigning the sentinel stores the automatic alias instead. Validation runs
                // before SetProperty, so the checker still sees the previous Alias as the current
                // value. A true result from the checker is recorded as an error with its message;
                // otherwise a case-insensitive clash with a sibling alias is the error.
                if (value == DeviceModel.NULL) value = Map.AutoAlias;

                if (ValidateAlias(value, out var error)) AddError(error, nameof(Alias));
                else if (IsAliasUsedByOtherMaps(value)) AddError(string.Format(LocalStrings.AliasAlreadyInUse, value), nameof(Alias));
                else RemoveError(nameof(Alias));

                SetProperty(ref _alias, value);
                // The parent's affirmative button depends on the errors set above, so it is
                // re-queried after every alias edit.
                Parent.RaisePropertyChanged(nameof(Parent.CanExecuteAffirmative));
            }
        }

        private bool ValidateAlias(string value, out string error)
        {
            AliasChecker checker = Map.Configuration.AliasChecker;
            // The checker gets this map plus every sibling's model, not the view models, so it
            // sees model aliases, which only change when Update runs.
            List<IAliasable> devices = new List<IAliasable>() { Map };
            devices.AddRange(OtherMaps.Select(m => m.Map));
            return checker.ValidateAlias(devices, value, Alias, out error);
        }
        private bool IsAliasUsedByOtherMaps(string value)
        {
            // Compares against the siblings' view-model Alias, so their unsaved edits count; for
            // example "Main" clashes with "MAIN".
            return OtherMaps.Any(om => om.Alias.Equals(value, StringComparison.InvariantCultureIgnoreCase));
        }

        public PortableColor Color
        {
            get => _color;
            set
            {
                if (SetProperty(ref _color, value)) RaisePropertyChanged(nameof(RGBColor));
            }
        }
        /// <summary>
        /// Six upper-case hex digits, for example an RGB of 255 gives "0000FF".
        /// </summary>
        public string RGBColor => Color.RGB.ToString("X6");
        public int? X
        {
            get => _x;
            set { if (SetProperty(ref _x, value)) RaisePropertyChanged(nameof(Left)); RaisePropertyChanged(nameof(Right)); }
        }
        public int? Y
        {
            get => _y;
            set { if (SetProperty(ref _y, value)) RaisePropertyChanged(nameof(Top)); RaisePropertyChanged(nameof(Bottom)); }
        }
        public int? Width
        {
            get => _width;
            set { if (SetProperty(ref _width, value)) RaisePropertyChanged(nameof(Right)); RaisePropertyChanged(nameof(PixelLoad)); }
        }
        public int? Height
        {
            get => _height;
            set { if (SetProperty(ref _height, value)) RaisePropertyChanged(nameof(Bottom)); RaisePropertyChanged(nameof(PixelLoad)); }
        }

        /// <summary>
        /// Missing sizes count as zero, so a map without Width or Height has no load.
        /// </summary>
        public int PixelLoad => (Width ?? 0) * (Height ?? 0);
        public int Left => (_x ?? 0);
        public int Top => (_y ?? 0);
        /// <summary>
        /// Right and Bottom are inclusive last-pixel indexes: X 10 with Width 100 gives Left 10 and
        /// Right 109. If either part is null, the sum is null and the result is -1.
        /// </summary>
        public int Bottom => ((_y + _height) ?? 0) - 1;
        public int Right => ((_x + _width) ?? 0) - 1;

        /// <summary>
        /// A map needs both coordinates and a non-zero size. Its errors do not change this, so two
        /// overlapping maps keep flagging each other (Apply stays disabled while any map has errors).
        /// </summary>
        public bool IsValid => X != null && Y != null && (Width ?? 0) != 0 && (Height ?? 0) != 0;

        public OutputMapViewModel()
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
            // Resets colour and alias to the map's defaults and clears all four geometry values
            // together, leaving the map undefined rather than partially defined.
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
            // The checks are joined with ||, so evaluation stops at the first rule that fails; one
            // flag and one message cover all four rules.
            HasInvalidMapCoordinates = IsPartiallyDefined() || HasCollision() || IsOutsideBoundaries() || IsMapTooSmall();
        }

        private bool HasCollision()
        {
            return OtherMaps.Any(IsCollidingWith);
        }

        private bool IsOutsideBoundaries()
        {
            // Lifted comparisons on nullable values give false when X, Y or the parent's
            // resolution is null, so an undefined map or a missing resolution never counts as
            // outside.
            return (X < 0 || Right > Parent.Resolution?.HActive) || (Y < 0 || Bottom > Parent.Resolution?.VActive);
        }

        private bool IsCollidingWith(OutputMapViewModel om)
        {
            // Both maps must be IsValid. Because the edges are inclusive and the comparisons
            // strict, maps that touch do not collide: Right 15 against a neighbour whose Left is
            // 16 gives 15 > 16, which is false.
            return IsValid && om.IsValid
                   && Left < om.Right && Right > om.Left
                   && Top < om.Bottom && Bottom > om.Top;
        }

        private bool IsPartiallyDefined()
        {
            // All four set, or all four null, is consistent; any mix of set and null values is
            // partial.
            if (X != null && Y != null && Width != null && Height != null) return false;
            return X != null || Y != null || Width != null || Height != null;
        }

        private readonly int MinimumMapSize = 16;

        private bool IsMapTooSmall()
        {
            // A null Width or Height compares false, so only a dimension that is set and below 16
            // counts as too small.
            return Width < MinimumMapSize || Height < MinimumMapSize;
        }

        private bool _hasInvalidMapCoordinates;

        public bool HasInvalidMapCoordinates
        {
            get => _hasInvalidMapCoordinates;
            set
            {
                // The error is added or removed on every assignment, even when the value is
                // unchanged, which keeps the error list in step with the flag.
                SetProperty(ref _hasInvalidMapCoordinates, value);
                if (value) AddError("Maps mustn't overlap, be under 16x16 pixels, and must stay within the bounds of the output", nameof(HasInvalidMapCoordinates));
                else RemoveError(nameof(HasInvalidMapCoordinates));
            }
        }

        public void Update()
        {
            // Only complete maps are marked changed; incomplete ones are written out as black with
            // zero position and size.
            if (IsValid) Map.ForceHasChanges();
            Map.MapColor = IsValid ? PortableColor.FromRGB(Color.RGB) : PortableColor.FromRGB(0, 0, 0);
            Map.Alias = Alias;
            Map.MapX = X ?? 0;
            Map.MapY = Y ?? 0;
            Map.MapWidth = Width ?? 0;
            Map.MapHeight = Height ?? 0;
        }

        private bool _isDragging;
        private int _snapDistance = 16;

        /// <summary>
        /// Acts only between MouseDown and MouseUp. The pointer position minus the grab offset
        /// gives the new top-left corner, which is clamped into the output and then snapped.
        /// </summary>
        public void MouseMove(double mouseX, double mouseY, double offsetX, double offsetY)
        {
            if (_isDragging)
            {
                ClampToOutputBounds(mouseX - offsetX, mouseY - offsetY);
                SnapToValidMaps();
            }
        }

        private void SnapToValidMaps()
        {
            // Each valid sibling is applied in turn, so a later sibling's snap can override an
            // earlier one on the same axis.
            var valid = OtherMaps.Where(m => m.IsValid);
            foreach (var validMap in valid)
            {
                SnapToMapEdges(validMap);
            }
        }

        private void ClampToOutputBounds(double x, double y)
        {
            // X is kept between 0 and HActive minus Width, and the upper bound never goes below 0.
            // With HActive 1920 and Width 100, an X of 1900 becomes 1820. A null Width makes the
            // upper bound 0.
            X = Math.Clamp((int)x, 0, Math.Max((Parent.Resolution.HActive - Width) ?? 0, 0));
            Y = Math.Clamp((int)y, 0, Math.Max((Parent.Resolution.VActive - Height) ?? 0, 0));
        }

        private void SnapToMapEdges(OutputMapViewModel targetMap)
        {
            // The two axes snap independently; Width and Height fall back to 0 when unset.
            X = CalculateSnapCoordinate(Left, (Width ?? 0), Right, targetMap.Left, targetMap.Right);
            Y = CalculateSnapCoordinate(Top, (Height ?? 0), Bottom, targetMap.Top, targetMap.Bottom);
        }

        private int? CalculateSnapCoordinate(int currentStart, int dimension, int currentEnd, int targetStart, int targetEnd)
        {
            // Four cases are tried in order, each within _snapDistance pixels: this end against
            // the target's start (placed just before it), this start against the target's end
            // (placed just after it), starts aligned, then ends aligned. For example, start 100
            // and dimension 50 give end 149; against a target spanning 160 to 259, |149-160| is
            // 11, so the result is 110 and the new end, 159, abuts 160.
            if (Math.Abs(currentEnd - targetStart) <= _snapDistance)
                return targetStart - dimension;
            if (Math.Abs(currentStart - targetEnd) <= _snapDistance)
                return targetEnd + 1;
            if (Math.Abs(currentStart - targetStart) <= _snapDistance)
                return targetStart;
            if (Math.Abs(currentEnd - targetEnd) <= _snapDistance)
                return targetEnd + 1 - dimension;
            // If nothing is in range, the position stays unchanged.
            return currentStart;
        }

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
