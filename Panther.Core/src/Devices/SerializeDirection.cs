/*
 * Serialisation directions, with explicit values 0 to 2: serialise, deserialize, update.
 */
namespace Panther.Core.Devices
{
    public enum SerializeDirection
    {
        Serialise = 0,
        Deserialize = 1,
        Update = 2
    }
}
