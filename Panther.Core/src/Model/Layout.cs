/*
 * Model of a numbered output layout named "Layout{n}". It holds a canvas, canvas sizes and centre,
 * a mode, a lock state, a frame rate stored by name, and the collection of viewports assigned to
 * it. Create must run before Canvas is set, because the Canvas setter walks OutputList.
 * Serialisation writes the viewport names into an "OutputList" attribute, and deserialisation
 * reads them back to attach the matching viewports to this layout.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    public class Layout : DeviceModel
    {
        /// <summary>
        /// CanXCentre and CanYCentre are not seeded here.
        /// </summary>
        public Layout()
        {
            SetValue(Canvas.NoCanvas, "Canvas");
            SetValue(4096, "CanWidth4kUnit");
            SetValue(4096, "CanHeight4kUnit");
            SetValue(LayoutMode.Normal, "Mode");
            SetValue(DeviceModel.NULL, "FrameRate");
            SetValue(Panther.Core.Model.FrameRate.NullFrameRate, "FrameRateObject");
            SetValue(LayoutLock.No, "Lock");
        }

        public void Create(DeviceConfiguration configuration, int number)
        {
            Configuration = configuration;
            Number = number;
            // The anonymous object's member names match the layout and configuration parameters of
            // LayoutOutputCollection.Create.
            OutputList = Configuration.ModelBuilder.Create<LayoutOutputCollection>(new { layout = this, configuration = configuration });
        }
        public static readonly string NameFormat = "Layout{0}";
        /// <summary>
        /// Shared sentinel given to viewports that are removed from a layout's OutputList.
        /// </summary>
        public static readonly Layout NoLayout = new NoLayout();

        public override string FullName
        {
            get { return string.Format(NameFormat, Number); }
            set
            {
                // The first digit run in the value becomes Number, so "Layout3" gives 3. Input
                // with no digits changes nothing.
                Match m = Regex.Match(value, @"(?<NUMBER>\d+)");
                if (m.Success)
                    Number = int.Parse(m.Groups["NUMBER"].Value);
            }
        }

        public int Number
        {
            get { return (int)GetValue("Number"); }
            set { if (SetValue(value, "Number")) RaisePropertyChanged("FullName"); }
        }

        [PropertyTypeConverter(typeof(ReferencedCanvasTypeConverter))]
        public Canvas Canvas
        {
            get { return (Canvas)GetValue("Canvas"); }
            set
            {
                // A real canvas pushes its pixel scale onto every output before being stored.
                // Assigning NoCanvas leaves each output's current scale as it is.
                if (!(value is NoCanvas))
                {
                    foreach (var vp in OutputList)
                    {
                        vp.PhysicalXPixelSize = value.PixelScaleX;
                        vp.PhysicalYPixelSize = value.PixelScaleY;
                    }
                }
                SetValue(value, "Canvas");
            }
        }
        public int CanWidth4kUnit
        {
            get { return (int)GetValue("CanWidth4kUnit"); }
            set { SetValue(value, "CanWidth4kUnit"); }
        }
        public int CanHeight4kUnit
        {
            get { return (int)GetValue("CanHeight4kUnit"); }
            set { SetValue(value, "CanHeight4kUnit"); }
        }

        public int CanXCentre
        {
            get { return (int)GetValue("CanXCentre"); }
            set { SetValue(value, "CanXCentre"); }
        }
        public int CanYCentre
        {
            get { return (int)GetValue("CanYCentre"); }
            set { SetValue(value, "CanYCentre"); }
        }

        public LayoutMode Mode
        {
            get { return (LayoutMode)GetValue("Mode"); }
            set { SetValue(value, "Mode"); }
        }
        private bool _isOutputsExpanded = true;
        public bool IsOutputsExpanded
        {
            get { return _isOutputsExpanded; }
            set { Set(ref _isOutputsExpanded, value); }
        }
        public LayoutOutputCollection OutputList { get; private set; }

        public string FrameRate
        {
            get { return (string)GetValue("FrameRate"); }
            set
            {
                SetValueNoTrackUndo(value, "FrameRate");
                RaisePropertyChanged("FrameRateObject");
            }
        }

        [XmlIgnore]
        public FrameRate FrameRateObject
        {
            // The value is resolved on every read by matching FullName in the configuration's
            // supported rates. With no configuration or no match, the getter falls back to
            // NullFrameRate.
            get => Configuration?.SupportedOutputFrameRates.FirstOrDefault(i => i.FullName == FrameRate) ?? Panther.Core.Model.FrameRate.NullFrameRate;
            set
            {
                // The FrameRate setter raises the FrameRateObject change. The message is published
                // afterwards, so subscribers already see the new name.
                FrameRate = value.FullName;
                Messenger.Publish(new LayoutFrameRateChangedMessage(this, this, value));
            }
        }
        public LayoutLock Lock
        {
            get { return (LayoutLock)GetValue("Lock"); }
            set { SetValueNoTrackUndo(value, "Lock"); }
        }
        /// <summary>
        /// The attribute is rewritten only if the base pass produced it. Its value lists every
        /// viewport in the configuration whose Layout is this one, with duplicates removed, sorted
        /// by FullName and joined with ", ", for example "Out1, Out2".
        /// </summary>
        public override void OnSerialise(XElement node, ISerializeManager manager)
        {
            base.OnSerialise(node, manager);
            if (node.Attribute("OutputList") != null)
            {
                IEnumerable<IViewport> viewPorts = Configuration.AllViewportsIncludingInvalidMaps.Where(o => o.Layout == this).Distinct().OrderBy(o => o.FullName);
                string outputList = string.Join(", ", viewPorts.Select(o => o.FullName));
                node.Attribute("OutputList").Value = outputList;
            }
        }

        /// <summary>
        /// parameters[0] is expected to carry the DeviceConfiguration. Names are split on commas
        /// and trimmed, and each viewport matches by either its alias text or its full name.
        /// Outputs marked IsClonedTo are skipped.
        /// </summary>
        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            base.OnDeserialise(node, manager, parameters);
            if (node.Attribute("OutputList") != null)
            {
                DeviceConfiguration deviceConfiguration = parameters[0] as DeviceConfiguration;
                IEnumerable<string> outputNames = node.Attribute("OutputList").Value.Split(',').Select(w => w.Trim());
                foreach (var v in deviceConfiguration.AllViewportsIncludingInvalidMaps.Where(o => (outputNames.Contains(o.AliasText) || outputNames.Contains(o.FullName)) && !(o is VideoOutputConnector clone && clone.IsClonedTo)))
                {
                    // Outputs that use maps take this layout directly and are not added to
                    // OutputList. All other outputs are added, and the collection's insert hook
                    // sets their Layout.
                    if (v is VideoOutputConnector vc && vc.UseMaps == UseMaps.Yes)
                    {
                        vc.Layout = this;
                    }
                    else
                    {
                        OutputList.Add(v);
                    }
                }
            }
        }
    }
}
