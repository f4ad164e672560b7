using System;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Sends the property to the unit under another name (e.g. "HDBaseT.SetMode"); ChangeInfo keys
    /// the change by that name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class RemapAttribute : Attribute
    {
        public RemapAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
