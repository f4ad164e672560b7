using System.Globalization;
using System.Text;

namespace Panther.Core.Extensions
{
    public static class StringExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Case-insensitive equality.
        /// </summary>
        public static bool Is(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsNot(this string value, string other)
        {
            return !value.Is(other);
        }

        /// <summary>
        /// At most the first maxLength characters.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// True when the text is an absolute URI; otherwise false, with the parse error.
        /// </summary>
        public static bool ValidateUri(this string value, out Exception exception)
        {
            try
            {
                _ = new Uri(value, UriKind.Absolute);
                exception = null;
                return true;
            }
            catch (UriFormatException ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Splits a comma-separated line; commas inside double quotes do not split, and the quotes
        /// stay in the field.
        /// </summary>
        public static string[] SplitCSV(this string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            foreach (var c in line)
            {
                if (c == '"')
                    quoted = !quoted;

                if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }

            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
