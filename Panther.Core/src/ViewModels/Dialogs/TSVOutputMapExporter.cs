using Panther.Core.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Panther.Core.ViewModels.Dialogs;

/// <summary>
/// Exports output maps to TSV format
/// </summary>
public class TSVOutputMapExporter
{
    /// <summary>
    /// Initializes a new instance of the TSVOutputMapExporter class
    /// </summary>
    /// <param name="mapvms">Collection of output maps to export</param>
    public TSVOutputMapExporter(IEnumerable<OutputMapViewModel> mapvms)
    {
        MapVMs = mapvms;
    }

    /// <summary>
    /// Gets the collection of output maps to export
    /// </summary>
    public IEnumerable<OutputMapViewModel> MapVMs { get; }

    /// <summary>
    /// Exports output maps to TSV format
    /// </summary>
    /// <returns>TSV formatted string</returns>
    public string Export()
    {
        StringBuilder s = new StringBuilder();
        BuildHeader(s);
        ExportRows(s);
        return s.ToString();
    }

    /// <summary>
    /// Builds the TSV header row
    /// </summary>
    /// <param name="sb">StringBuilder to append header to</param>
    private void BuildHeader(StringBuilder sb)
    {
        // The column names written here are the same names the importer looks for, so renaming one
        // breaks importing a file that was exported with a header.
        sb.AppendLine("#\tColor\tAlias\tX\tY\tWidth\tHeight");
    }

    /// <summary>
    /// Exports all valid output maps as TSV rows
    /// </summary>
    /// <param name="sb">StringBuilder to append rows to</param>
    private void ExportRows(StringBuilder sb)
    {
        // Maps that are not valid are left out, so the row count can be lower than the map count
        // and numbers can skip.
        foreach (OutputMapViewModel map in MapVMs.Where(m => m.IsValid))
        {
            sb.AppendLine($"{map.Number}\t0x{map.RGBColor}\t{map.Alias}\t{map.X}\t{map.Y}\t{map.Width}\t{map.Height}");
        }
    }
}
