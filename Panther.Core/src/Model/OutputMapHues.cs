using System;

namespace Panther.Core.Model
{
    /// <summary>
    /// The default colour of each map number: fully saturated hues spaced by the golden angle, so
    /// neighbouring numbers look clearly different (map 1 is red).
    /// </summary>
    public static class OutputMapHues
    {
        private const double GoldenAngle = 137.50776405;

        public static PortableColor GetColour(int number)
        {
            var hue = ((number - 1) * GoldenAngle % 360 + 360) % 360;
            var sector = hue / 60;
            var x = 1 - Math.Abs(sector % 2 - 1);
            var (r, g, b) = (int)sector switch
            {
                0 => (1.0, x, 0.0),
                1 => (x, 1.0, 0.0),
                2 => (0.0, 1.0, x),
                3 => (0.0, x, 1.0),
                4 => (x, 0.0, 1.0),
                _ => (1.0, 0.0, x)
            };

            return PortableColor.FromRGB((byte)Math.Round(r * 255), (byte)Math.Round(g * 255), (byte)Math.Round(b * 255));
        }
    }
}
