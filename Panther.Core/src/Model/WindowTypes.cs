/*
 * Window quality levels with explicit values; PREVIEW is zero and so the default.
 */
namespace Panther.Core.Model
{
    public enum WindowTypes
    {
        XHQ = 0x2000,
        UHQ = 0x1000,
        EHQ = 0x0800,
        HQ = 0x0400,
        PREVIEW = 0x0
    }
}
