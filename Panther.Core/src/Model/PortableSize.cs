/*
 * A width and height pair with value equality, so equal sizes compare and hash alike; the
 * parameterless form starts at 0 by 0.
 */
namespace Panther.Core.Model
{
    /// <summary>
    /// Mutable width and height.
    /// </summary>
    public class PortableSize
    {
        public PortableSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public PortableSize() : this(0, 0)
        {
        }

        public double Width { get; set; }
        public double Height { get; set; }

        public override bool Equals(object obj) => obj is PortableSize other && other.Width == Width && other.Height == Height;

        public override int GetHashCode() => (Width, Height).GetHashCode();

        /// <summary>
        /// Formats in the current culture, e.g. 1920x1080.
        /// </summary>
        public override string ToString() => $"{Width}x{Height}";
    }
}
