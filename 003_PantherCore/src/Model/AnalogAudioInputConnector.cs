using Panther.Core.Common;
using Panther.Core.Network;

namespace Panther.Core.Model;

public class AnalogAudioInputConnector : AudioInputConnector
{
}
