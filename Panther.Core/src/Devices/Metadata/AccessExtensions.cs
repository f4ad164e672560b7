/*
 * Fluent builders for a property's list of PropertyAccess rules. Each method adds, removes or
 * rewraps rules on the list it is given and returns that same list, so calls chain as in
 * Access.DeviceRead().XmlReadWrite(). Rules come in a device family and an XML family. The
 * combined helpers only call the single ones in order, so ReadWrite on an empty list yields device
 * read, device write, XML read and XML write. Nothing checks for duplicates, so repeating a call
 * appends another rule. The removal and rewrap methods act only on rules already in the list, so
 * where they sit in a chain matters.
 */
using System.Collections.Generic;
using Panther.Core.Devices.Metadata.Access;
namespace Panther.Core.Devices.Metadata
{
    public static class AccessExtensions
    {
        /// <summary>
        /// Empties the list of both device and XML rules; rules added later in the same chain still
        /// stay.
        /// </summary>
        public static IList<PropertyAccess> Ignore (this IList<PropertyAccess> list)
        {
            list.Clear ();
            return list;
        }

        /// <summary>
        /// Device rules are added before XML rules, giving four entries on an empty list.
        /// </summary>
        public static IList<PropertyAccess> ReadWrite (this IList<PropertyAccess> list)
        {
            return list.DeviceReadWrite ().XmlReadWrite ();
        }

        public static IList<PropertyAccess> XmlRead (this IList<PropertyAccess> list)
        {
            list.Add (new XmlReadProperty ());
            return list;
        }

        public static IList<PropertyAccess> XmlWrite (this IList<PropertyAccess> list)
        {
            list.Add (new XmlWriteProperty ());
            return list;
        }

        public static IList<PropertyAccess> XmlReadWrite (this IList<PropertyAccess> list)
        {
            return list.XmlRead ().XmlWrite ();
        }

        public static IList<PropertyAccess> DeviceRead (this IList<PropertyAccess> list)
        {
            list.Add (new DeviceReadProperty ());
            return list;
        }

        public static IList<PropertyAccess> DeviceWrite (this IList<PropertyAccess> list)
        {
            list.Add (new DeviceWriteProperty ());
            return list;
        }

        public static IList<PropertyAccess> DeviceReadWrite (this IList<PropertyAccess> list)
        {
            return list.DeviceRead ().DeviceWrite ();
        }

        public static IList<PropertyAccess> DeviceReadOnFullSync (this IList<PropertyAccess> list)
        {
            list.Add (new DeviceReadOnFullSyncProperty ());
            return list;
        }

        /// <summary>
        /// The condition receives the owning object and the property value, matching the (obj,
        /// pValue) predicates passed in by the metadata classes.
        /// </summary>
        public static IList<PropertyAccess> DeviceConditionalReadOnFullSync (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            list.Add(new DeviceConditionalReadOnFullSyncProperty(condition));
            return list;
        }

        /// <summary>
        /// Adds four rules sharing one condition: device conditional read and write, then XML
        /// conditional read and write.
        /// </summary>
        public static IList<PropertyAccess> ConditionalReadWrite (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            return list.DeviceConditionalReadWrite (condition).XmlConditionalReadWrite (condition);
        }

        /// <summary>
        /// Read-only counterpart: one device conditional read and one XML conditional read, with no
        /// write rules.
        /// </summary>
        public static IList<PropertyAccess> ConditionalRead (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            return list.DeviceConditionalRead (condition).XmlConditionalRead (condition);
        }

        public static IList<PropertyAccess> XmlConditionalRead (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            list.Add (new XmlConditionalReadProperty (condition));
            return list;
        }

        public static IList<PropertyAccess> XmlConditionalWrite (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            list.Add (new XmlConditionalWriteProperty (condition));
            return list;
        }

        public static IList<PropertyAccess> XmlConditionalReadWrite (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            return list.XmlConditionalRead (condition).XmlConditionalWrite (condition);
        }

        public static IList<PropertyAccess> DeviceConditionalRead (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            list.Add (new DeviceConditionalReadProperty (condition));
            return list;
        }

        public static IList<PropertyAccess> DeviceConditionalWrite (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            list.Add (new DeviceConditionalWriteProperty (condition));
            return list;
        }

        public static IList<PropertyAccess> DeviceConditionalReadWrite (this IList<PropertyAccess> list, System.Func<object, object, System.Boolean> condition)
        {
            return list.DeviceConditionalRead (condition).DeviceConditionalWrite (condition);
        }

        /// <summary>
        /// Drops the device rules, so the property is kept out of device traffic but still saved.
        /// </summary>
        public static IList<PropertyAccess> DeviceIgnore (this IList<PropertyAccess> list)
        {
            // Filtering by the DeviceProperty type leaves XML rules in place. The ToList snapshot
            // lets the loop remove items without enumerating the list it is changing.
            foreach (var rule in list.OfType<DeviceProperty> ().ToList ())
            {
                list.Remove (rule);
            }
            return list;
        }

        /// <summary>
        /// Clears existing device rules first, so a property set up with ReadWrite ends with one
        /// device read plus its two XML rules.
        /// </summary>
        public static IList<PropertyAccess> DeviceReadOnly (this IList<PropertyAccess> list)
        {
            return list.DeviceIgnore ().DeviceRead ();
        }

        public static IList<PropertyAccess> DeviceWriteOnly (this IList<PropertyAccess> list)
        {
            return list.DeviceIgnore ().DeviceWrite ();
        }

        /// <summary>
        /// Drops the XML rules, so the property is kept out of the saved file but still synced.
        /// </summary>
        public static IList<PropertyAccess> XmlIgnore (this IList<PropertyAccess> list)
        {
            // Only rules of type XmlProperty are removed and device rules stay; the snapshot again
            // guards the removal loop.
            foreach (var rule in list.OfType<XmlProperty> ().ToList ())
            {
                list.Remove (rule);
            }
            return list;
        }

        /// <summary>
        /// Makes every rule so far conditional: the property is ignored wherever the condition is
        /// true. The rules are not tied to one property, so the condition gets no PropertyInfo.
        /// </summary>
        public static IList<PropertyAccess> ConditionalIgnore (this IList<PropertyAccess> list, System.Func<object, System.Reflection.PropertyInfo, object, bool> condition)
        {
            // The current rules are copied before clearing because each is rebuilt from the copy;
            // rules added later in the chain are not wrapped.
            var rules = list.ToList ();
            list.Clear ();
            foreach (var rule in rules)
            {
                // A rewrapped rule passes only when the ignore condition is false and the original
                // rule's own Evalutate also passes. The foreach variable is fresh on each
                // iteration, so each lambda captures its own rule.
                System.Func<object, object, bool> keep = (obj, pValue) => !condition (obj, null, pValue) && rule.Evalutate (obj, pValue);
                // Each rule keeps its device or XML family and its Direction, so only the
                // condition around it changes.
                list.Add (rule is DeviceProperty
                    ? new DeviceConditionalProperty (keep, rule.Direction)
                    : new XmlConditionalProperty (keep, rule.Direction));
            }
            return list;
        }
    }
}
