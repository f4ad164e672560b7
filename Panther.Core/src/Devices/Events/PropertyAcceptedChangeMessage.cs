using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// A model accepted its change of PropertyName (the sender is the model), so the property no
    /// longer needs sending.
    /// </summary>
    public class PropertyAcceptedChangeMessage : MvxMessage
    {
        public PropertyAcceptedChangeMessage(object sender, string propertyName) : base(sender)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }
}
