/*
 * Preset layouts that position and size a list of output map view models. The collection class
 * builds a fixed set of named templates, and calling Apply on one overwrites the alias, position
 * and size of maps in the list. The LED example writes the first six maps at hard-coded
 * coordinates and ignores the resolution. The grid templates split the resolution evenly into rows
 * and columns.
 */
using Panther.Core.Model;
using System.Collections.Generic;

namespace Panther.Core.ViewModels
{
    public class OutputMapTemplates
    {
        public List<OutputMapTemplate> Templates { get; set; } = new List<OutputMapTemplate>();

        public OutputMapTemplates()
        {
            Templates.Add(new Show24OutputMapTemplate("LED Example"));
            Templates.Add(new GridOutputMapTemplate("4 maps - 2x2 grid", rows: 2, columns: 2));
            Templates.Add(new GridOutputMapTemplate("16 maps - 4x4 grid", rows: 4, columns: 4));
            Templates.Add(new GridOutputMapTemplate("32 maps - 8x4 grid", rows: 8, columns: 4));
            Templates.Add(new GridOutputMapTemplate("32 maps - 4x8 grid", rows: 4, columns: 8));
            Templates.Add(new GridOutputMapTemplate("Top/Bottom - 2x1 grid", rows: 2, columns: 1));
            Templates.Add(new GridOutputMapTemplate("Left/Right - 1x2 grid", rows: 1, columns: 2));
            Templates.Add(new GridOutputMapTemplate("3 columns - 1x3 grid", rows: 1, columns: 3));
            Templates.Add(new GridOutputMapTemplate("3 rows - 3x1 grid", rows: 3, columns: 1));
        }
    }

    public abstract class OutputMapTemplate
    {
        protected OutputMapTemplate(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public abstract void Apply(List<OutputMapViewModel> maps, Resolution resolution);
    }

    public class Show24OutputMapTemplate : OutputMapTemplate
    {
        public Show24OutputMapTemplate(string name) : base(name)
        {
        }

        /// <summary>
        /// The list needs at least six maps or indexing throws. Maps after the sixth are left
        /// unchanged.
        /// </summary>
        public override void Apply(List<OutputMapViewModel> maps, Resolution resolution)
        {
            maps[0].Alias = "WALL_B_TOP";
            maps[0].X = 0;
            maps[0].Y = 0;
            maps[0].Width = 2560;
            maps[0].Height = 360;

            maps[1].Alias = "WALL_C_TOP";
            maps[1].X = 2560;
            maps[1].Y = 0;
            maps[1].Width = 1280;
            maps[1].Height = 360;

            maps[2].Alias = "WALL_B_MIDDLE";
            maps[2].X = 0;
            maps[2].Y = 360;
            maps[2].Width = 2560;
            maps[2].Height = 1080;

            maps[3].Alias = "WALL_C_MIDDLE";
            maps[3].X = 2560;
            maps[3].Y = 360;
            maps[3].Width = 1280;
            maps[3].Height = 1080;

            maps[4].Alias = "WALL_B_CORNER";
            maps[4].X = 0;
            maps[4].Y = 1440;
            maps[4].Width = 1920;
            maps[4].Height = 360;

            maps[5].Alias = "WALL_C_CORNER";
            maps[5].X = 0;
            maps[5].Y = 1800;
            maps[5].Width = 1920;
            maps[5].Height = 360;
        }
    }

    public class GridOutputMapTemplate : OutputMapTemplate
    {
        public GridOutputMapTemplate(string name, int rows, int columns) : base(name)
        {
            Rows = rows;
            Columns = columns;
        }

        public int Rows { get; set; }

        public int Columns { get; set; }

        /// <summary>
        /// The list must hold at least Rows times Columns maps, e.g. 32 for the 8x4 grid. Any extra
        /// maps keep their old values.
        /// </summary>
        public override void Apply(List<OutputMapViewModel> maps, Resolution resolution)
        {
            var width = resolution.HActive;
            var height = resolution.VActive;
            // Integer division leaves any remainder uncovered, e.g. 1366 across 4 columns gives
            // maps 341 wide that cover only 1364 pixels.
            var outputMapWidth = width / Columns;
            var outputMapHeight = height / Rows;

            for (int rowIndex = 0; rowIndex < Rows; rowIndex++)
            {
                for (int colIndex = 0; colIndex < Columns; colIndex++)
                {
                    // Maps are filled row by row, so with 4 columns rowIndex 1 and colIndex 2 give
                    // index 6.
                    var mapIndex = colIndex + (rowIndex * Columns);
                    // The 1-based row and column are appended to the existing alias, e.g. rowIndex
                    // 1 and colIndex 2 add _c2x3. Applying a template twice appends twice.
                    maps[mapIndex].Alias = $"{maps[mapIndex].Alias}_c{rowIndex + 1}x{colIndex + 1}";
                    maps[mapIndex].X = colIndex * outputMapWidth;
                    maps[mapIndex].Y = rowIndex * outputMapHeight;
                    maps[mapIndex].Width = outputMapWidth;
                    maps[mapIndex].Height = outputMapHeight;
                }
            }
        }
    }
}
