/*
 * An unconditional XML rule with SerializeDirection.Deserialize; Evalutate keeps the always-true
 * default.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class XmlReadProperty : XmlProperty
    {
        public XmlReadProperty():base(SerializeDirection.Deserialize)
        {
        }
    }
}
