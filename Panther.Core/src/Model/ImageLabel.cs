/*
 * Concrete label of the "Image" type. Create parses its id into the LabelType enum, and the
 * factory uses that id to pick this class.
 */
namespace Panther.Core.Model
{
    public class ImageLabel : Label
    {
        public const string LabelTypeID = "Image";
        public const string IconString = "\uE91B";
        protected override string GetLabelType() { return LabelTypeID; }
        public override string DisplayType { get { return LabelTypeID; } }
    }
}
