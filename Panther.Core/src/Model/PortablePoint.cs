/*
 * A mutable two-dimensional point of doubles with component-wise arithmetic and an implicit
 * conversion to Vector2; each operator returns a new instance and leaves its operands unchanged.
 */
using System.Numerics;

namespace Panther.Core.Model
{
    public class PortablePoint
    {
        public PortablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }
        public PortablePoint() : this(0, 0)
        {
        }
        public static PortablePoint operator -(PortablePoint lhs, PortablePoint rhs)
        {
            return new PortablePoint(lhs.X - rhs.X, lhs.Y - rhs.Y);
        }
        public static PortablePoint operator +(PortablePoint lhs, PortablePoint rhs)
        {
            return new PortablePoint(lhs.X + rhs.X, lhs.Y + rhs.Y);
        }
        /// <summary>
        /// Scales both components; dividing by zero gives infinities or NaN, as double division
        /// does, rather than throwing.
        /// </summary>
        public static PortablePoint operator *(PortablePoint lhs, double coefficient)
        {
            return new PortablePoint(lhs.X * coefficient, lhs.Y * coefficient);
        }
        public static PortablePoint operator /(PortablePoint lhs, double coefficient)
        {
            return new PortablePoint(lhs.X / coefficient, lhs.Y / coefficient);
        }
        /// <summary>
        /// Narrows each coordinate to float, so precision beyond about seven significant digits is
        /// lost.
        /// </summary>
        public static implicit operator Vector2(PortablePoint p) => new((float)p.X, (float)p.Y);
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString()
        {
            return $"{X},{Y}";
        }
    }
}
