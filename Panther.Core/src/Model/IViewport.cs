/*
 * Contract for a viewport: a placeable, closable item that notifies property changes and ties a
 * VideoOutputConnector to a centre, size and rotation on a Layout. It lists ICanvasPosition again
 * even though IPlaceableItem already extends it; in C# the repeat changes nothing.
 */
using Panther.Core.Devices;
using Panther.Core.MVVM;
using Panther.Core.ViewModels;
using System.ComponentModel;

namespace Panther.Core.Model
{
    public interface IViewport : IPlaceableItem, ICanvasPosition, INotifyPropertyChanged, IClosable
    {
        [ApiPropertyIgnore]
        [JsonReferenceIgnore]
        DeviceConfiguration Configuration { get; set; }
        VideoOutputConnector OutputConnector { get; set; }
        string FullName { get; set; }
        string Alias { get; set; }
        /// <summary>
        /// AliasText and AutoAlias are get-only companions of the settable Alias.
        /// </summary>
        [ApiPropertyIgnore]
        string AliasText { get; }
        [ApiPropertyIgnore]
        string AutoAlias { get; }
        [ApiPropertyIgnore]
        Layout Layout { get; set; }
        /// <summary>
        /// IsOnLayout and CanAddToLayout are get-only flags beside the settable Layout.
        /// </summary>
        [ApiPropertyIgnore]
        bool IsOnLayout { get; }
        [ApiPropertyIgnore]
        bool CanAddToLayout { get; }
        /// <summary>
        /// Centre, size and rotation are ints here, while the pixel sizes inherited from
        /// IPlaceableItem are doubles.
        /// </summary>
        int CenterX { get; set; }
        int CenterY { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        int Rotation { get; set; }
        [ApiPropertyIgnore]
        CutToBlack CutToBlack { get; set; }
        DisplayType DisplayType { get; set; }
        /// <summary>
        /// Get-only, so callers can read it but never set it through this interface.
        /// </summary>
        [ApiScriptIgnore]
        bool IsCanvasWatch { get; }
        [ApiPropertyIgnore]
        bool IncludeInPreview { get; set; }
        [ApiPropertyIgnore]
        [JsonReferenceIgnore]
        string Equipment { get; set; }
        [ApiPropertyIgnore]
        bool HasErrors { get; }
    }
}
