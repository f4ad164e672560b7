/*
 * Reference input connector whose alias is stored as "RefIn" at construction and which reports HDR
 * support.
 */
namespace Panther.Core.Model
{
    public class RefLockInputConnector : VideoInputConnector
    {
        public RefLockInputConnector() : base()
        {
            SetValue("RefIn", "Alias");
        }
        public override bool SupportsHdr { get { return true; } }
    }
}
