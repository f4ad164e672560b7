/*
 * Holds a fixed point and computes where it lands after a rotation by a whole number of degrees
 * about an optional pivot; RotateTransform hands the work to CalculateRotatePoint.
 */
using Panther.Core.Helpers;
using System;

using System.Runtime.CompilerServices;

namespace Panther.Core.Model
{
    /// <summary>
    /// Wraps one point and returns rotated copies; Point itself never changes.
    /// </summary>
    public class PortableTransformablePoint
    {
        public PortableTransformablePoint(double x, double y)
        {
            Point = new PortablePoint(x, y);
        }
        public PortableTransformablePoint(PortablePoint point)
            : this(point.X, point.Y)
        {
        }

        public PortablePoint Point { get; private set; }

        /// <summary>
        /// dx and dy default to 0, so leaving them out rotates about the origin.
        /// </summary>
        public PortablePoint RotateTransform(int rotation, double dx = 0, double dy = 0)
        {
            return CalculateRotatePoint(rotation, dx, dy);
        }

        /// <summary>
        /// Same rotation as TransformableRect.RotatePoint, e.g. (1,0) turned 90 degrees about (0,0)
        /// gives about (0,1).
        /// </summary>
        private PortablePoint CalculateRotatePoint(int rotation, double offsetX, double offsetY)
        {
            var rad = rotation * MathEx.PIOver180;
            var cos = Math.Cos(rad);
            var sin = Math.Sin(rad);

            // Moving the pivot to the origin before rotating and back afterwards is what makes the
            // turn happen about (dx, dy); for example, (2,1) turned 90 degrees about (1,1) becomes
            // (1,0), then about (0,1), then about (1,2).
            var translatedX = Point.X - offsetX;
            var translatedY = Point.Y - offsetY;

            var rotatedX = translatedX * cos - translatedY * sin + offsetX;
            var rotatedY = translatedX * sin + translatedY * cos + offsetY;
            var point = new PortablePoint(rotatedX, rotatedY);
            return point;
        }
    }
}
