/*
 * Fluent helpers that build a property's access list by appending PropertyAccess entries for XML
 * and device reads and writes, for conditional variants of these, and for reads on full sync.
 * Every helper returns the same list it received, so calls chain, and the combined helpers just
 * call the single ones in a fixed order. No helper checks for duplicates, so repeating a call adds
 * a second entry of the same kind.
 */
using Panther.Core.Devices.Metadata.Access;
using System;
using System.Collections.Generic;

namespace Panther.Core.Devices.Metadata
{
    public static class AccessExetensions
    {
        /// <summary>
        /// Clears every entry, including those a base OnBuild or an earlier call in the same chain
        /// added. Only calls chained after it add entries back, so placing it last leaves the list
        /// empty.
        /// </summary>
        public static IList<PropertyAccess> Ignore(this IList<PropertyAccess> list)
        {
            list.Clear();
            return list;
        }

        public static IList<PropertyAccess> ReadWrite(this IList<PropertyAccess> list)
        {
            // Device entries are added before XML entries. On an empty list this yields four
            // entries in this order: DeviceRead, DeviceWrite, XmlRead, XmlWrite.
            return list.DeviceReadWrite().XmlReadWrite();
        }

        public static IList<PropertyAccess> XmlRead(this IList<PropertyAccess> list)
        {
            list.Add(new XmlReadProperty());
            return list;
        }

        public static IList<PropertyAccess> XmlWrite(this IList<PropertyAccess> list)
        {
            list.Add(new XmlWriteProperty());
            return list;
        }

        public static IList<PropertyAccess> XmlReadWrite(this IList<PropertyAccess> list)
        {
            return list.XmlRead().XmlWrite();
        }

        public static IList<PropertyAccess> DeviceRead(this IList<PropertyAccess> list)
        {
            list.Add(new DeviceReadProperty());
            return list;
        }

        public static IList<PropertyAccess> DeviceWrite(this IList<PropertyAccess> list)
        {
            list.Add(new DeviceWriteProperty());
            return list;
        }

        public static IList<PropertyAccess> DeviceReadWrite(this IList<PropertyAccess> list)
        {
            return list.DeviceRead().DeviceWrite();
        }

        public static IList<PropertyAccess> DeviceReadOnFullSync(this IList<PropertyAccess> list)
        {
            list.Add(new DeviceReadOnFullSyncProperty());
            return list;
        }

        /// <summary>
        /// The condition is stored in the entry and takes two objects. In the metadata classes
        /// these are the model object and a value.
        /// </summary>
        public static IList<PropertyAccess> DeviceConditionalReadOnFullSync(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            list.Add(new DeviceConditionalReadOnFullSyncProperty(condition));
            return list;
        }

        public static IList<PropertyAccess> ConditionalReadWrite(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            // One delegate instance is shared by all four entries added: device read and write,
            // then XML read and write.
            return list.DeviceConditionalReadWrite(condition).XmlConditionalReadWrite(condition);
        }

        public static IList<PropertyAccess> ConditionalRead(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            return list.DeviceConditionalRead(condition).XmlConditionalRead(condition);
        }

        public static IList<PropertyAccess> XmlConditionalRead(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            list.Add(new XmlConditionalReadProperty(condition));
            return list;
        }

        public static IList<PropertyAccess> XmlConditionalWrite(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            list.Add(new XmlConditionalWriteProperty(condition));
            return list;
        }

        public static IList<PropertyAccess> XmlConditionalReadWrite(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            return list.XmlConditionalRead(condition).XmlConditionalWrite(condition);
        }

        public static IList<PropertyAccess> DeviceConditionalRead(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            list.Add(new DeviceConditionalReadProperty(condition));
            return list;
        }

        public static IList<PropertyAccess> DeviceConditionalWrite(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            list.Add(new DeviceConditionalWriteProperty(condition));
            return list;
        }

        public static IList<PropertyAccess> DeviceConditionalReadWrite(this IList<PropertyAccess> list, Func<object, object, bool> condition)
        {
            return list.DeviceConditionalRead(condition).DeviceConditionalWrite(condition);
        }
    }
}
