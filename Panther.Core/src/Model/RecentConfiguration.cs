/*
 * One entry of the recent files list, which matches entries by FilePath; its pin and last-use time
 * decide its place there.
 */
using System;
using System.Globalization;

namespace Panther.Core.Model
{
    /// <summary>
    /// A configuration file opened or saved lately.
    /// </summary>
    public class RecentConfiguration : IRecentItem
    {
        /// <summary>
        /// Leaves every field at its default, to be filled through the setters.
        /// </summary>
        public RecentConfiguration()
        {
        }

        public RecentConfiguration(string modelName, string name, string filePath, DateTime lastUsedDateTime)
        {
            ModelName = modelName;
            Name = name;
            FilePath = filePath;
            LastUsedDateTime = lastUsedDateTime;
        }

        public string ModelName { get; set; }

        public string Name { get; set; }

        public string FilePath { get; set; }

        public DateTime LastUsedDateTime { get; set; }

        /// <summary>
        /// "g" is the current culture's short date followed by short time.
        /// </summary>
        public string LastUsedDateTimeString => LastUsedDateTime.ToString("g", CultureInfo.CurrentCulture);

        public bool IsPinned { get; set; }
    }
}
