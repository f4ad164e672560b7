/*
 * Label display choices; Yes is zero and so the default value.
 */
namespace Panther.Core.Model
{
    public enum LabelsShow
    {
        Yes,
        No,
        Hidden,
    }
}
