/*
 * Defines the connector pair used by the DVIU cards. The input side carries two offset values and
 * a type choice, all kept in the base GetValue/SetValue property store, and starts with
 * BestWindowQuality at 4096.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class DVIUInputConnector : HDCPVideoInputConnector
    {
        public DVIUInputConnector()
        {
            BestWindowQuality = 4096;
        }

        public int AnH_Offset { get { return (int)GetValue(); } set { SetValue(value); } }
        public int AnV_Offset { get { return (int)GetValue(); } set { SetValue(value); } }
        /// <summary>
        /// Each getter casts the stored value, so the property needs a stored value before it is
        /// read.
        /// </summary>
        public DVIUTypeChoice TypeChoice { get { return (DVIUTypeChoice)GetValue(); } set { SetValue(value); } }
    }

    public class DVIUOutputConnector : HDCPVideoOutputConnector
    {
    }
}
