using Panther.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.ViewModels.Dialogs;

/// <summary>
/// Imports output maps from TSV format with flexible column detection
/// </summary>
public class TSVOutputMapImporter
{
    /// <summary>
    /// Initializes a new instance of the TSVOutputMapImporter class
    /// </summary>
    /// <param name="mapVMs">Collection of output map view models to import into</param>
    public TSVOutputMapImporter(IEnumerable<OutputMapViewModel> mapVMs)
    {
        MapVMs = mapVMs;

        // These four columns are always read by index, so the importer cannot work without them.
        // Number, colour and alias are optional.
        _requiredHeaders = new[] { "X", "Y", "Width", "Height" };
        _expectedHeaders = new List<string>() { "#", "Color", "Alias" }.Concat(_requiredHeaders).ToArray();
    }

    /// <summary>
    /// Gets the collection of output map view models to import into
    /// </summary>
    public IEnumerable<OutputMapViewModel> MapVMs { get; }

    /// <summary>
    /// Line separators for parsing TSV lines
    /// </summary>
    private static readonly char[] LineSeparators = ['\n', '\r'];

    /// <summary>
    /// Whether the TSV data has a header row
    /// </summary>
    private bool _hasHeader;

    /// <summary>
    /// Column index for map numbers
    /// </summary>
    private int _numberIndex;

    /// <summary>
    /// Column index for color values
    /// </summary>
    private int _colorIndex;

    /// <summary>
    /// Column index for alias names
    /// </summary>
    private int _aliasIndex;

    /// <summary>
    /// Column index for X coordinates
    /// </summary>
    private int _xIndex;

    /// <summary>
    /// Column index for Y coordinates
    /// </summary>
    private int _yIndex;

    /// <summary>
    /// Column index for width values
    /// </summary>
    private int _widthIndex;

    /// <summary>
    /// Column index for height values
    /// </summary>
    private int _heightIndex;

    /// <summary>
    /// Required headers that must be present in TSV data
    /// </summary>
    private string[] _requiredHeaders;

    /// <summary>
    /// Expected headers that may be present in TSV data
    /// </summary>
    private string[] _expectedHeaders;

    /// <summary>
    /// Imports output map data from TSV format
    /// </summary>
    /// <param name="data">TSV formatted data to import</param>
    public void Import(string data)
    {
        // Blank lines are dropped, including those a CRLF split would create. Empty input gives no
        // lines at all, so lines[0] below throws IndexOutOfRangeException.
        string[] lines = data.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);
        GetHeaderIndexes(lines);
        Validate(lines);
        ImportRows(lines);
    }

    /// <summary>
    /// Analyzes the first line to determine column positions
    /// </summary>
    /// <param name="lines">TSV data lines</param>
    private void GetHeaderIndexes(string[] lines)
    {
        // The positional defaults follow the exporter's column order, so header-less data must use
        // the order number, colour, alias, X, Y, width, height.
        _hasHeader = false;
        _numberIndex = 0;
        _colorIndex = 1;
        _aliasIndex = 2;
        _xIndex = 3;
        _yIndex = 4;
        _widthIndex = 5;
        _heightIndex = 6;

        string[] parts = lines[0].Split('\t');

        // A first line counts as a header if any one cell is a known name. After that, every cell
        // must be known. For example, "X\tY\tFoo" is rejected.
        if (parts.Any(part => _expectedHeaders.Contains(part)))
        {
            if (!parts.All(part => _expectedHeaders.Contains(part)))
            {
                throw new Exception($"Required headers are missing ({string.Join(", ", _requiredHeaders)})");
            }

            _hasHeader = true;
            // A header that lacks a column gives -1 here. For number, colour and alias, -1 means
            // the column is skipped. For X, Y, Width and Height, -1 makes parts[-1] throw later.
            _numberIndex = Array.IndexOf(parts, "#");
            _colorIndex = Array.IndexOf(parts, "Color");
            _aliasIndex = Array.IndexOf(parts, "Alias");
            _xIndex = Array.IndexOf(parts, "X");
            _yIndex = Array.IndexOf(parts, "Y");
            _widthIndex = Array.IndexOf(parts, "Width");
            _heightIndex = Array.IndexOf(parts, "Height");
        }
    }

    /// <summary>
    /// Validates the TSV data structure and values
    /// </summary>
    /// <param name="lines">TSV data lines</param>
    private void Validate(string[] lines)
    {
        // Every row is checked before any map is changed, so a bad row leaves the existing maps
        // untouched. The number and colour checks match the parsing done in ImportRows.
        foreach (string l in lines.Skip(_hasHeader ? 1 : 0))
        {
            string[] parts = l.Split('\t');
            // Only four columns are required, but the default indexes go up to 6. A short
            // header-less row can pass this check and still throw IndexOutOfRange when read.
            if (parts.Length < _requiredHeaders.Length)
            {
                throw new Exception($"Each line must have at least {_requiredHeaders.Length} parts.");
            }

            if (_numberIndex != -1)
            {
                if (!int.TryParse(parts[_numberIndex], out int number))
                {
                    throw new Exception($"Invalid number: {parts[_numberIndex]}");
                }
                // A row whose number matches no existing map is rejected here. ImportRows then
                // only ever looks up numbers that are known to exist.
                if (MapVMs.FirstOrDefault(ws => ws.Number == number) == null)
                {
                    throw new Exception($"No map found with number {parts[_numberIndex]}");
                }
            }
            if (_colorIndex != -1)
            {
                if (!PortableColor.TryParse(parts[_colorIndex], false, out PortableColor portableColor1))
                {
                    throw new Exception($"Invalid color: {parts[_colorIndex]}");
                }
            }
            if (!int.TryParse(parts[_xIndex], out int x) || !int.TryParse(parts[_yIndex], out int y) || !int.TryParse(parts[_widthIndex], out int width) || !int.TryParse(parts[_heightIndex], out int height))
            {
                throw new Exception($"Invalid dimensions: X={parts[_xIndex]}, Y={parts[_yIndex]}, Width={parts[_widthIndex]}, Height={parts[_heightIndex]}");
            }
        }
    }

    /// <summary>
    /// Imports validated data into the output map view models
    /// </summary>
    /// <param name="lines">TSV data lines</param>
    private void ImportRows(string[] lines)
    {
        foreach (OutputMapViewModel vm in MapVMs)
        {
            // All maps are cleared first, so any map not named in the data ends up empty rather
            // than keeping its old values.
            vm.Clear();
        }

        int generatedNumber = 0;
        foreach (string l in lines.Skip(_hasHeader ? 1 : 0))
        {
            string[] parts = l.Split('\t');

            // Without a number column, rows are numbered 1, 2, 3 in order. In that case a row
            // beyond the last map's number matches nothing and is skipped without error.
            generatedNumber = _numberIndex == -1 ? ++generatedNumber : int.Parse(parts[_numberIndex]);
            OutputMapViewModel? mapVM = MapVMs.FirstOrDefault(ws => ws.Number == generatedNumber);
            if (mapVM != null)
            {
                if (_colorIndex != -1)
                {
                    mapVM.Color = PortableColor.Parse(parts[_colorIndex], false);
                }
                if (_aliasIndex != -1)
                {
                    mapVM.Alias = parts[_aliasIndex];
                }
                mapVM.X = int.Parse(parts[_xIndex]);
                mapVM.Y = int.Parse(parts[_yIndex]);
                mapVM.Width = int.Parse(parts[_widthIndex]);
                mapVM.Height = int.Parse(parts[_heightIndex]);
            }
        }
    }
}
