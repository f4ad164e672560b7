/*
 * One get/set selection flag, tagged ApiPropertyIgnore and JsonReferenceIgnore.
 */
namespace Panther.Core.Model
{
    public interface ISelectable
    {
      [ApiPropertyIgnore]
      [JsonReferenceIgnore]
      bool IsSelected { get; set; }
    }
}
