// Stand-in for ServiceStack.Text's StreamExtensions (not served): ReadLines, as KioskSerivce's settings file
// reader (006 DictionaryExtensions) calls it.
using System.Collections.Generic;
using System.IO;

namespace ServiceStack
{
    public static class StreamExtensions
    {
        public static IEnumerable<string> ReadLines(this Stream stream)
        {
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    yield return line;
                }
            }
        }
    }
}
