using System;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// Names the converter that turns the property to and from the unit's text and the
    /// configuration file's value, instead of the conversion by property type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class PropertyTypeConverterAttribute : Attribute
    {
        public PropertyTypeConverterAttribute(Type converter)
        {
            Converter = converter;
        }

        /// <summary>
        /// An <see cref="ICustomTypeConverter"/> type.
        /// </summary>
        public Type Converter { get; }
    }
}
