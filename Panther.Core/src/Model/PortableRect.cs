namespace Panther.Core.Model
{
    /// <summary>
    /// Axis-aligned rectangle given by its top-left corner and size.
    /// </summary>
    public struct PortableRect
    {
        public PortableRect(double X, double Y, double Width, double Height)
        {
            Left = X;
            Top = Y;
            this.Width = Width;
            this.Height = Height;
        }

        public double Left { get; }
        public double Top { get; }
        public double Width { get; }
        public double Height { get; }

        public double Right => Left + Width;
        public double Bottom => Top + Height;
        public double CenterX => Left + Width / 2;
        public double CenterY => Top + Height / 2;

        /// <summary>
        /// True when the other rectangle lies wholly inside this one; shared edges count as inside.
        /// </summary>
        public bool ContainsPortableRect(PortableRect other)
            => other.Left >= Left && other.Top >= Top && other.Right <= Right && other.Bottom <= Bottom;
    }
}
