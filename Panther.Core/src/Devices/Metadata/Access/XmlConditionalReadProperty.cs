/*
 * A conditional XML rule fixed to SerializeDirection.Deserialize; XmlConditionalProperty stores
 * the predicate.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class XmlConditionalReadProperty : XmlConditionalProperty
    {
        public XmlConditionalReadProperty(Func<object, object, bool> condition) : base(condition, SerializeDirection.Deserialize)
        {
        }
    }
}
