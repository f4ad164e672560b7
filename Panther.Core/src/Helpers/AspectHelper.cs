using System;
using System.Linq;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// The picture shapes resolutions are named by, and the nearest one to a size.
    /// </summary>
    public static class AspectHelper
    {
        public record Aspect(string Name, double Ratio);

        public static readonly Aspect[] Aspects =
        {
            new Aspect("4:3", 4.0 / 3),
            new Aspect("5:4", 5.0 / 4),
            new Aspect("15:9", 15.0 / 9),
            new Aspect("16:9", 16.0 / 9),
            new Aspect("16:10", 16.0 / 10)
        };

        /// <summary>
        /// The aspect whose ratio is closest to width / height, e.g. 1920x1080 gives 16:9; a size
        /// without height gives 16:9.
        /// </summary>
        public static Aspect FindNearestAspect(double width, double height)
        {
            if (height <= 0)
            {
                return Aspects.First(a => a.Name == "16:9");
            }

            var ratio = width / height;
            return Aspects.OrderBy(a => Math.Abs(a.Ratio - ratio)).First();
        }
    }
}
