using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Base of the messages about one preset (storyboard): its number, name and canvas number.
    /// </summary>
    public abstract class PresetMessageBase : MvxMessage
    {
        protected PresetMessageBase(object sender, int number, string name, int canvasNumber) : base(sender)
        {
            Number = number;
            Name = name;
            CanvasNumber = canvasNumber;
        }

        public int Number { get; }

        public string Name { get; }

        public int CanvasNumber { get; }
    }

    /// <summary>
    /// A preset take has started.
    /// </summary>
    public class PresetTakeMessage : PresetMessageBase
    {
        public PresetTakeMessage(object sender, int number, string name, int canvasNumber) : base(sender, number, name, canvasNumber)
        {
        }
    }

    /// <summary>
    /// A preset take has finished.
    /// </summary>
    public class PresetCompleteMessage : PresetMessageBase
    {
        public PresetCompleteMessage(object sender, int number, string name, int canvasNumber) : base(sender, number, name, canvasNumber)
        {
        }
    }

    public class PresetSavedMessage : PresetMessageBase
    {
        public PresetSavedMessage(object sender, int number, string name, int canvasNumber) : base(sender, number, name, canvasNumber)
        {
        }
    }

    public class PresetDeletedMessage : PresetMessageBase
    {
        public PresetDeletedMessage(object sender, int number, string name, int canvasNumber) : base(sender, number, name, canvasNumber)
        {
        }
    }

    /// <summary>
    /// A preset was applied to the configuration locally, without the unit.
    /// </summary>
    public class PresetLocalLoadMessage : PresetMessageBase
    {
        public PresetLocalLoadMessage(object sender, int number, string name, int canvasNumber) : base(sender, number, name, canvasNumber)
        {
        }
    }

    /// <summary>
    /// The unit reports a preset whose regions were given other presenters; Regions holds the
    /// presenter letters in region order.
    /// </summary>
    public class PresetCustomizedMessage : MvxMessage
    {
        public PresetCustomizedMessage(object sender, int preset, string[] regions) : base(sender)
        {
            Preset = preset;
            Regions = regions;
        }

        public int Preset { get; }

        public string[] Regions { get; }
    }
}
