/*
 * An unconditional XML rule with SerializeDirection.Serialise; Evalutate keeps the always-true
 * default.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class XmlWriteProperty : XmlProperty
    {
        public XmlWriteProperty() : base(SerializeDirection.Serialise)
        {
        }
    }
}
