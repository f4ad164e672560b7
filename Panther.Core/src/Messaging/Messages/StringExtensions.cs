namespace Panther.Core.Messaging.Messages;

/// <summary>
/// Splits the unit's "path = value" lines.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Splits "key = value" (spaces around '=' optional) into the whole key and the value.
    /// Lines the unit sends on its own ("!...") are not values.
    /// </summary>
    public static bool TryExtractMenuValue(this string line, out string key, out string value)
    {
        key = value = null;
        if (string.IsNullOrEmpty(line) || line.StartsWith('!'))
        {
            return false;
        }

        var equals = line.IndexOf('=');
        if (equals <= 0)
        {
            return false;
        }

        key = line[..equals].Trim();
        value = line[(equals + 1)..].Trim();
        return key.Length > 0 && !key.Any(char.IsWhiteSpace);
    }

    /// <summary>
    /// Splits "path = value" into the property name (the last part of the path) and the value.
    /// Without allowWhitespace the value must be one word.
    /// </summary>
    public static bool TryExtractPropertyValue(this string line, out string property, out string value, bool allowWhitespace = false)
    {
        property = null;
        if (!line.TryExtractMenuValue(out var path, out value))
        {
            return false;
        }

        if (!allowWhitespace && value.Any(char.IsWhiteSpace))
        {
            value = null;
            return false;
        }

        property = path.LastPathPart();
        return true;
    }

    /// <summary>
    /// "Slot1.In1.Timing" gives "Timing".
    /// </summary>
    public static string LastPathPart(this string path)
    {
        return path[(path.LastIndexOf('.') + 1)..];
    }
}
