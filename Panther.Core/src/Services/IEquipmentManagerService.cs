using System.Threading.Tasks;

using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Services
{
    /// <summary>
    /// Contract for the display and source inventories and for assigning that equipment to output
    /// and input connectors; both inventories are observable so bound views follow adds and
    /// removals.
    /// </summary>
    public interface IEquipmentManagerService
    {
        #region DisplaysInventory

        /// <summary>
        /// Equipment display inventory (i.e. EquipmentDisplay found by EquipmentManager).
        /// </summary>
        SortableObservableCollection<EquipmentDisplay> DisplaysInventory { get; }

        /// <summary>
        /// Assign a compatible display to outputConnector. Creates a display if a compatible one is not found.
        /// Assigns a default resolution if required.
        /// If shouldReassignEquipment is true, first tries to reassign existing source or display before
        /// looking elsewhere.
        /// </summary>
        /// <param name="output">Output to assign equipment to.</param>
        /// <param name="layout">The layout, assuming the output is connected to a parent.</param>
        /// <param name="shouldAssignResolution">Set to true to assign default resolution on supported PEs if required. Set false if overriding push resolutions.</param>
        /// <param name="shouldReassignEquipment">Set to true if should reassign equipment, otherwise false will expect there is no equipment assigned (use with caution).</param>
        Task AssignEquipmentTo(VideoOutputConnector output, Layout layout, bool shouldAssignResolution = true, bool shouldReassignEquipment = false);

        /// <summary>
        /// Assigns equipment to the given VideoOutputConnector. Searches for any matching display or creates a new one if none is found.
        /// If the given VideoOutputConnector is parented to a layout it checks whether any other VideoOutputConnectors intersect with the layout
        /// and possibly with an assigned power supplies (FPM100). If that's the case, it tries to marry all VideoOutputConnectors to
        /// the same equipment in an effort to minimise additional equipment use. Furthermore it checks for any existing timing attributes
        /// and tries to match those to new equipment before searching and/or creating new equipment.
        /// Assigns a default resolution if required.
        /// </summary>
        /// <param name="output">Output to assign equipment to.</param>
        Task AssignEquipmentDisplay(EquipmentDisplay display, VideoOutputConnector outputToAssignEquipment, Resolution resolution, bool validateResolution = false, bool whenOffLayoutOnlySetName = false, bool shouldAssignResolution = true);

        /// <summary>
        /// Adds display to DisplaysInventory.
        /// </summary>
        /// <param name="display">Display to add.</param>
        /// <returns>True if added, false otherwise.</returns>
        bool AddDisplay(EquipmentDisplay display);

        /// <summary>
        /// Removes given display from DisplaysInventory.
        /// </summary>
        /// <param name="itemToRemove">The display to remove.</param>
        void RemoveDisplay(EquipmentDisplay itemToRemove);

        /// <summary>Forces the manager to save display inventory.</summary>
        void SaveDisplays();

        /// <summary>
        /// Creates a default EquipmentDisplay (based on PE150224) and registers it with DisplaysInventory.
        /// </summary>
        EquipmentDisplay CreateDefaultEquipmentDisplay(string deviceName);

        #endregion DisplaysInventory

        #region SourcesInventory

        /// <summary>
        /// Equipment source inventory (i.e. EquipmentSource found by EquipmentManager).
        /// </summary>
        SortableObservableCollection<EquipmentSource> SourcesInventory { get; }

        /// <summary>
        /// Assign a compatible source to window. Creates a source if a compatible one is not found.
        /// </summary>
        /// <param name="input">Input to assign equipment to.</param>
        void AssignEquipmentTo(Window window, WindowSourceVideoInputConnector inputToAssignEquipment);
        /// <summary>
        /// Assigns the given source to the input directly, with no search for a compatible source
        /// and no creation of a new one.
        /// </summary>
        void AssignEquipmentSource(EquipmentSource source, VideoInputConnector inputToAssignEquipment);

        /// <summary>
        /// Adds the given source to SourcesInventory.
        /// </summary>
        /// <param name="sourceToAdd">The source to add.</param>
        /// <returns>True if added, false otherwise.</returns>
        bool AddSource(EquipmentSource sourceToAdd);

        /// <summary>
        /// Removes the given source from SourcesInventory.
        /// </summary>
        /// <param name="itemToRemove">Source to remove.</param>
        void RemoveSource(EquipmentSource itemToRemove);

        /// <summary>Forces the manager to save source inventory.</summary>
        void SaveSources();

        /// <summary>
        /// Creates a default EquipmentSource and registers it with SourcesInventory.
        /// </summary>
        EquipmentSource CreateDefaultEquipmentSource(string deviceName);

        /// <summary>
        /// Returns the source that ends up assigned to the input, letting callers use it without
        /// reading the inventory again.
        /// </summary>
        EquipmentSource TryAssignEquipmentTo(WindowSourceVideoInputConnector inputToAssignEquipment);

        /// <summary>
        /// Asynchronous counterpart for outputs that returns the assigned display;
        /// shouldReassignEquipment defaults to false, so callers must opt in before existing
        /// equipment is reused.
        /// </summary>
        Task<EquipmentDisplay> TryAssignEquipmentTo(VideoOutputConnector outputToAssignEquipment, Layout layout, bool shouldAssignResolution, bool shouldReassignEquipment = false);

        #endregion SourcesInventory
    }
}
