using System;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Names the MainView region (Top, Left, Middle or Bottom) that the presenter shows a page's view in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class RegionAttribute : Attribute
    {
        public RegionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
