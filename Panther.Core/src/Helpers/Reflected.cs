using System.Reflection;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Property look-up by name on an object's runtime type.
    /// </summary>
    public static class Reflected
    {
        public static PropertyInfo PropertyInfo(object obj, string propertyName)
        {
            return obj?.GetType().GetProperty(propertyName);
        }

        public static T PropertyAttribute<T>(this object obj, string propertyName) where T : System.Attribute
        {
            return PropertyInfo(obj, propertyName)?.GetCustomAttribute<T>(true);
        }
    }
}
