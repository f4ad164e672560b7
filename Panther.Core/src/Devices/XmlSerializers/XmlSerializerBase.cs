/*
 * Base for configuration serializer steps. Once Registered has stored the
 * DeviceConfigurationSerializer, Configuration reads through it. SerialiseAsync and
 * DeserialiseAsync forward to protected hooks that subclasses override, and a step that overrides
 * neither completes immediately and changes nothing.
 */
using System.Xml.Linq;
using Panther.Core.Services;

namespace Panther.Core.Devices.XmlSerializers
{
    public abstract class XmlSerializerBase : IXmlSerializer
    {
        /// <summary>
        /// Unless overridden, both orders are int.MaxValue, the largest possible value.
        /// </summary>
        public virtual int SerialiseOrder => int.MaxValue;
        public virtual int DeserialiseOrder => int.MaxValue;

        public DeviceConfigurationSerializer SerializerManager { get; set; }

        /// <summary>
        /// Null until Registered has been called, so any hook run before registration sees a null
        /// Configuration.
        /// </summary>
        public DeviceConfiguration Configuration => this.SerializerManager?.Configuration;
 
        public Task SerialiseAsync(XElement xParent)
        {
            return OnSerialiseAsync(xParent);
        }

        protected virtual Task OnSerialiseAsync(XElement xParent)
        {
            // An already completed task, so an unoverridden step adds no wait.
            return Task.FromResult(true);
        }

        public Task DeserialiseAsync(XElement xParent)
        {
            return OnDeserialiseAsync(xParent);
        }

        protected virtual Task OnDeserialiseAsync(XElement xParent)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Must run before serialising or deserialising, because both Configuration and the
        /// SerializerManager passed to models come from this field.
        /// </summary>
        public void Registered(DeviceConfigurationSerializer deviceConfigurationSerializer)
        {
            this.SerializerManager = deviceConfigurationSerializer;
        }

        public void Unregistered()
        {

        }
    }
}
