/*
 * Concrete label of the "Text" type. Create parses its id into LabelType, and the factory uses
 * that id to select it.
 */
namespace Panther.Core.Model
{
    public class TextLabel : Label
    {
        public const string LabelTypeID = "Text";
        public const string IconString = "\uF1DB";
        protected override string GetLabelType() { return LabelTypeID; }
        public override string DisplayType { get { return LabelTypeID; } }
    }
}
