/*
 * Keeps two in-memory inventories, displays and sources, read once from XML files in the equipment
 * directory when the service is built and rewritten in full after each successful add or remove.
 * Assigning looks an item up by DeviceName before falling back to the connector's default name,
 * and adding an item that way also writes its file. The add methods tell new from edited items by
 * IsNewEquipment and PreviousEquipmentName and reset both on success. Names for new default items
 * are numbered until free in their own inventory.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Panther.Core.Model;
using Panther.Core.Model.Equipment;
using Panther.Core.ViewModels.Equipment;
using Panther.Core.Stores.IO;

namespace Panther.Core.Services
{
    /// <summary>
    /// The display and source inventories, kept in the equipment directory (Displays.xml, Sources.xml),
    /// and their assignment by name to outputs and inputs. An output or input without equipment gets
    /// its default equipment, which is added to the inventory when it is missing.
    /// </summary>
    public class EquipmentManagerService : IEquipmentManagerService
    {
        /// <summary>
        /// Both Load and Save join these names to the file store's equipment directory, so reads
        /// and writes go to the same two files.
        /// </summary>
        private const string DisplaysFileName = "Displays.xml";
        private const string SourcesFileName = "Sources.xml";

        private readonly IFileStore _fileStore;

        /// <summary>
        /// Loading runs inside the constructor: a missing file gives an empty inventory, but
        /// malformed XML, or a display enum attribute that is absent or not a name Enum.Parse
        /// accepts, throws out of the constructor.
        /// </summary>
        public EquipmentManagerService(IFileStore fileStore)
        {
            _fileStore = fileStore;

            foreach (var element in Load(DisplaysFileName))
            {
                // Every child of the root becomes a display, whatever its element name, in file
                // order; IsNewEquipment is cleared so these count as stored items rather than new
                // ones when later passed to AddDisplay.
                DisplaysInventory.Add(new EquipmentDisplay
                {
                    DeviceName = (string)element.Attribute(nameof(EquipmentDisplay.DeviceName)),
                    Resolution = (string)element.Attribute(nameof(EquipmentDisplay.Resolution)),
                    VideoInterface = Enum.Parse<VideoInterface>((string)element.Attribute(nameof(EquipmentDisplay.VideoInterface))),
                    ColourRange = Enum.Parse<ColourScale>((string)element.Attribute(nameof(EquipmentDisplay.ColourRange))),
                    ColourSampling = Enum.Parse<ColourSampling>((string)element.Attribute(nameof(EquipmentDisplay.ColourSampling))),
                    IsNewEquipment = false
                });
            }

            // Sources keep only DeviceName and Resolution; a missing attribute reads as null here,
            // while Save writes null as an empty string, so a saved and reloaded item holds an
            // empty string instead.
            foreach (var element in Load(SourcesFileName))
            {
                SourcesInventory.Add(new EquipmentSource
                {
                    DeviceName = (string)element.Attribute(nameof(EquipmentSource.DeviceName)),
                    Resolution = (string)element.Attribute(nameof(EquipmentSource.Resolution)),
                    IsNewEquipment = false
                });
            }
        }

        #region Displays

        public SortableObservableCollection<EquipmentDisplay> DisplaysInventory { get; } = new SortableObservableCollection<EquipmentDisplay>();

        public Task AssignEquipmentTo(VideoOutputConnector output, Layout layout, bool shouldAssignResolution = true, bool shouldReassignEquipment = false)
        {
            return TryAssignEquipmentTo(output, layout, shouldAssignResolution, shouldReassignEquipment);
        }

        /// <summary>
        /// Reuses the output's own display when asked to reassign, otherwise gives it its default display.
        /// </summary>
        public async Task<EquipmentDisplay> TryAssignEquipmentTo(VideoOutputConnector outputToAssignEquipment, Layout layout, bool shouldAssignResolution, bool shouldReassignEquipment = false)
        {
            // Reassigning needs both the flag and an existing equipment name; if that name is not
            // in the inventory the result is still null and the default display is used instead.
            var display = shouldReassignEquipment && outputToAssignEquipment.HasEquipment
                ? DisplaysInventory.FirstOrDefault(d => d.DeviceName == outputToAssignEquipment.Equipment)
                : null;

            if (display == null)
            {
                // Example: default name Monitor and no such display in the inventory creates a
                // display named Monitor with the output's current resolution name, or null when
                // the output has no resolution.
                display = DisplaysInventory.FirstOrDefault(d => d.DeviceName == outputToAssignEquipment.DefaultEquipmentName);
                if (display == null)
                {
                    display = new EquipmentDisplay
                    {
                        DeviceName = outputToAssignEquipment.DefaultEquipmentName,
                        Resolution = outputToAssignEquipment.Resolution?.Name
                    };
                    AddDisplay(display);
                }
            }

            // Only a resolution of the output whose Name equals the display's Resolution is used;
            // no match gives null, and then the output's resolution stays as it is.
            var resolution = outputToAssignEquipment.Resolutions.FirstOrDefault(r => r.Name == display.Resolution);
            // Validation is on, so an unsupported resolution is skipped; name-only applies when
            // the layout argument is NoLayout and the output's own Layout is also null or
            // NoLayout.
            await AssignEquipmentDisplay(display, outputToAssignEquipment, resolution, true, layout == Layout.NoLayout, shouldAssignResolution);

            return display;
        }

        /// <summary>
        /// Names the display on the output and, when asked, sets the resolution; a resolution the output
        /// does not support is not set when validating. An output off its layout can be given the name only.
        /// </summary>
        public Task AssignEquipmentDisplay(EquipmentDisplay display, VideoOutputConnector outputToAssignEquipment, Resolution resolution, bool validateResolution = false, bool whenOffLayoutOnlySetName = false, bool shouldAssignResolution = true)
        {
            outputToAssignEquipment.Equipment = display.DeviceName;

            var isOffLayout = outputToAssignEquipment.Layout == null || outputToAssignEquipment.Layout == Layout.NoLayout;
            if (whenOffLayoutOnlySetName && isOffLayout)
                return Task.CompletedTask;

            // Example: with validateResolution true and an output that does not support the
            // resolution's name, Resolution is left unchanged; with validation off the same
            // resolution is set regardless.
            if (shouldAssignResolution && resolution != null &&
                (!validateResolution || outputToAssignEquipment.IsResolutionSupported(resolution.Name)))
            {
                outputToAssignEquipment.Resolution = resolution;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// A new display is added when its name is free; an edited one replaces itself or the display
        /// of its previous name.
        /// </summary>
        public bool AddDisplay(EquipmentDisplay display)
        {
            // Matches the same object, or by name: a new display by its own name, an edited one by
            // PreviousEquipmentName, falling back to DeviceName. Example: a display renamed from A
            // to B with PreviousEquipmentName A removes entry A and is stored as B.
            var existing = DisplaysInventory.FirstOrDefault(d => d == display || d.DeviceName == (display.IsNewEquipment ? display.DeviceName : display.PreviousEquipmentName ?? display.DeviceName));

            // A new display whose name is already taken is refused and nothing is saved.
            if (display.IsNewEquipment && existing != null)
                return false;

            if (existing != null)
                DisplaysInventory.Remove(existing);

            display.IsNewEquipment = false;
            display.PreviousEquipmentName = display.DeviceName;
            DisplaysInventory.Add(display);
            SaveDisplays();

            return true;
        }

        public void RemoveDisplay(EquipmentDisplay itemToRemove)
        {
            // Saves only when Remove found the item, so removing an item not in the inventory
            // leaves the file untouched.
            if (DisplaysInventory.Remove(itemToRemove))
                SaveDisplays();
        }

        public void SaveDisplays()
        {
            // Enum values are written as their names, which the constructor's Enum.Parse reads
            // back; a null name or resolution is stored as an empty string.
            Save(DisplaysFileName, DisplaysInventory.Select(d => new XElement("Display",
                new XAttribute(nameof(EquipmentDisplay.DeviceName), d.DeviceName ?? ""),
                new XAttribute(nameof(EquipmentDisplay.Resolution), d.Resolution ?? ""),
                new XAttribute(nameof(EquipmentDisplay.VideoInterface), d.VideoInterface),
                new XAttribute(nameof(EquipmentDisplay.ColourRange), d.ColourRange),
                new XAttribute(nameof(EquipmentDisplay.ColourSampling), d.ColourSampling))));
        }

        /// <summary>
        /// A new display with the given name, numbered when the name is taken; the caller adds it.
        /// </summary>
        public EquipmentDisplay CreateDefaultEquipmentDisplay(string deviceName)
        {
            // Example: with Monitor and Monitor 2 in the inventory, Monitor becomes Monitor 3.
            return new EquipmentDisplay { DeviceName = UniqueName(deviceName, DisplaysInventory.Select(d => d.DeviceName)) };
        }

        #endregion

        #region Sources

        public SortableObservableCollection<EquipmentSource> SourcesInventory { get; } = new SortableObservableCollection<EquipmentSource>();

        public void AssignEquipmentTo(Window window, WindowSourceVideoInputConnector inputToAssignEquipment)
        {
            TryAssignEquipmentTo(inputToAssignEquipment);
        }

        public void AssignEquipmentSource(EquipmentSource source, VideoInputConnector inputToAssignEquipment)
        {
            inputToAssignEquipment.Equipment = source.DeviceName;
        }

        /// <summary>
        /// Keeps the input's source when it is in the inventory, otherwise gives it its default source.
        /// </summary>
        public EquipmentSource TryAssignEquipmentTo(WindowSourceVideoInputConnector inputToAssignEquipment)
        {
            // An input keeps its current equipment when that name is in the inventory, otherwise
            // it takes the inventory source of its default name.
            var source = SourcesInventory.FirstOrDefault(s => s.DeviceName == inputToAssignEquipment.Equipment)
                ?? SourcesInventory.FirstOrDefault(s => s.DeviceName == inputToAssignEquipment.DefaultEquipmentName);

            if (source == null)
            {
                source = new EquipmentSource
                {
                    DeviceName = inputToAssignEquipment.DefaultEquipmentName,
                    Resolution = inputToAssignEquipment.DefaultResolution
                };
                AddSource(source);
            }

            AssignEquipmentSource(source, inputToAssignEquipment);
            return source;
        }

        public bool AddSource(EquipmentSource sourceToAdd)
        {
            // Unlike AddDisplay, the match is by name only, never by object identity, so an edited
            // source is found through PreviousEquipmentName or, when that is null, its own name.
            var existing = SourcesInventory.FirstOrDefault(s => s.DeviceName == (sourceToAdd.IsNewEquipment ? sourceToAdd.DeviceName : sourceToAdd.PreviousEquipmentName ?? sourceToAdd.DeviceName));

            if (sourceToAdd.IsNewEquipment && existing != null)
                return false;

            if (existing != null)
                SourcesInventory.Remove(existing);

            sourceToAdd.IsNewEquipment = false;
            sourceToAdd.PreviousEquipmentName = sourceToAdd.DeviceName;
            SourcesInventory.Add(sourceToAdd);
            SaveSources();

            return true;
        }

        public void RemoveSource(EquipmentSource itemToRemove)
        {
            if (SourcesInventory.Remove(itemToRemove))
                SaveSources();
        }

        public void SaveSources()
        {
            Save(SourcesFileName, SourcesInventory.Select(s => new XElement("Source",
                new XAttribute(nameof(EquipmentSource.DeviceName), s.DeviceName ?? ""),
                new XAttribute(nameof(EquipmentSource.Resolution), s.Resolution ?? ""))));
        }

        public EquipmentSource CreateDefaultEquipmentSource(string deviceName)
        {
            return new EquipmentSource { DeviceName = UniqueName(deviceName, SourcesInventory.Select(s => s.DeviceName)) };
        }

        #endregion

        /// <summary>
        /// Returns the name itself when free, otherwise appends a space and the first free number
        /// from 2 upward; the loop ends because the taken set is finite.
        /// </summary>
        private static string UniqueName(string name, IEnumerable<string> names)
        {
            var taken = names.ToHashSet();
            var unique = name;
            for (var i = 2; taken.Contains(unique); i++)
            {
                unique = $"{name} {i}";
            }

            return unique;
        }

        /// <summary>
        /// A missing file yields no elements, so a first run starts with empty inventories and the
        /// file appears only once something saves.
        /// </summary>
        private XElement[] Load(string fileName)
        {
            var path = _fileStore.PathCombine(_fileStore.GetDefaultEquipmentDirectory(), fileName);
            if (!_fileStore.FileExists(path))
                return Array.Empty<XElement>();

            using var stream = _fileStore.OpenFileRead(path);
            return XDocument.Load(stream).Root.Elements().ToArray();
        }

        private void Save(string fileName, IEnumerable<XElement> items)
        {
            var path = _fileStore.PathCombine(_fileStore.GetDefaultEquipmentDirectory(), fileName);
            // The whole inventory is written under one Equipment root with Display or Source
            // elements; Load does not check these element names.
            using var stream = _fileStore.OpenFileWrite(path, true);
            new XDocument(new XElement("Equipment", items)).Save(stream);
        }
    }
}
