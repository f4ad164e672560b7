/*
 * Converts values to strings and back for custom type handling.
 */
namespace Panther.Core.Devices.CustomTypeConverters
{
    public interface ICustomTypeConverter
    {
        string ConvertFrom(object value);
        object ConvertTo(string value);
    }

}
