/*
 * Lets XML serialisers choose which properties to handle for each direction, and carries the sync
 * status, the synchronisation mode and a string progress reporter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Panther.Core.Devices
{
    // Interface required for xml serialisation/deserialisation managers (e.g. DeviceConfigurationSerializer)
    public interface ISerializeManager
    {
        IEnumerable<PropertyInfo> GetPropertyList(object obj, SerializeDirection direction);
        /// <summary>
        /// propertyName is passed by ref, so the implementer can change the name used.
        /// </summary>
        bool ShouldSerializeProperty(SerializeDirection direction, ref string propertyName, object obj, object pValue);

        SyncStatus SyncStatusWithDevice { get; set; }
        SynchronizationMode SynchronizationMode { get; set; }
        IProgress<string> Progress { get; set; }
    }

}
