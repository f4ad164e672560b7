/*
 * Video output for SDI whose colour sampling defaults to s422_10.
 */
namespace Panther.Core.Model
{
    public class SDIOutputConnector : VideoOutputConnector
    {
        public SDIOutputConnector()
        {
            SetValue(ColourSampling.s422_10, nameof(ColourSampling));
        }
    }
}
