using System;
using System.Numerics;

namespace Panther.Core.Helpers
{
    public static class MathEx
    {
        public const double PIOver180 = Math.PI / 180;

        /// <summary>
        /// Separating axis test of two convex polygons, each given by its corners in order: they
        /// intersect when their projections overlap on the normal of every edge.
        /// </summary>
        public static bool SATIntersects(Vector2[] polygonA, Vector2[] polygonB)
        {
            foreach (var polygon in new[] { polygonA, polygonB })
            {
                for (var i = 0; i < polygon.Length; i++)
                {
                    var edge = polygon[(i + 1) % polygon.Length] - polygon[i];
                    var axis = new Vector2(-edge.Y, edge.X);

                    var (minA, maxA) = Project(polygonA, axis);
                    var (minB, maxB) = Project(polygonB, axis);

                    if (maxA < minB || maxB < minA)
                        return false;
                }
            }

            return true;
        }

        private static (float min, float max) Project(Vector2[] polygon, Vector2 axis)
        {
            var min = float.MaxValue;
            var max = float.MinValue;
            foreach (var corner in polygon)
            {
                var projection = Vector2.Dot(corner, axis);
                min = Math.Min(min, projection);
                max = Math.Max(max, projection);
            }

            return (min, max);
        }
    }
}
