/*
 * Concrete label whose "TimeCode" id must match a LabelType member exactly, with the same casing,
 * for Create to succeed.
 */
namespace Panther.Core.Model
{
    public class TimecodeLabel : Label
    {
        public const string LabelTypeID = "TimeCode";
        public const string IconString = "\uF182";
        protected override string GetLabelType() { return LabelTypeID; }
        public override string DisplayType { get { return LabelTypeID; } }
    }
}
