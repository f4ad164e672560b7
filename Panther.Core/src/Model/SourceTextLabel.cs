/*
 * Concrete label of the "SourceText" type. Create parses its id into LabelType, and the factory
 * uses that id to select it.
 */
namespace Panther.Core.Model
{
    public class SourceTextLabel : Label
    {
        public const string LabelTypeID = "SourceText";
        public const string IconString = "\uE02F";
        protected override string GetLabelType() { return LabelTypeID; }
        public override string DisplayType { get { return LabelTypeID; } }
    }
}
