/*
 * Seven label text choices; the combined names pair a window alias, custom text or source alias.
 */
namespace Panther.Core.Model
{
    public enum LabelFormat
    {
        WindowAlias,
        CustomText,
        SourceAlias,
        WindowAliasSourceAlias,
        CustomTextSourceAlias,
        SourceAliasWindowAlias,
        SourceAliasCustomText
    }
}
