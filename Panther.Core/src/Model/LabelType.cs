/*
 * Label content kinds; NotSet is zero, so an unset label type reads NotSet.
 */
namespace Panther.Core.Model
{
    public enum LabelType
    {
        NotSet,
        Text,
        Image,
        LiveSource,
        SourceText,
        TimeCode
    }
}
