/*
 * Holds a date-time format string with a description and an example. Two instances are equal when
 * their Format strings match, even if their descriptions and examples differ.
 */
using Panther.Core.MVVM;

namespace Panther.Core.Labels.Model;

public class DateTimeFormat
{
    public DateTimeFormat(string format, string description, string example)
    {
        Format = format;
        Description = description;
        Example = example;
    }
    public string Description { get; set; }
    public string Format { get; set; }
    public string Example { get; set; }

    #region Object overrides
    public override bool Equals(object obj)
    {
        if (obj == null || !(obj is DateTimeFormat))
        {
            return false;
        }

        return ((DateTimeFormat)obj).Format == this.Format;
    }
    #endregion
}
