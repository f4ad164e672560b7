/*
 * Tracks a rectangle as four corner points plus a center so it can be rotated about a pivot and
 * moved, and reports an axis-aligned box around the result. The constructor derives corners and
 * center from an origin and size. RotateTransform turns the corners in place with RotatePoint, and
 * TranslateTransform shifts them. Bounding boxes come either from the actual corners or from
 * Width, Height, Rotation and the center. Rotation holds only the normalized angle of the latest
 * call, while the corners accumulate every rotation.
 */
using System;
using System.Runtime.CompilerServices;
using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    public class TransformableRect
    {
        /// <summary>
        /// Unrotated origin, kept apart from the corners so TranslateTransform can rebuild the
        /// center from it.
        /// </summary>
        double _x = 0;
        double _y = 0;
        public TransformableRect(double x, double y, double width, double height)
        {
            _x = x;
            _y = y;
            Width = width;
            Height = height;
            // Example: x=10, y=20, width=100, height=50 gives center (60,45) and corners (10,20),
            // (110,20), (110,70), (10,70); bottom corners have the larger y.
            CenterX = x + Width / 2;
            CenterY = y + Height / 2;

            TopLeft = new PortablePoint(x, y);
            TopRight = new PortablePoint(x + width, y);
            BottomRight = new PortablePoint(x + width, y + height);
            BottomLeft = new PortablePoint(x, y + height);
        }

        public TransformableRect(PortableRect rect)
            : this(rect.Left, rect.Top, rect.Width, rect.Height)
        {
        }

        public double Width { get; set; }
        public double Height { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }

        public PortablePoint TopLeft { get; private set; }

        public PortablePoint TopRight { get; private set; }

        public PortablePoint BottomRight { get; private set; }

        public PortablePoint BottomLeft { get; private set; }

        public int Rotation { get; private set; }

        public void RotateTransform(int rotationDeg)
        {
            // Corners are turned by the raw angle, which has the same sine and cosine as its
            // normalized form, and relative to their current positions, so two calls of 30 leave
            // them turned by 60 while Rotation reads 30.
            Rotation = NormalizeRotation(rotationDeg);
            var rad = rotationDeg * MathEx.PIOver180;
            var sin = Math.Sin(rad);
            var cos = Math.Cos(rad);

            TopLeft = RotatePoint(sin, cos, TopLeft, CenterX, CenterY);
            TopRight = RotatePoint(sin, cos, TopRight, CenterX, CenterY);
            BottomRight = RotatePoint(sin, cos, BottomRight, CenterX, CenterY);
            BottomLeft = RotatePoint(sin, cos, BottomLeft, CenterX, CenterY);
        }

        public PortableRect RotateTransform(int rotationDeg, double dx, double dy)
        {
            // The pivot stays as the center afterwards, so a later GetBoundingBox is centered on
            // it until TranslateTransform recomputes the center from _x and _y.
            CenterX = dx;
            CenterY = dy;
            RotateTransform(rotationDeg);
            var box = ComputeBoundingBox();
            return box;
        }

        public void TranslateTransform(double dx, double dy)
        {
            _x += dx;
            _y += dy;

            // The compound assignment updates the existing point before a new one is built from
            // the same values.
            TopLeft = new PortablePoint(TopLeft.X += dx, TopLeft.Y += dy);
            TopRight = new PortablePoint(TopRight.X += dx, TopRight.Y += dy);
            BottomRight = new PortablePoint(BottomRight.X += dx, BottomRight.Y += dy);
            BottomLeft = new PortablePoint(BottomLeft.X += dx, BottomLeft.Y += dy);
            CenterX = _x + Width / 2;
            CenterY = _y + Height / 2;
        }

        public PortableRect BoundingBox
        {
            get
            {
                return GetBoundingBox();
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private PortableRect ComputeBoundingBox()
        {
            // Seeding min with MaxValue and max with MinValue lets the first corner set all four
            // bounds.
            double minX = double.MaxValue, minY = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue;

            foreach (var p in new[] { TopLeft, TopRight, BottomLeft, BottomRight })
            {
                if (p.X < minX) minX = p.X;
                if (p.X > maxX) maxX = p.X;
                if (p.Y < minY) minY = p.Y;
                if (p.Y > maxY) maxY = p.Y;
            }

            var w = maxX - minX;
            var h = maxY - minY;
            return new PortableRect(minX, minY, w, h);
        }

        public PortableRect GetBoundingBox()
        {
            // Example: 100 by 50 at Rotation 90 about (50,25) gives sin 1 and cos about 0, so a
            // box 50 wide and 100 high at (25,-25), matching the corner-based result.
            var rad = Rotation * MathEx.PIOver180;

            // Absolute sine and cosine values to account for rotation direction.
            var sin = Math.Abs(Math.Sin(rad));
            var cos = Math.Abs(Math.Cos(rad));

            // Compute rotated width and height.
            var rotatedWidth = (Width * cos) + (Height * sin);
            var rotatedHeight = (Width * sin) + (Height * cos);

            // Compute top-left position.
            var x = CenterX - (rotatedWidth / 2);
            var y = CenterY - (rotatedHeight / 2);

            // Return the bounding box.
            return new PortableRect(x, y, rotatedWidth, rotatedHeight);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static PortablePoint RotatePoint(int rotationDeg, PortablePoint point, double offsetX, double offsetY)
        {
            var rad = rotationDeg * MathEx.PIOver180;
            var sin = Math.Sin(rad);
            var cos = Math.Cos(rad);
            return RotatePoint(sin, cos, point, offsetX, offsetY);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static PortablePoint RotatePoint(double sin, double cos, PortablePoint point, double offsetX, double offsetY)
        {
            var translatedX = point.X - offsetX;
            var translatedY = point.Y - offsetY;

            // With y growing downward, a positive angle turns the point clockwise on screen; at 90
            // degrees about (50,25), (0,0) moves to about (75,-25).
            var rotatedX = translatedX * cos - translatedY * sin + offsetX;
            var rotatedY = translatedX * sin + translatedY * cos + offsetY;
            return new PortablePoint(rotatedX, rotatedY);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int NormalizeRotation(int rotation)
        {
            return RotationHelper.NormalizeRotation(rotation);
        }
    }
}
