/*
 * Writes valid input maps as tab-separated text, one header line and one row per map, in the
 * column layout that TSVInputMapImporter reads by default.
 */
using System.Text;
using System.Xml.Linq;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dialogs;

public class TSVInputMapExporter
{
    public IEnumerable<InputMapViewModel> MapVMs { get; }

    public TSVInputMapExporter(IEnumerable<InputMapViewModel> mapvms)
    {
        MapVMs = mapvms;
    }

    public string Export()
    {
        var sb = new StringBuilder();
        BuildHeader(sb);
        ExportRows(sb);
        return sb.ToString();
    }


    private void BuildHeader(StringBuilder sb)
    {
        sb.AppendLine("#\tColor\tAlias\tX\tY\tWidth\tHeight");
    }

    private void ExportRows(StringBuilder sb)
    {
        // Invalid maps are skipped, so a map row's position in the text need not match its number.
        foreach (var map in MapVMs.Where(m => m.IsValid))
        {
            // The color is written as RGBColor prefixed with "0x"; the columns follow the header
            // order.
            sb.AppendLine($"{map.Number}\t0x{map.RGBColor}\t{map.Alias}\t{map.X}\t{map.Y}\t{map.Width}\t{map.Height}");
        }
    }
}
