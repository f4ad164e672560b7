/*
 * Fills a string dictionary from a text file, adding one entry for each line that
 * TryExtractMenuValue accepts, with trailing whitespace trimmed from the value.
 */
using Panther.Core.Messaging.Messages;
using System.Collections.Generic;
using System.IO;

namespace Panther.WPF.Services
{
    public static class DictionaryExtensions
    {
        public static void ReadKeyValuePairs(this Dictionary<string, string> items, string FilePath)
        {
            using (var file = File.OpenRead(FilePath))
            {
                foreach (var line in ServiceStack.StreamExtensions.ReadLines(file))
                {
                    if (line.TryExtractMenuValue(out var item, out var value))
                    {
                        // Add throws when a key is already present, so a repeated key stops the
                        // read partway through.
                        items.Add(item, value.TrimEnd());
                    }
                }
            }
        }
    }
}
