/*
 * Plain data holder pairing an ID, name and file path with an untyped thumbnail object.
 */
namespace Panther.Core.Services
{
    public class MediaPreview
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string FilePath { get; set; }

        // Main thumbnail image. 
        public object Thumbnail { get; set; }

    }
}
