using System;
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.CustomTypeConverters
{
    /// <summary>
    /// A reference to another model object, held by that object's FullName. A name that matches
    /// nothing in the configuration reads as the type's empty object; the empty object is NULL.
    /// </summary>
    public abstract class ReferencedTypeConverterBase<T> : CustomTypeConverterBase where T : DeviceModel
    {
        protected abstract T Empty { get; }

        protected abstract IEnumerable<T> Candidates { get; }

        public override string ConvertFrom(object value)
            => value is T item && !ReferenceEquals(item, Empty) ? item.FullName : DeviceModel.NULL;

        public override object ConvertTo(string value)
            => IsNoValue(value) ? Empty : Candidates?.FirstOrDefault(i => i.FullName == value.Trim()) ?? Empty;
    }

    public class ReferencedCanvasTypeConverter : ReferencedTypeConverterBase<Canvas>
    {
        protected override Canvas Empty => Canvas.NoCanvas;

        protected override IEnumerable<Canvas> Candidates => Configuration?.Canvases;
    }

    public class ReferencedLayoutTypeConverter : ReferencedTypeConverterBase<Layout>
    {
        protected override Layout Empty => Layout.NoLayout;

        protected override IEnumerable<Layout> Candidates => Configuration?.Layouts;
    }

    public class ReferencedResolutionTypeConverter : ReferencedTypeConverterBase<Resolution>
    {
        protected override Resolution Empty => Resolution.NullResolution;

        protected override IEnumerable<Resolution> Candidates => Configuration?.Resources.Resolutions;
    }

    /// <summary>
    /// An input connector of a slot's card, or a label (labels are window sources too).
    /// </summary>
    public class ReferencedInputTypeConverter : ReferencedTypeConverterBase<InputConnector>
    {
        protected override InputConnector Empty => InputConnector.NoInputConnector;

        protected override IEnumerable<InputConnector> Candidates
            => Configuration == null ? null : Configuration.AllInputs.Concat(Configuration.Labels);
    }

    /// <summary>
    /// An EDID, named by its FullName ("EDID.name") or by its file name; no EDID is null.
    /// </summary>
    public class ReferencedEdidTypeConverter : ReferencedTypeConverterBase<Edid>
    {
        protected override Edid Empty => null;

        protected override IEnumerable<Edid> Candidates => Configuration?.Resources.Edids;

        public override object ConvertTo(string value)
            => base.ConvertTo(value) ?? Candidates?.FirstOrDefault(e => e.EdidFileName == value.Trim());
    }

    /// <summary>
    /// The window a keyframe animates, by name ("Window3").
    /// </summary>
    public class ReferencedWindowTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => (value as DeviceModel)?.FullName ?? DeviceModel.NULL;

        public override object ConvertTo(string value) => ConvertTo(value.AsSpan());

        public object ConvertTo(ReadOnlySpan<char> value)
        {
            foreach (var window in Configuration.Windows)
            {
                if (value.SequenceEqual(window.FullName))
                {
                    return window;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// A window source (an input, an input map or a label) by name, looked up through the
    /// configuration's object cache; keyframes of window inputs are read in bulk.
    /// </summary>
    public class ReferencedWindowSourceCachedTypeConverter : CustomTypeConverterBase
    {
        public override string ConvertFrom(object value) => (value as IWindowSource)?.FullName ?? DeviceModel.NULL;

        public override object ConvertTo(string value) => ConvertTo(value.AsSpan());

        public object ConvertTo(ReadOnlySpan<char> value)
            => value.SequenceEqual(DeviceModel.NULL) ? InputConnector.NoInputConnector : Configuration.ObjectCache.Lookup(value);
    }
}
