/*
 * Base for input connectors. It fixes the connector type as "In" and the alias form as
 * "s{slot}i{number}"; for example, slot 3, connector 2 gives "s3i2".
 */
namespace Panther.Core.Model
{
    public abstract class InputConnector : Connector
    {
        /// <summary>
        /// One shared placeholder instance that stands for "no input".
        /// </summary>
        public static readonly NoInputConnector NoInputConnector = new NoInputConnector();
        public InputConnector() : base() { }
        public override string ConnectorType { get { return "In"; } }
        public override string AliasFormat { get { return "s{0}i{1}"; } }
    }
}
