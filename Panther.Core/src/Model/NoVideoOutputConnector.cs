/*
 * Placeholder video output. Its full name and alias both return NULL and assignments are ignored,
 * so Connector's slot-based naming and automatic alias never apply to it.
 */
namespace Panther.Core.Model
{
    /// <summary>
    /// Disabled/dummy VideoOutputConnector
    /// </summary>
    public class NoVideoOutputConnector : VideoOutputConnector
    {
        public NoVideoOutputConnector() : base()
        {
        }
        public override string FullName
        {
            set { }
            get { return NULL; }
        }
        public override string Alias
        {
            set { }
            get { return FullName; }
        }
    }
}
