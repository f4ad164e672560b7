using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Encoder audio input port: None as zero, Analog or Hdmi.
    /// </summary>
    public enum Encoder100AudioInPort
    {
        None,
        Analog,
        Hdmi
    }
}
