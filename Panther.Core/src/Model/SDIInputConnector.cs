/*
 * Window-source SDI input that adds only a TypeChoice value kept in the value store; this class
 * seeds no default for it.
 */
namespace Panther.Core.Model
{
    public class SDIInputConnector : WindowSourceVideoInputConnector
    {
        public SDITypeChoice TypeChoice
        {
            set { SetValue(value, nameof(TypeChoice)); }
            get { return (SDITypeChoice)GetValue(nameof(TypeChoice)); }
        }
    }
}
