/*
 * Recent-item entry: last-use time with a get-only string form, pin flag and model name.
 */
using System;

namespace Panther.Core.Model
{
  public interface IRecentItem
  {
    DateTime LastUsedDateTime { get; set; }
    string LastUsedDateTimeString { get; }
    bool IsPinned { get; set; }
    string ModelName { get; }
  }
}
