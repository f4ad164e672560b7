/*
 * A versioned observable collection of audio output connectors. InsertItem ignores a connector
 * that is already present, so each appears at most once.
 */
namespace Panther.Core.Model
{
    public class FollowedOutputConnectorCollection : VersionedObservableNotifiableCollection<AudioOutputConnector>
    {
        protected override void InsertItem(int index, AudioOutputConnector item)
        {
            if (!Contains(item))
                base.InsertItem(index, item);
        }
    }
}
