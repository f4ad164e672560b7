/*
 * A conditional XML rule fixed to SerializeDirection.Serialise; XmlConditionalProperty stores the
 * predicate.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class XmlConditionalWriteProperty : XmlConditionalProperty
    {
        public XmlConditionalWriteProperty(Func<object, object, bool> condition) : base(condition, SerializeDirection.Serialise)
        {
        }
    }
}
