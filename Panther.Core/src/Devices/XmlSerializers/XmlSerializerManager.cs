/*
 * Holds the section serializers of one configuration serializer, keyed by type. Registering tells
 * the serializer its owner, and a serializer that is replaced or removed is told it was
 * unregistered. Get looks a serializer up by key, and enumerating yields the registered
 * serializers.
 */
using System.Collections;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The section serializers of a configuration file, one per key type; registering a second one
    /// under a key replaces the first.
    /// </summary>
    public class XmlSerializerManager : IEnumerable<IXmlSerializer>
    {
        /// <summary>
        /// Enumeration follows the dictionary's order, not SerialiseOrder or DeserialiseOrder.
        /// </summary>
        private readonly Dictionary<Type, IXmlSerializer> _serializers = new();

        public XmlSerializerManager(DeviceConfigurationSerializer owner)
        {
            Owner = owner;
        }

        public DeviceConfigurationSerializer Owner { get; }

        /// <summary>
        /// Keying by TKey lets a serializer be registered under another type, so Get&lt;TKey&gt;
        /// for that type returns it.
        /// </summary>
        public void Register<TKey>(IXmlSerializer serializer) where TKey : IXmlSerializer
        {
            Register(typeof(TKey), serializer);
        }

        /// <summary>
        /// Registers the serializer under its own type.
        /// </summary>
        public void Register(IXmlSerializer serializer)
        {
            Register(serializer.GetType(), serializer);
        }

        public void Unregister<TKey>() where TKey : IXmlSerializer
        {
            if (_serializers.Remove(typeof(TKey), out var serializer))
                serializer.Unregistered();
        }

        public TKey Get<TKey>() where TKey : IXmlSerializer
        {
            // Returns default (null for a class) when nothing is registered under TKey.
            return _serializers.TryGetValue(typeof(TKey), out var serializer) ? (TKey)serializer : default;
        }

        private void Register(Type key, IXmlSerializer serializer)
        {
            // Remove then Add keeps one entry per key; the replaced serializer is told it was
            // unregistered before the new one is told its owner.
            if (_serializers.Remove(key, out var replaced))
                replaced.Unregistered();

            serializer.Registered(Owner);
            _serializers.Add(key, serializer);
        }

        public IEnumerator<IXmlSerializer> GetEnumerator()
        {
            return _serializers.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
