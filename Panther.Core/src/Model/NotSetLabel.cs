/*
 * Placeholder label whose id parses to LabelType.NotSet, so IsDefined stays false.
 */
namespace Panther.Core.Model
{
    public class NotSetLabel : Label
    {
        public const string LabelTypeID = "NotSet";
        protected override string GetLabelType() { return LabelTypeID; }
        public override string DisplayType { get { return LabelTypeID; } }
    }
}
