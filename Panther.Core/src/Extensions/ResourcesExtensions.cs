namespace Panther.Core.Extensions
{
    public static class ResourcesExtensions
    {
        /// <summary>
        /// Opens the resource of this assembly whose manifest name ends with the given name (e.g.
        /// "DefaultStoryboards.Landscape.xml").
        /// </summary>
        public static Stream GetFromEmbeddedResource(this string resourceName)
        {
            var assembly = typeof(ResourcesExtensions).Assembly;
            var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n == resourceName || n.EndsWith("." + resourceName));
            return assembly.GetManifestResourceStream(name);
        }
    }
}
