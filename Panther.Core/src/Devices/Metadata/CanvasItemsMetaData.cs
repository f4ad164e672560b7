/*
 * Declares how markers, guide lines, keyframes and media input labels are exchanged with the unit
 * and the configuration file, by giving each named property an access rule in OnBuild.
 * ClassMetaData.Build runs OnBuild and then resolves each name against the model type, so a name
 * the type lacks gets no PropertyInfo and is skipped when properties are listed.
 */
using Panther.Core.Model;
using Panther.Core.Model.Markers;

namespace Panther.Core.Devices.Metadata;

/// <summary>
/// Markers: the number is read from the unit and kept in XML; the rest is exchanged both ways.
/// </summary>
public class MarkerMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        // The base rules are set first, and the rules below are added to the same entries, which
        // the indexer creates on first use.
        base.OnBuild();

        this[nameof(Marker.Number)].Access.DeviceRead().XmlReadWrite();
        this[nameof(Marker.MarkerType)].Access.ReadWrite();
        this[nameof(Marker.Canvas)].Access.ReadWrite();
        this[nameof(Marker.X)].Access.ReadWrite();
        this[nameof(Marker.Y)].Access.ReadWrite();
        this[nameof(Marker.Width)].Access.ReadWrite();
        this[nameof(Marker.Height)].Access.ReadWrite();
        this[nameof(Marker.Rotation)].Access.ReadWrite();
        this[nameof(Marker.IsAliasShown)].Access.ReadWrite();
        this[nameof(Marker.FillColor)].Access.ReadWrite();
        this[nameof(Marker.BorderColor)].Access.ReadWrite();
        this[nameof(Marker.BorderThickness)].Access.ReadWrite();
        this[nameof(Marker.Text)].Access.ReadWrite();
        this[nameof(Marker.TextFontSize)].Access.ReadWrite();
        this[nameof(Marker.TextColor)].Access.ReadWrite();
        this[nameof(Marker.HorizontalAlignment)].Access.ReadWrite();
        this[nameof(Marker.VerticalAlignment)].Access.ReadWrite();
    }
}

/// <summary>
/// Guide lines follow the marker pattern: the number is read from the unit and kept in XML, and the
/// rest is exchanged both ways.
/// </summary>
public class GuideLineMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(GuideLine.Number)].Access.DeviceRead().XmlReadWrite();
        this[nameof(GuideLine.GuideLineType)].Access.ReadWrite();
        this[nameof(GuideLine.Canvas)].Access.ReadWrite();
        this[nameof(GuideLine.Value)].Access.ReadWrite();
        this[nameof(GuideLine.LineLength)].Access.ReadWrite();
    }
}

/// <summary>
/// A keyframe travels as one compact field, (window.property,time,value,type), to the unit and
/// to the file.
/// </summary>
public class KeyframeMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        // The alias gets an Ignore rule, so the keyframe's content travels only as the StringList
        // field.
        this[nameof(Keyframe.Alias)].Access.Ignore();
        this[nameof(Keyframe.StringList)].Access.ReadWrite();
    }
}

/// <summary>
/// The on-screen label of a media input.
/// </summary>
public class AvipLabelMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        // FullName and Alias get Ignore rules, so only the label settings that follow are
        // exchanged both ways.
        this[nameof(AvipLabel.FullName)].Access.Ignore();
        this[nameof(AvipLabel.Alias)].Access.Ignore();
        this[nameof(AvipLabel.LabelEnabled)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelFormat)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelPosition)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelXOffset)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelYOffset)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelTextSize)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelText)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelInverse)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelBorderWidth)].Access.ReadWrite();
        this[nameof(AvipLabel.LabelBorderRGB)].Access.ReadWrite();
    }
}
