/*
 * Groups one font name with its sizes; the constructor starts the list empty rather than null, so
 * sizes can be added at once.
 */
using Panther.Core.Devices;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    public class FontWithSizes
    {
        public FontWithSizes(string name)
        {
            this.Name = name;
            Sizes = new List<int>(); 
        }

        public string Name { get; set; }
        public List<int> Sizes { get; set; }
    }
}
