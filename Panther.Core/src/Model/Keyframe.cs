/*
 * Keyframe holds one animated change: a target object, a property on it found by reflection, a key
 * time, a value and a keyframe type. The state converts to and from a one-line text form
 * "(target.property,time,value,type)" through StringList and TrySetFromFullCLILine, and to and
 * from XML attributes through OnSerialise and SetFromXElement. All text parsing goes through
 * SetFromSpan, which reads the fields in order. Value is parsed and printed according to the
 * target property's type, so TargetObject and TargetProperty must be set before Value.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Panther.Core.Devices;
using Panther.Core.Helpers;
using System.Runtime.CompilerServices;
using System.Diagnostics;


namespace Panther.Core.Model;

[DebuggerDisplay("{StringList}")]
public class Keyframe : DeviceModel
{
    public static readonly string NameFormat = "Kfrm{0}";

    public Keyframe()
    {
        SupportsSnapshotUpload = true;
    }

    public Storyboard Storyboard { get; set; } = Storyboard.NullStoryboard;

    public TimeSpan KeyTime { get; set; } = TimeSpan.Zero;

    public object Value { get; set; } = NULL;

    public object TargetObject { get; set; }

    public string TargetProperty
    {
        get => TargetPropertyInfo?.Name ?? NULL;
        // Resolving the property needs TargetObject; if it is null, TargetPropertyInfo becomes
        // null and the getter reports NULL.
        set => TargetPropertyInfo = TargetObject is null ? null : Reflected.PropertyInfo (TargetObject, value);
    }

    public PropertyInfo TargetPropertyInfo { get; set; }

    public KeyFrameType KeyFrameType { get; set; }

    public string StringList
    {
        // Builds the same shape that the StringList setter and SetFromSpan read back, with the
        // property type deciding how Value is written.
        get => $"({Configuration.ReferencedWindowTypeConverter.ConvertFrom (TargetObject)}" +
               $".{TargetProperty}" +
               $",{Configuration.TimeSpanMillisecondsTypeConverter.ConvertFrom (KeyTime)}" +
               $",{ValueToString (Value)}" +
               $",{KeyFrameType})";

        // The first and last characters are dropped whatever they are, so input shorter than two
        // characters throws. The result of SetFromSpan is discarded, and a failed parse leaves the
        // fields reset.
        set
        {
            // While we could just use `value.Substring(1).TrimEnd(')')`, that may have issues with device creators that are
            // "sloppy" in their `CommandLine` creation. Due to this, we just use a `Span` to get around this
            SetFromSpan (value.AsSpan (1 ..^ 1));
        }
    }

    public bool TrySetFromFullCLILine (string value)
    {
        ReadOnlySpan<char> span = value.AsSpan ();
        int indexOfParenthesis = span.IndexOf('(');
        // Keeps the text between the first '(' and the final character. For "set
        // (A.B,1,2,Linear)", '(' is at index 4 and the length is 20, so the slice starts at 5 with
        // length 14 and gives "A.B,1,2,Linear".
        return SetFromSpan(span.Slice(indexOfParenthesis+1, span.Length - 1 - (indexOfParenthesis+1)));
    }

    public void SetFromXElement (XElement xKeyframe)
    {
        // The TargetObject attribute marks the attribute form written by OnSerialise; Value is
        // read last because its parsing depends on TargetPropertyInfo.
        if (xKeyframe.Attribute("TargetObject") is { } xAttribute)
        {
            TargetObject = Configuration.ReferencedWindowTypeConverter.ConvertTo(xAttribute.Value.AsSpan());
            TargetProperty = xKeyframe.Attribute("TargetProperty").Value;
            KeyTime = (TimeSpan) Configuration.TimeSpanMillisecondsTypeConverter.ConvertTo(xKeyframe.Attribute("KeyTime").Value.AsSpan ());
            KeyFrameType = Enum.Parse<KeyFrameType> (xKeyframe.Attribute("KeyFrameType").Value, true);
            Value = StringToValue(xKeyframe.Attribute("Value").Value.AsSpan());
        }
        else
        {
            StringList = xKeyframe.Attribute ("StringList").Value;   
        }
    }

    private static ReadOnlySpan<char> DotSeparator => ".";
    private static ReadOnlySpan<char> CommaSeparator => ",";

    /// <summary>
    /// Reads five fields: the first ends at a dot and the rest end at commas. Each pass takes the
    /// text before the separator and then drops it, and any failure clears every field through
    /// Fail.
    /// </summary>
    private bool SetFromSpan (ReadOnlySpan<char> line)
    {
        ReadOnlySpan<char> separator = DotSeparator;
        for (int i = 0, index; i <= 4; i++)
        {
            index = line.IndexOf(separator);
            if (index < 0)
                index = line.Length;

            // When the text runs out before the fifth field, the loop ends and Fail runs.
            if (line.Length == 0)
                break;
            
            switch (i)
            {
                case 0:
                    TargetObject = Configuration.ReferencedWindowTypeConverter.ConvertTo(line.Slice(0, index));
                    if (TargetObject is null)
                        return Fail();

                    separator = CommaSeparator;
                    break;
                case 1:
                    TargetProperty = line.Slice(0, index).ToString();
                    // A null TargetPropertyInfo means the name did not match a property on
                    // TargetObject.
                    if (TargetPropertyInfo is null)
                        return Fail();
                    break;
                case 2:
                    KeyTime = (TimeSpan) Configuration.TimeSpanMillisecondsTypeConverter.ConvertTo(line.Slice(0, index));
                    break;
                case 3:
                    Value = StringToValue(line.Slice(0, index));
                    if (Value is null)
                        return Fail();
                    break;
                case 4:
                    KeyFrameType = Enum.Parse<KeyFrameType>(line.Slice(0, index), true);
                    return true;
            }

            // With no separator left, the line becomes empty, so the next pass breaks.
            line = index < line.Length ? line.Slice(index+1, line.Length-(index+1)) : ReadOnlySpan<char>.Empty;
        }

        return Fail();

        bool Fail()
        {
            // TargetObject is cleared first so that the TargetProperty setter below also nulls
            // TargetPropertyInfo.
            TargetObject = null;
            TargetProperty = null;
            KeyTime = TimeSpan.Zero;
            Value = null;
            KeyFrameType = KeyFrameType.Linear;
            return false;
        }
    }

    /// <summary>
    /// A null result, whether from an unresolved property or an unsupported type, makes SetFromSpan
    /// fail. Doubles use the invariant culture, so "0.5" parses the same in every locale.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private object StringToValue (ReadOnlySpan<char> value) => TargetPropertyInfo?.PropertyType switch
    {
        null => null,
        var type when type == typeof(int) => int.Parse(value, NumberStyles.Integer),
        var type when type.IsEnum => Enum.Parse(TargetPropertyInfo!.PropertyType, value, true),
        var type when type.IsAssignableTo(typeof(IWindowSource))
            => Configuration.ReferencedWindowSourceCachedTypeConverter.ConvertTo(value),
        var type when type == typeof(PortableColor) => PortableColor.Parse(value, false),
        var type when type == typeof(double) => double.Parse(value, CultureInfo.InvariantCulture),
        _ => null
    };

    /// <summary>
    /// Mirrors StringToValue; a colour with RGB 255 is written as "0x0000FF".
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private string ValueToString (object value) => TargetPropertyInfo?.PropertyType switch
    {
        null => null,
        var type when type == typeof(int) => value.ToString(),
        var type when type.IsEnum => value.ToString(),
        var type when type.IsAssignableTo(typeof(IWindowSource))
            => Configuration.ReferencedWindowSourceCachedTypeConverter.ConvertFrom(value),
        var type when type == typeof(PortableColor) => $"0x{((PortableColor) value).RGB:X6}",
        var type when type == typeof(double) => ((double) value).ToString(CultureInfo.InvariantCulture),
        _ => null
    };

    /// <summary>
    /// Writes the attribute form that the first branch of SetFromXElement reads back.
    /// </summary>
    public override void OnSerialise (XElement node, ISerializeManager manager)
    {
        node.Add(new XAttribute("TargetObject", Configuration.ReferencedWindowTypeConverter.ConvertFrom(TargetObject)));
        node.Add(new XAttribute("TargetProperty", TargetProperty));
        node.Add(new XAttribute("KeyTime", Configuration.TimeSpanMillisecondsTypeConverter.ConvertFrom(KeyTime)));
        node.Add(new XAttribute("Value", ValueToString(Value)));
        node.Add(new XAttribute("KeyFrameType", KeyFrameType.ToString()));
    }
}
