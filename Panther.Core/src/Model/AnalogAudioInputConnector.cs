
/*
 * Adds no members of its own, so it keeps AudioInputConnector's enabled, unmuted, level-0 starting
 * state.
 */
namespace Panther.Core.Model;

public class AnalogAudioInputConnector : AudioInputConnector
{
}
