/*
 * Round-trips instances of the Garvevik data types through
 * GarvevikServiceModelSerializer.DeepClone, found by reflection, and checks that every enum value
 * survives. For each writable enum property, every enum member is set on a fresh instance, cloned,
 * and read back. For each writable Dictionary property keyed by an enum, every key is filled in
 * and the clone is checked for it. Every mismatch is gathered into one list, so a single run
 * reports all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garvevik.Types;
using Xunit;

namespace Panther.Tests
{
    public class GarvevikSerializerTests
    {
        private static readonly GarvevikServiceModelSerializer _model = new GarvevikServiceModelSerializer();

        /// <summary>
        /// Every enum member, every enum-keyed dictionary entry, in every data type: what one piece
        /// writes, the piece that reads it must map back to the same member.
        /// </summary>
        [Fact]
        public void EveryEnumValueComesBackInEveryType()
        {
            var failures = new List<string>();
            // Only concrete classes in Garvevik namespaces of ContextData's assembly that have a
            // parameterless constructor qualify, since Activator creates them below.
            var types = typeof(ContextData).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.Namespace != null && t.Namespace.StartsWith("Garvevik") && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in types)
            {
                foreach (var property in type.GetProperties().Where(p => p.CanWrite))
                {
                    var propertyType = property.PropertyType;
                    if (propertyType.IsEnum)
                    {
                        foreach (var value in Enum.GetValues(propertyType))
                        {
                            // A new instance for each value keeps the other properties at their
                            // defaults.
                            var item = Activator.CreateInstance(type);
                            property.SetValue(item, value);
                            var copy = _model.DeepClone(item);
                            if (!value.Equals(property.GetValue(copy)))
                            {
                                failures.Add($"{type.Name}.{property.Name} = {value}");
                            }
                        }
                    }
                    else if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Dictionary<,>) && propertyType.GetGenericArguments()[0].IsEnum)
                    {
                        var keyType = propertyType.GetGenericArguments()[0];
                        var valueType = propertyType.GetGenericArguments()[1];
                        var item = Activator.CreateInstance(type);
                        // An existing dictionary from the constructor is reused; otherwise an
                        // empty one is created and assigned.
                        var dictionary = (IDictionary)(property.GetValue(item) ?? Activator.CreateInstance(propertyType));
                        property.SetValue(item, dictionary);
                        var values = valueType.IsEnum ? Enum.GetValues(valueType).Cast<object>().ToArray() : null;
                        var i = 0;
                        foreach (var key in Enum.GetValues(keyType))
                        {
                            // Enum values cycle across the keys: with five key members and three
                            // value members the values are 0, 1, 2, 0, 1. Other value types get a
                            // default instance from Activator.
                            dictionary[key] = values != null ? values[i++ % values.Length] : Activator.CreateInstance(valueType);
                        }
                        var copied = (IDictionary)property.GetValue(_model.DeepClone(item));
                        foreach (DictionaryEntry entry in dictionary)
                        {
                            // Values are compared only when they are enums; for any other value
                            // type, only the key's presence is checked.
                            if (!copied.Contains(entry.Key) || (values != null && !entry.Value.Equals(copied[entry.Key])))
                            {
                                failures.Add($"{type.Name}.{property.Name}[{entry.Key}]");
                            }
                        }
                    }
                }
            }
            Assert.Empty(failures);
        }
    }
}
