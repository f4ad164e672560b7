/*
 * Models a frame rate as a vertical frequency plus a scan type, both held through the base model's
 * value accessors. It gives the type value equality: two frame rates, or a frame rate and a
 * Resolution, are equal when both fields match.
 */
using System;

namespace Panther.Core.Model
{
    public class FrameRate : DeviceModel, IEquatable<FrameRate>
    {
        public double VFrequency
        {
            get => (double)GetValue();
            set => SetValueNoTrackUndo(value);
        }

        public static readonly FrameRate NullFrameRate = new FrameRate();

        public override string FullName
        {
            get
            {
                // A zero frequency yields NULL. Otherwise the scan type text is directly followed
                // by the frequency, which is formatted with the current culture.
                if (VFrequency != 0)
                {
                    return $"{ScanType}{VFrequency}";
                }
                return NULL;
            }
        }

        public ScanType ScanType
        {
            get => (ScanType)GetValue();
            set => SetValueNoTrackUndo(value);
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that equality compares, so equal frame rates hash
            // alike.
            return (VFrequency, ScanType).GetHashCode();
        }

        public override bool Equals(object other)
        {
            if (other is FrameRate frameRate)
            {
                return Equals(frameRate);
            }

            // A Resolution argument is compared by its frequency and scan type, so this can return
            // true across the two types.
            if (other is Resolution res)
            {
                return Equals(res);
            }

            return false;
        }

        public bool Equals(FrameRate other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return VFrequency.Equals(other.VFrequency) && ScanType.Equals(other.ScanType);
        }

        public static bool operator ==(FrameRate left, FrameRate right)
        {
            // When both operands are null, this returns true. A null left with a non-null right
            // gives false through the null-conditional call.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return left?.Equals(right) == true;
        }

        public static bool operator !=(FrameRate left, FrameRate right)
        {
            return !(left == right);
        }

        public bool Equals(Resolution other)
        {
            if (other is null)
            {
                return false;
            }

            return VFrequency.Equals(other.VFrequency) && ScanType.Equals(other.ScanType);
        }

        public static bool operator ==(FrameRate left, Resolution right)
        {
            return left?.Equals(right) == true;
        }

        public static bool operator !=(FrameRate left, Resolution right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
