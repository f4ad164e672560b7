/*
 * Reads tab-separated map rows, such as clipboard text, into existing input map view models that
 * are matched by number. Import runs three passes over the same lines. GetHeaderIndexes decides
 * the column positions, Validate checks every row, and ImportRows clears all maps and writes the
 * values. Because rows are checked before any map is cleared, rejected input leaves the maps as
 * they were. Column indexes are held in fields between the passes, so one instance should not
 * import concurrently.
 */
#nullable enable
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dialogs;

public class TSVInputMapImporter
{
    public IEnumerable<InputMapViewModel> MapVMs { get; }

    public TSVInputMapImporter(IEnumerable<InputMapViewModel> mapVMs)
    {
        MapVMs = mapVMs;
        // The accepted header names are "#", "Color" and "Alias" followed by the required X, Y,
        // Width and Height.
        _expectedHeaders = (new List<string>() { "#", "Color", "Alias", }.Concat(_requiredHeaders)).ToArray();
    }

    private static readonly char[] LineSeparators = new[] { '\n', '\r' };

    public void Import(string data)
    {
        // Splitting on both '\r' and '\n' with empty entries removed handles CRLF and LF text
        // alike and drops blank lines.
        var lines = data.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);
        GetHeaderIndexes(lines);
        Validate(lines);
        ImportRows(lines);
    }

    private bool _hasHeader;
    private int
        _numberIndex,
        _colorIndex,
        _aliasIndex,
        _xIndex,
        _yIndex,
        _widthIndex,
        _heightIndex;

    private string[] _requiredHeaders = ["X", "Y", "Width", "Height",];
    private string[] _expectedHeaders;

    /// <summary>
    /// The defaults 0 to 6 match the exporter's column order for text without a header. A first
    /// line is a header if any cell is a known name, and then every cell must be one. A header
    /// "X\tY\tWidth\tHeight" gives X=0, Y=1, Width=2, Height=3, and -1 for number, color and alias.
    /// </summary>
    private void GetHeaderIndexes(string[] lines)
    {
        _hasHeader = false;
        _numberIndex = 0;
        _colorIndex = 1;
        _aliasIndex = 2;
        _xIndex = 3;
        _yIndex = 4;
        _widthIndex = 5;
        _heightIndex = 6;
        var parts = lines![0].Split('\t');
        if (parts.Any(part => _expectedHeaders.Contains(part)))
        {
            if (!parts.All(part => _expectedHeaders.Contains(part)))
            {
                throw new Exception($"Required headers are missing ({_requiredHeaders})");
            }

            _hasHeader = true;
            _numberIndex = Array.IndexOf(parts, "#");
            _colorIndex = Array.IndexOf(parts, "Color");
            _aliasIndex = Array.IndexOf(parts, "Alias");
            _xIndex = Array.IndexOf(parts, "X");
            _yIndex = Array.IndexOf(parts, "Y");
            _widthIndex = Array.IndexOf(parts, "Width");
            _heightIndex = Array.IndexOf(parts, "Height");
        }
    }

    private void Validate(string[] lines)
    {
        // The header line, if found, is skipped so that only data rows are checked.
        foreach (var line in lines.Skip(_hasHeader ? 1 : 0))
        {
            var parts = line.Split('\t');

            if (parts.Length < _requiredHeaders.Length)
            {
                throw new Exception($"Each line must have at least {_requiredHeaders.Length} parts.");
            }

            // When there is a number column, each row must name an existing map number.
            if (_numberIndex != -1)
            {
                if (!int.TryParse(parts[_numberIndex], out int number))
                {
                    throw new Exception("Invalid number: " + parts[_numberIndex]);
                }

                var mvm = MapVMs.FirstOrDefault(ws => ws.Number == number);
                if (mvm == null)
                {
                    throw new Exception("No map found with number " + parts[_numberIndex]);
                }

            }

            if (_colorIndex != -1)
            {
                if (!PortableColor.TryParse(parts[_colorIndex], false, out PortableColor _))
                {
                    throw new Exception("Invalid color: " + parts[_colorIndex]);
                }
            }

            if (!int.TryParse(parts[_xIndex], out int x) ||
                !int.TryParse(parts[_yIndex], out int y) ||
                !int.TryParse(parts[_widthIndex], out int width) ||
                !int.TryParse(parts[_heightIndex], out int height))
            {
                throw new Exception($"Invalid dimensions: X={parts[_xIndex]}, Y={parts[_yIndex]}, Width={parts[_widthIndex]}, Height={parts[_heightIndex]}");
            }
        }
    }

    /// <summary>
    /// Every map is cleared first, so maps not named in the text end up empty.
    /// </summary>
    private void ImportRows(string[] lines)
    {
        foreach (var mvm in MapVMs)
        {
            mvm.Clear();
        }
        int number = 0;
        foreach (var line in lines.Skip(_hasHeader ? 1 : 0))
        {
            var parts = line.Split('\t');
            // Without a number column, rows fill maps 1, 2, 3 and so on in order. A row whose
            // number matches no map is ignored.
            number = _numberIndex == -1 ? ++number : int.Parse(parts[_numberIndex]);
            var mvm = MapVMs.FirstOrDefault(ws => ws.Number == number);

            if (mvm != null)
            {
                if (_colorIndex != -1)
                {
                    mvm.Color = PortableColor.Parse(parts[_colorIndex]);
                }
                if (_aliasIndex != -1)
                {
                    mvm.Alias = parts[_aliasIndex];
                }
                mvm.X = int.Parse(parts[_xIndex]);
                mvm.Y = int.Parse(parts[_yIndex]);
                mvm.Width = int.Parse(parts[_widthIndex]);
                mvm.Height = int.Parse(parts[_heightIndex]);
            }
        }
    }
}
