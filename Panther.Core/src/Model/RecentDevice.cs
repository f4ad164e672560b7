/*
 * One entry of the recent devices list, which matches entries by Host ignoring case, so
 * reconnecting to the same host replaces the old entry. Its pin and last-use time order it.
 */
using System;
using System.Globalization;

namespace Panther.Core.Model
{
    /// <summary>
    /// A unit connected to lately, reached again by its host.
    /// </summary>
    public class RecentDevice : IRecentItem
    {
        public RecentDevice()
        {
        }

        public RecentDevice(string unitDescription, string modelName, string modelNumber, string host, DateTime lastUsedDateTime)
        {
            UnitDescription = unitDescription;
            ModelName = modelName;
            ModelNumber = modelNumber;
            Host = host;
            LastUsedDateTime = lastUsedDateTime;
        }

        public string UnitDescription { get; set; }

        public string ModelName { get; set; }

        public string ModelNumber { get; set; }

        public string Host { get; set; }

        public DateTime LastUsedDateTime { get; set; }

        /// <summary>
        /// "g" gives the current culture's short date and short time, so the text follows the
        /// user's locale.
        /// </summary>
        public string LastUsedDateTimeString => LastUsedDateTime.ToString("g", CultureInfo.CurrentCulture);

        public bool IsPinned { get; set; }
    }
}
