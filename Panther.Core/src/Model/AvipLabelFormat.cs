/*
 * Label text choices: friendly name, custom text, file title or file name.
 */
namespace Panther.Core.Model
{
    public enum AvipLabelFormat
    {
        FriendlyName,
        CustomText,
        FileTitle,
        FileName
    }
}
