/*
 * Defines two message classes with the same shape, one Changing and one Changed, and each carries
 * a canvas plus X and Y pixel sizes. Because they are separate types, subscribers can register for
 * either one on its own.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class WallPixelSizeChangedMessage : MvxMessage
    {
        public WallPixelSizeChangedMessage(object sender, Canvas canvas, double xPixelSize, double yPixelSize) : base(sender)
        {
            Canvas = canvas;
            XPixelSize = xPixelSize;
            YPixelSize = yPixelSize;
        }

        /// <summary>
        /// Get-only and set once in the constructor, while both pixel sizes stay publicly settable.
        /// </summary>
        public Canvas Canvas { get; }
        public double XPixelSize { get; set; }
        public double YPixelSize { get; set; }
    }

    public class WallPixelSizeChangingMessage : MvxMessage
    {
        /// <summary>
        /// Takes the same arguments as the changed message; only the class type differs.
        /// </summary>
        public WallPixelSizeChangingMessage(object sender, Canvas canvas, double xPixelSize, double yPixelSize) : base(sender)
        {
            Canvas = canvas;
            XPixelSize = xPixelSize;
            YPixelSize = yPixelSize;
        }

        public Canvas Canvas { get; }
        public double XPixelSize { get; set; }
        public double YPixelSize { get; set; }
    }
}
