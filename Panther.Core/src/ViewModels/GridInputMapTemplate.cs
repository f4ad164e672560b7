/*
 * Lays out a list of input maps as an equal grid over the active resolution. Each cell's size
 * comes from integer division, and each map's alias gets its row and column appended.
 */
using System.Collections.Generic;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class GridInputMapTemplate : InputMapTemplate
    {
        public GridInputMapTemplate(string name, int rows, int columns)
            : base(name)
        {
            Rows = rows;
            Columns = columns;
        }

        public int Rows { get; set; }
        public int Columns { get; set; }

        public override void Apply(List<InputMapViewModel> maps, Resolution resolution)
        {
            var width = resolution.HActive;
            var height = resolution.VActive;

            // Integer division drops the remainder, so 1000 pixels over 3 columns gives 333-pixel
            // cells and leaves 1 pixel uncovered. A Rows or Columns of zero throws
            // DivideByZeroException.
            var xSize = width / Columns;

            var ySize = height / Rows;

            for (int i = 0; i < Rows; i++)
            {
                for (int j = 0; j < Columns; j++)
                {
                    // Maps are taken in row-major order, so with 3 columns, row 1 column 2 uses
                    // maps[5]. The list must hold at least Rows × Columns entries.
                    var index = j + i * Columns;

                    maps[index].Alias += $"_c{i + 1}x{j + 1}";
                    maps[index].X = j * xSize;
                    maps[index].Y = i * ySize;
                    maps[index].Width = xSize;
                    maps[index].Height = ySize;
                }
            }
        }
    }
}
