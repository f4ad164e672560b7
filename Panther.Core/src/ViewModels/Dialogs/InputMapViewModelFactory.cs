/*
 * Creates started InputMapViewModel instances for the map-management dialog, handing each one the
 * dialog that owns the factory.
 */
namespace Panther.Core.ViewModels.Dialogs
{
    public class InputMapViewModelFactory
    {
        private ManageInputMapsDialogViewModel _parent;
        public InputMapViewModelFactory(ManageInputMapsDialogViewModel parent)
        {
            _parent = parent;
        }
        
        public InputMapViewModel CreateAndStart(Model.InputMap map)
        {
            // A map color whose RGB is 0 falls back to the map's default color, and for an invalid
            // map x, y, width and height are passed as null instead of the stored geometry.
            return Providers.ObjectCreator.CreateAndStart<InputMapViewModel>(new
            {
                parent = _parent,
                map,
                number = map.Number,
                alias = map.Alias,
                color = Model.PortableColor.FromRGB((map.MapColor.RGB == 0) ? map.DefaultColor.RGB : map.MapColor.RGB),
                x = map.IsValid ? (int?)map.MapX : null,
                y = map.IsValid ? (int?)map.MapY : null,
                width = map.IsValid ? (int?)map.MapWidth : null,
                height = map.IsValid ? (int?)map.MapHeight : null
            });
        }
    }
}
