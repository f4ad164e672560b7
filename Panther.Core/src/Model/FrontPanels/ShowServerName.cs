/*
 * Yes/No choice in which Yes is zero, so an unset value reads Yes.
 */
namespace Panther.Core.Model.FrontPanels
{
    public enum ShowServerName
    {
        Yes,
        No
    }
}
