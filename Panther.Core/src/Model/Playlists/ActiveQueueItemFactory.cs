/*
 * Parses one line of the unit's text into a queue entry. SplitFields breaks the line into fields,
 * and the numeric kind in field 0 chooses the subclass. The remaining fields fill the entry, with
 * missing fields read as empty and unparsable numbers as 0. If the path carries an encryption
 * part, it is cut off and its mode and key are stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Panther.Core.Model.Playlists
{
    /// <summary>
    /// Builds queue entries from the unit's text, which has the fields of InsertItem:
    /// kind,"name","path",duration,protocol,retries,lowLatency[,"metadata"]. A stream's path may
    /// end in "#aesmode=..../aeskey=..../aesiv=....", its encryption.
    /// </summary>
    public static class ActiveQueueItemFactory
    {
        private const string EncryptionMarker = "#aesmode";

        public static IActiveQueueItem Create(string definition, int index)
        {
            var fields = SplitFields(definition);
            // Missing trailing fields read as empty, so a short definition leaves the remaining
            // values at their defaults.
            string Field(int i) => i < fields.Count ? fields[i] : string.Empty;

            // An unparsable or missing kind becomes 0, and any kind not listed below becomes an
            // ActiveQueueItemNullItem.
            var type = (ActiveItemType)ParseInt(Field(0));
            ActiveQueueItemBase item = type switch
            {
                ActiveItemType.Video or ActiveItemType.Image or ActiveItemType.Text => new ActiveQueueItemFile { ActiveItemType = type },
                ActiveItemType.IPStream or ActiveItemType.Encoder100 => new ActiveQueueItemIPStream { ActiveItemType = type },
                ActiveItemType.SyncGroup => new ActiveQueueItemSyncGroup(),
                ActiveItemType.Playlist => new ActiveQueueItemPlaylist(),
                _ => new ActiveQueueItemNullItem()
            };

            item.Index = index;
            item.Name = Field(1);
            item.Path = Field(2);
            item.Duration = ParseInt(Field(3));
            // Parsing ignores case, and any value that fails to parse becomes Auto.
            item.Protocol = Enum.TryParse<ActiveQueueItemProtocol>(Field(4), true, out var protocol) ? protocol : ActiveQueueItemProtocol.Auto;
            item.Retries = (int)ParseInt(Field(5));
            // Only the exact text "1" turns low latency on; "true" or "01" leave it off.
            item.LowLatencyEnabled = Field(6) == "1";
            item.Metadata = ActiveQueueItemMetadata.Parse(Field(7));

            // An ordinal LastIndexOf is used, so if the marker appears twice the split is made at
            // the last one.
            var marker = item.Path.LastIndexOf(EncryptionMarker, StringComparison.Ordinal);
            if (marker >= 0)
            {
                // The settings must be read before Path is cut on the next line, or the encryption
                // part would already be gone.
                var settings = GetEncryptionsSettings(item.Path);
                item.Path = item.Path.Substring(0, marker);
                // A missing or unrecognised mode gives None, and a missing key gives an empty
                // string.
                item.EncryptionMode = settings.TryGetValue("aesmode", out var mode) && Enum.TryParse<EncryptionMode>(mode, true, out var encryption)
                    ? encryption
                    : EncryptionMode.None;
                item.Key = settings.TryGetValue("aeskey", out var key) ? key : string.Empty;
            }

            return item;
        }

        /// <summary>
        /// The settings of a URL's encryption part, e.g. "udp://x#aesmode=aes128/aeskey=K/aesiv=V"
        /// gives aesmode aes128, aeskey K and aesiv V; a URL without one gives none.
        /// </summary>
        public static Dictionary<string, string> GetEncryptionsSettings(string url)
        {
            var settings = new Dictionary<string, string>();
            // A null URL gives -1 and so an empty dictionary.
            var marker = url?.LastIndexOf(EncryptionMarker, StringComparison.Ordinal) ?? -1;
            if (marker < 0)
            {
                return settings;
            }

            // Skipping one character drops the '#', so the first key is "aesmode". Each '/' starts
            // a new pair.
            foreach (var pair in url.Substring(marker + 1).Split('/'))
            {
                // Splitting into at most two parts keeps later '=' signs in the value, so
                // "aeskey=ab==" yields "ab==". Pairs without '=' are skipped, and a repeated key
                // keeps its last value.
                var parts = pair.Split('=', 2);
                if (parts.Length == 2)
                {
                    settings[parts[0].Trim()] = parts[1].Trim();
                }
            }

            return settings;
        }

        /// <summary>
        /// Parses to long with the invariant culture and returns 0 on empty or bad text.
        /// </summary>
        private static long ParseInt(string text)
            => long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>
        /// Comma-separated fields; a quoted field may hold commas and escaped quotes (\").
        /// </summary>
        private static List<string> SplitFields(string text)
        {
            // Example: 3,"a, \"b\"",x gives the fields 3, then a, "b" and then x. The quotes are
            // removed and the inner comma is kept. Every field is trimmed, including quoted text.
            var fields = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            text ??= string.Empty;

            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                // Inside quotes, a backslash takes the next character literally. A trailing
                // backslash has no next character and is kept as it is, and outside quotes
                // backslashes are always kept.
                if (quoted && c == '\\' && i + 1 < text.Length)
                {
                    field.Append(text[++i]);
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString().Trim());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }

            // The last field is added after the loop, so n commas give n+1 fields and empty text
            // gives a single empty field.
            fields.Add(field.ToString().Trim());
            return fields;
        }
    }
}
