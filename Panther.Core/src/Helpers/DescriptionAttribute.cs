using System;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// Display text of an enum member, with a short form (e.g. "SDR | YUV (L) | BT.601" and "SDR").
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description, string shortDescription)
        {
            Description = description;
            ShortDescription = shortDescription;
        }

        public string Description { get; }

        public string ShortDescription { get; }
    }
}
