using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Encoder states: Initializing, Ready, AwaitingConnection, Encoding and Recording, valued 0 to
    /// 4.
    /// </summary>
    public enum Encoder100EncoderState
    {
        Initializing,
        Ready,
        AwaitingConnection,
        Encoding,
        Recording
    }
}
