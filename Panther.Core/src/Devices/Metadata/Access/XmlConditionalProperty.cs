/*
 * The XML counterpart of DeviceConditionalProperty: it wraps a two-argument predicate and hands
 * the direction to XmlProperty.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class XmlConditionalProperty : XmlProperty
    {
        public Func<object, object, bool> Condition { get; private set; }

        public XmlConditionalProperty(Func<object, object, bool> condition, SerializeDirection direction) : base(direction)
        {
            Condition = condition;
        }

        public override bool Evalutate(object obj, object pValue)
        {
            // Condition must be non-null, because invoking a null delegate throws here; both
            // arguments are passed through unchanged.
            return Condition.Invoke(obj,pValue);
        }
    }
}
