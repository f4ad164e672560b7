/*
 * Placeholder input meaning "no input". Its full name, alias and alias text all return NULL and
 * its setters discard values, so Connector's slot-based naming never applies to it.
 */
namespace Panther.Core.Model
{
    public class NoInputConnector : WindowSourceVideoInputConnector
    {
        public NoInputConnector() : base()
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
        public override string AliasText { get { return NULL; } }
    }
}
