/*
 * Defines snap lines that carry a distance, a start point, two offsets and a length, with
 * horizontal and vertical subclasses that differ only in LineOrientation. Distance, From and the
 * offsets live in plain fields and raise a change notification on every set, even an unchanged
 * one. LineLength alone goes through the DeviceModel value store. ToString lists all five values
 * for inspection.
 */
using Panther.Core.Devices;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    //
    //  SnapLine are generated during a Drawing Tool DragStart..
    //
    public abstract class SnapLine : DeviceModel
    {
        /// <summary>
        /// Each assignment goes through its property, so constructing a snap line raises a
        /// notification for every field set.
        /// </summary>
        public SnapLine(int distance, PortablePoint from, double lineLength, double fromOffset, double toOffset)
        {
            Distance = distance;
            FromOffset = fromOffset;
            ToOffset = toOffset;
            LineLength = lineLength;
            From = from;
        }

        public virtual LineOrientation LineOrientation
        {
            get { return LineOrientation.Horizontal; }
        }

        private double _fromOffset;
        // @wallpixels from point to start Line
        //PubApi
        public double FromOffset
        {
            get { return _fromOffset; }
            set { _fromOffset = value; RaisePropertyChanged("FromOffset"); }
        }

        private double _toOffset;
        // @wallpixels from point to end of Line
        //PubApi
        public virtual double ToOffset
        {
            get { return _toOffset; }
            set { _toOffset = value; RaisePropertyChanged("ToOffset"); }
        }

        private int _distance;
        //PubApi
        public int Distance
        {
            get { return _distance; }
            set { _distance = value; RaisePropertyChanged("Distance"); }
        }

        //PubApi
        public double LineLength
        {
            get { return (double)GetValue("LineLength"); }
            // Unlike the other values, this one uses the value store, and the getter unboxes to
            // double, so the store must hold a double.
            set { SetValue(value, "LineLength"); }
        }

        private PortablePoint _from;
        //PubApi
        public PortablePoint From
        {
            get { return _from; }
            set { _from = value; RaisePropertyChanged("From"); }
        }

        public override string ToString()
        {
            return $"{base.ToString()} d:{Distance} f:{From} l:{LineLength} fo:{FromOffset} to:{ToOffset}";
        }
    }

    public class HorizontalSnapLine : SnapLine
    {
        public HorizontalSnapLine(int distance, PortablePoint from, double lineLength, double fromOffset, double toOffset) : base(distance, from, lineLength, fromOffset, toOffset)
        {
        }

        /// <summary>
        /// Returns the same value as the base; only the vertical subclass changes the orientation.
        /// </summary>
        public override LineOrientation LineOrientation
        {
            get { return LineOrientation.Horizontal; }
        }
    }

    public class VerticalSnapLine : SnapLine
    {
        public VerticalSnapLine(int distance, PortablePoint from, double lineLength, double fromOffset, double toOffset) : base(distance, from, lineLength, fromOffset, toOffset)
        {
        }

        public override LineOrientation LineOrientation
        {
            get { return LineOrientation.Vertical; }
        }
    }
}
