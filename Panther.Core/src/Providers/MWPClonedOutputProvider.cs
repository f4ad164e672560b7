/*
 * Copies every property change raised for video output connector 1 onto the other connectors of
 * the same card, so those outputs follow the first one. The constructor calls Initialise, which
 * subscribes to PropertyChangedMessage broadcasts on the messenger. Cleanup uses the stored token
 * to unsubscribe. Changes to names listed in _exclusionList are never copied, so each connector
 * keeps its own FullName, Alias, Number, HDMI, HDCP and Status values.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.MVVM;
using Panther.Core.Model;
using System.Linq;

namespace Panther.Core.Providers
{
    public class MWPClonedOutputProvider : ObservableObject, IClonedOutputProvider
    {
        MvxSubscriptionToken _propertyChangedMessageToken;
        private static readonly string[] _exclusionList = { nameof(Connector.FullName), nameof(Connector.Alias), nameof(Connector.Number), nameof(VideoOutputConnector.HDMI), nameof(HDCPVideoOutputConnector.HDCPActive), nameof(HDCPVideoOutputConnector.HDCPStatus), nameof(VideoOutputConnector.Status) };

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        public MWPClonedOutputProvider(IMvxMessenger messenger)
        {
            Messenger = messenger;
            Initialise();
        }

        public void Initialise()
        {
            _propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);
        }

        public void Cleanup()
        {
            Messenger?.Unsubscribe<PropertyChangedMessage>(_propertyChangedMessageToken);
        }

        private void OnPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Messages from any other sender or connector number are ignored.
            if (obj.Sender is VideoOutputConnector output && output.Number == 1)
            {
                if (_exclusionList.Contains(obj.PropertyName))
                {
                    return;
                }
                // The Number != 1 filter leaves out connector 1 itself. Each of the other
                // connectors receives the new value under the same property name.
                foreach (Connector o in output.Card.GetConnectors().Where(o => o.Number != 1))
                {
                    o.SetValue<object>(obj.NewValue, obj.PropertyName, Operation.OriginalValue);
                }
            }
        }
    }
}
