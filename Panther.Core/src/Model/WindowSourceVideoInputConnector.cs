/*
 * Abstract video input connector that owns 32 input maps, created on first access. A change to any
 * map's IsValid refreshes CanAddValidMaps, publishes a RefreshVideoInputsMessage and recomputes
 * HasUnusedMaps. Serialisation writes valid maps before the base attributes. Deserialisation reads
 * the base attributes first, then matches saved map nodes to existing maps by FullName. Closing
 * detaches the change handler and empties the collection.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Providers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using IDeviceSerializeManager = Panther.Core.Devices.ISerializeManager;

namespace Panther.Core.Model
{
    public abstract class WindowSourceVideoInputConnector : VideoInputConnector, IWindowSource
    {
        public object DataItem => this;

        protected override void OnClosing()
        {
            OnClosingMaps();
            base.OnClosing();
        }

        #region Maps

        public bool CanAddValidMaps => InputMaps.Any(om => om.IsValid);

        private InputMapCollection? _inputMaps = null;
        public InputMapCollection InputMaps
        {
            get
            {
                // Lazy creation. Any read of InputMaps, including from OnClosingMaps, builds all
                // 32 maps if they do not exist yet.
                if (_inputMaps is null)
                {
                    _inputMaps = InitialiseMaps();
                }
                return _inputMaps;
            }
        }

        public bool HasMaps => InputMaps.Any(m => m.IsValid);
        public int MaxMaps => 32;

        /// <summary>
        /// Starts true and is recomputed only when a map's IsValid changes.
        /// </summary>
        private bool _hasUnusedMaps = true;
        public bool HasUnusedMaps
        {
            get { return _hasUnusedMaps; }
            private set { this.Set(ref _hasUnusedMaps, value); }
        }

        private InputMapCollection InitialiseMaps()
        {
            var list = new InputMapCollection(this);
            list.ItemPropertyChanged += InputMaps_ItemPropertyChanged;
            // Numbers run from 1 to 32 inclusive and are used as the map numbers.
            for (int k = 1; k <= MaxMaps; k++)
            {
                var map = CreateMap(k);
                list.Add(map);
            }

            return list;
        }

        private void OnClosingMaps()
        {
            InputMaps.ItemPropertyChanged -= InputMaps_ItemPropertyChanged;
            InputMaps.Clear();
        }

        private void InputMaps_ItemPropertyChanged(object? sender, ItemPropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(InputMap.IsValid):
                    RaisePropertyChanged(nameof(CanAddValidMaps));
                    Messenger.Publish(new RefreshVideoInputsMessage(this), false);
                    // True while at least one map reports IsFree.
                    HasUnusedMaps = InputMaps.Any(m => m.IsFree);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Events are off while Number and the colours are set, so creating a map raises no change
        /// notifications. MapColor starts black, and DefaultColor comes from the hue table for the
        /// map's number.
        /// </summary>
        public InputMap CreateMap(int number)
        {
            var map = ObjectCreator.Create<InputMap>();
            map.RaiseEvents = false;
            map.Number = number;
            map.MapColor = PortableColor.FromRGB(0, 0, 0);
            map.DefaultColor = OutputMapHues.GetColour(number);
            map.RaiseEvents = true;
            return map;
        }
        #endregion

        #region Serialization

        private void OnSerialiseMaps(XElement node, IDeviceSerializeManager manager)
        {
            //save presets for all 32-maps
            var presetsElement = new XElement(node.PrefixWithParentNodeName("Maps"));
            // Only valid maps are written, and the Maps element is added only if it has at least
            // one child.
            foreach (var map in InputMaps.Where(m => m.IsValid))
            {
                var map_node = new XElement("Map");
                presetsElement.Add(map_node);
                map.OnSerialise(map_node, manager);
            }

            //wrap it all up in a parent node
            if (presetsElement.Elements().Any())
                node.Add(presetsElement);
        }

        private void OnDeserialisedMaps(XElement element, IDeviceSerializeManager manager)
        {
            // When the prefixed Maps name starts with "In", map data is skipped entirely.
            if (element.PrefixWithParentNodeName("Maps").StartsWith("In"))
                return;

            // Tries the parent-prefixed element name first, then a plain "Maps" element.
            var node = element.Element(element.PrefixWithParentNodeName("Maps"))
                ?? element.Element("Maps");

            if (node != null) //null if -session was executed after serialisation
            {
                //redefine the list based on the config file
                Dictionary<string, InputMap>? actualMaps = InputMaps.ToDictionary(m => m.FullName.ToString());

                var sampleData = "Maps.";
                // Children whose local name starts with "Maps." are skipped. Others are matched to
                // existing maps by their FullName attribute, and names with no match are ignored.
                // A child without a FullName attribute throws, because of the null-forgiving
                // access.
                foreach (XElement presetNode in node.Elements().Where(x => !x.Name.LocalName.StartsWith(sampleData)))
                {
                    if (actualMaps.TryGetValue(presetNode.Attribute(nameof(FullName))!.Value, out var inputMap))
                    {
                        inputMap.Deserialise(presetNode, manager);
                    }
                }
            };
        }

        public override void OnSerialise(XElement node, IDeviceSerializeManager manager)
        {
            // Maps are written before the base attributes are added to the same node.
            OnSerialiseMaps(node, manager);
            base.OnSerialise(node, manager);
        }

        public override void OnDeserialise(XElement node, IDeviceSerializeManager manager, params object[] parameters)
        {
            // Base attributes load first, then maps. All of this runs inside Deserialise with
            // events off.
            base.OnDeserialise(node, manager, parameters);
            OnDeserialisedMaps(node, manager);
        }
        #endregion
    }

    /// <summary>
    /// Message that carries the input connector whose maps changed.
    /// </summary>
    public class InputMapsChangedMessage(object sender, VideoInputConnector input) : MvvmCross.Plugin.Messenger.MvxMessage(sender)
    {
        public VideoInputConnector Input { get; set; } = input;
    }
}
