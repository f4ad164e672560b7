using System;

namespace Panther.Core.Model
{
    /// <summary>
    /// Keeps a property out of the public API's property lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class ApiPropertyIgnoreAttribute : Attribute
    {
    }

    /// <summary>
    /// Keeps a property out of scripting.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class ApiScriptIgnoreAttribute : Attribute
    {
    }

    /// <summary>
    /// Keeps a property out of JSON reference output, so object graphs do not loop.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class JsonReferenceIgnoreAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the property whose changes should also refresh the marked one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class MonitorPropertyAttribute : Attribute
    {
        public MonitorPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }
}
