namespace Panther.Core.Labels.Model
{
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using Panther.Core.MVVM;

    /// <summary>
    /// Represents a complex TimeCode <see cref="DateTime"/> value.
    /// </summary>
    public partial class TimeCodeDateTime : MvxModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeCodeDateTime"/> class.
        /// </summary>
        public TimeCodeDateTime() : base()
        {
            // The constructor records each property's default value; FromString reads the part and
            // delimiter defaults back from here when the input lacks a date or time section.
            SetValue("", nameof(DatePart), DefaultValue, trackUndo: true);
            SetValue("-", nameof(DatePartDelimiter), DefaultValue, trackUndo: true);
            SetValue(true, nameof(ShowDate), DefaultValue, trackUndo: true);
            SetValue("", nameof(TimePart), DefaultValue, trackUndo: true);
            SetValue(":", nameof(TimePartDelimiter), DefaultValue, trackUndo: true);
            SetValue(true, nameof(ShowTime), DefaultValue, trackUndo: true);
            SetValue(true, nameof(ShowMilliseconds), DefaultValue, trackUndo: true);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the date part is used.
        /// </summary>
        public bool ShowDate
        {
            get => (bool)GetValue(nameof(ShowDate))!;
            set => SetValueNoTrackUndo(value, nameof(ShowDate));
        }

        /// <summary>
        /// Gets or sets the format specification for the date part of the composite.
        /// </summary>
        public string DatePart
        {
            get => (string)GetValue(nameof(DatePart))!;
            set => SetValueNoTrackUndo(value, nameof(DatePart));
        }

        /// <summary>
        /// Gets or sets the delimiter for the date part.
        /// </summary>
        public string DatePartDelimiter
        {
            get => (string)GetValue(nameof(DatePartDelimiter))!;
            set => SetValueNoTrackUndo(value, nameof(DatePartDelimiter));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the time part is used.
        /// </summary>
        public bool ShowTime
        {
            get => (bool)GetValue(nameof(ShowTime))!;
            set => SetValueNoTrackUndo(value, nameof(ShowTime));
        }

        /// <summary>
        /// Gets or sets the format specification for the time part of the composite.
        /// </summary>
        public string TimePart
        {
            get => (string)GetValue(nameof(TimePart))!;
            set => SetValueNoTrackUndo(value, nameof(TimePart));
        }

        /// <summary>
        /// Gets or sets the delimiter for the time part.
        /// </summary>
        public string TimePartDelimiter
        {
            get => (string)GetValue(nameof(TimePartDelimiter))!;
            set => SetValueNoTrackUndo(value, nameof(TimePartDelimiter));
        }

        /// <summary>
        /// Gets or sets a value indicating whether milliseconds are included in the format.
        /// </summary>
        public bool ShowMilliseconds
        {
            get => (bool)GetValue(nameof(ShowMilliseconds))!;
            set => SetValueNoTrackUndo(value, nameof(ShowMilliseconds));
        }

        /// <summary>
        /// Gets a value indicating whether the 12 hour clock is selected.
        /// </summary>
        public bool Is12HourClock => TimePart.Contains("h");

        public List<string> SupportedDelimiterCharacters => ["/", ":", ";", ",", ".", "-", "_", " "];

        public int NumberOfCharacters => ToString().Length;

        /// <summary>
        /// Gets the simple <see cref="DateTime"/> string format.
        /// </summary>
        /// <returns>
        /// A String providing the composite string name from the parts.
        /// </returns>
        public string ToDateTimeFormat()
        {
            // Spaces in DatePart and TimePart mark where delimiters go, so changing a delimiter
            // never rewrites the part itself.
            string datePart = DatePart.Replace(" ", DatePartDelimiter);
            string timePart = TimePart.Replace(" ", TimePartDelimiter);

            // Milliseconds and the AM/PM marker are added after the delimiter substitution so
            // their own separators are never replaced.
            timePart = ShowMilliseconds ? timePart + ".fff" : timePart;
            timePart = Is12HourClock ? timePart + " t" : timePart;

            // The trailing M after the bracket marks the 12 hour clock in the composite form.
            string mTag = Is12HourClock ? "M" : "";

            // The result has the form "{date} [time]"; for example "yyyy MM dd" with "-" and "HH
            // mm ss" with ":" and milliseconds gives "{yyyy-MM-dd} [HH:mm:ss.fff]".
            // TimeCodeDateRegex and TimeCodeTimeRegex parse the same shape back.
            return (ShowDate ? $"{{{datePart}}} " : "") +
                (ShowTime ? $"[{timePart}]{mTag}" : "");
        }

        /// <summary>
        /// Gets the composite <see cref="DateTime"/> string format.
        /// </summary>
        /// <returns>
        /// A String providing the composite string name from the parts.
        /// </returns>
        public override string ToString()
        {
            string datePart = ShowDate ? DatePart : "";
            datePart = datePart.Replace(" ", DatePartDelimiter);

            string timePart = ShowTime ? TimePart : "";
            timePart = timePart.Replace(" ", TimePartDelimiter);

            // Milliseconds and the AM/PM marker are only appended while the time part is shown, so
            // a hidden time yields only the date.
            timePart = (ShowTime && ShowMilliseconds) ? timePart + ".fff" : timePart;
            timePart = (ShowTime && Is12HourClock) ? timePart + " tt" : timePart;

            try
            {
                // The current UTC time gives a sample rendering; NumberOfCharacters uses its
                // length as the width of the formatted value.
                DateTime currentDateTime = DateTime.UtcNow;

                return currentDateTime.ToString($"{datePart} {timePart}", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // A malformed user-supplied pattern yields an empty string instead of an
                // exception.
                return "";
            }
        }

        /// <summary>
        /// Creates a new <see cref="TimeCodeDateTime"/> value from the given string.
        /// </summary>
        /// <param name="dateTimeFormatStr">A string containing the new <see cref="TimeCodeDateTime"/> string.</param>
        /// <returns>A new <see cref="TimeCodeDateTime"/> instance.</returns>
        public static TimeCodeDateTime FromString(string dateTimeFormatStr)
        {
            // Null or empty input gives the constructor defaults, with date, time and milliseconds
            // all shown.
            if (string.IsNullOrEmpty(dateTimeFormatStr))
            {
                return new TimeCodeDateTime();
            }

            TimeCodeDateTime result = new();
            string? defaultDateValue = (string?)result.GetValue(nameof(DatePart), DefaultValue);
            string? defaultDateDelimiter = (string?)result.GetValue(nameof(DatePartDelimiter), DefaultValue);
            string? defaultTimeValue = (string?)result.GetValue(nameof(TimePart), DefaultValue);
            string? defaultTimeDelimiter = (string?)result.GetValue(nameof(TimePartDelimiter), DefaultValue);

            // A section that fails to match is hidden, and its part and delimiter keep their
            // defaults.
            bool showDate = false;
            bool showTime = false;
            bool showMilliseconds = false;

            Match match = TimeCodeDateRegex().Match(dateTimeFormatStr);

            if (match.Success)
            {
                showDate = true;

                string dateValue = defaultDateValue!;
                string? dateDelimiter = defaultDateDelimiter;

                dateValue = match.Groups["DATE"].Value;
                if (match.Groups["D1"].Success)
                {
                    dateDelimiter = match.Groups["D1"].Value;
                    // Each delimiter is turned back into a space, restoring the part form that
                    // ToDateTimeFormat expects.
                    dateValue = dateValue.Replace(dateDelimiter, " ");
                }

                if (match.Groups["D2"].Success)
                {
                    dateValue = dateValue.Replace(match.Groups["D2"].Value, " ");
                    // The second delimiter is used only when the first gave none; with mixed
                    // delimiters the first wins.
                    dateDelimiter = string.IsNullOrEmpty(dateDelimiter) ? match.Groups["D2"].Value : dateDelimiter;
                }

                defaultDateValue = dateValue;
                defaultDateDelimiter = dateDelimiter;
            }

            match = TimeCodeTimeRegex().Match(dateTimeFormatStr);

            if (match.Success)
            {
                showTime = true;

                string timeValue = defaultTimeValue!;
                string? timeDelimiter = defaultTimeDelimiter;

                timeValue = match.Groups["TIME"].Value;
                if (match.Groups["D1"].Success)
                {
                    timeDelimiter = match.Groups["D1"].Value;
                    timeValue = timeValue.Replace(timeDelimiter, " ");
                }

                if (match.Groups["D2"].Success)
                {
                    timeValue = timeValue.Replace(match.Groups["D2"].Value, " ");
                    timeDelimiter = string.IsNullOrEmpty(timeDelimiter) ? match.Groups["D2"].Value : timeDelimiter;
                }

                if (match.Groups["MS"].Success)
                {
                    showMilliseconds = true;
                    // The ".fff" suffix is removed so TimePart holds only hours, minutes and
                    // seconds; ShowMilliseconds carries it instead.
                    timeValue = timeValue.Replace(match.Groups["MS"].Value, "");
                }

                defaultTimeValue = timeValue;
                defaultTimeDelimiter = timeDelimiter;
            }

            // Properties are assigned through setters that do not track undo, so parsing adds no
            // undo steps.
            result.DatePart = defaultDateValue!;
            result.TimePart = defaultTimeValue!;

            result.ShowDate = showDate;

            result.ShowTime = showTime;

            result.DatePartDelimiter = defaultDateDelimiter!;
            result.TimePartDelimiter = defaultTimeDelimiter!;

            result.ShowMilliseconds = showMilliseconds;

            return result;
        }

        /// <summary>
        /// Generated regex for determining the date section of the format string.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Text.RegularExpressions.Regex"/> that is createad from the regex string.
        /// </returns>
        [GeneratedRegex(@"{(?<DATE>(?:[y]{2,4}|M{2,3}|d{2})(?<D1>[^Myd]+)(?:[y]{2,4}|M{2,3}|d{2})(?<D2>[^Myd]+)(?:[y]{2,4}|M{2,3}|d{2}))}")]
        private static partial Regex TimeCodeDateRegex();

        /// <summary>
        /// Generated regex for determining the time section of the format string.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Text.RegularExpressions.Regex"/> that is createad from the regex string.
        /// </returns>
        [GeneratedRegex(@"\[(?<TIME>(?:[hH]{2}|m{2}|s{2})(?<D1>[^hHms]+)(?:[hH]{2}|m{2}|s{2})(?<D2>[^hHms]+)(?:[hH]{2}|m{2}|s{2})(?<MS>.[f]{3})?)(?:.t)?\]")]
        private static partial Regex TimeCodeTimeRegex();
    }
}
