namespace Panther.Core.Model
{
    /// <summary>
    /// SPDIF audio output with nothing beyond its base.
    /// </summary>
    public class SPDIFOutputConnector : AudioOutputConnector
    {
        public SPDIFOutputConnector() : base()
        {
        }
    }
}
