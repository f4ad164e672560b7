/*
 * Concrete label of the "LiveSource" type. Create parses its id into LabelType, and the factory
 * uses that id to select it.
 */
namespace Panther.Core.Model
{
    public class LiveSourceLabel : Label
    {
        public const string LabelTypeID = "LiveSource";
        public const string IconString = "\uF7EE";
        protected override string GetLabelType() { return LabelTypeID; }
        public override string DisplayType { get { return LabelTypeID; } }
    }
}
