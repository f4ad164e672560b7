using System;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Names the interface a controller is registered under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(Type interfaceType)
        {
            InterfaceType = interfaceType;
        }

        public Type InterfaceType { get; }
    }

    /// <summary>
    /// Marks a registered class as one instance shared by all who resolve it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class SharedAttribute : Attribute
    {
    }
}
