/*
 * Produces an SVG of input maps by reusing SVGOutputMapExporter with the same arguments.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dialogs;

public class SVGInputMapExporter : SVGOutputMapExporter
{
    public SVGInputMapExporter(IEnumerable<MapInfo> maps, Resolution resolution, Version applicationVersion)
        : base(maps, resolution, applicationVersion)
    {

    }
}
