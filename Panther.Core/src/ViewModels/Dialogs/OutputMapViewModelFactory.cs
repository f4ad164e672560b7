/*
 * Builds a started OutputMapViewModel for one output map, copying its number, alias and colour
 * and, only for a valid map, its position and size.
 */
using Panther.Core.Model;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.Dialogs
{
    public class OutputMapViewModelFactory
    {
        ManagePackagedOutputDialogViewModel parent;
        public OutputMapViewModelFactory(ManagePackagedOutputDialogViewModel parent) => this.parent = parent;

        public OutputMapViewModel CreateAndStart(OutputMap map)
        {
            var number = map.Number;
            var alias = map.Alias;
            // An RGB of 0 counts as unset and falls back to the map's default colour, so pure
            // black can't be kept as a map colour.
            var color = PortableColor.FromRGB(map.MapColor.RGB == 0 ? map.DefaultColor.RGB : map.MapColor.RGB);
            // Invalid maps get null coordinates and size instead of their stored values.
            var x = map.IsValid ? map.MapX : (int?)null;
            var y = map.IsValid ? map.MapY : (int?)null;
            var width = map.IsValid ? map.MapWidth : (int?)null;
            var height = map.IsValid ? map.MapHeight : (int?)null;

            return ObjectCreator.CreateAndStart<OutputMapViewModel>(new { parent, map, number, alias, color, x, y, width, height });
        }
    }
}
