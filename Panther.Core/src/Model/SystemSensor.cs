/*
 * Exposes a named integer sensor reading along with display forms of its name and value. Setting
 * Name or Value also raises a change notice for the matching formatted property, whose getter
 * derives from the stored value.
 */
using System.Text.RegularExpressions;

using Panther.Core.MVVM;

namespace Panther.Core.Model
{
  public class SystemSensor : MvxModel
  {
    public string Name
    {
      get => ( string ) GetValue( nameof( Name ) );
      set
      {
        SetValueNoTrackUndo( value, nameof( Name ) );
        RaisePropertyChanged( "FormattedName" );
      }
    }
    public string FormattedName
    {
      get
      {
        // Trace: "BP_FAN1_RPM" gives "BP FAN1". The greedy NAME group backs off to the last
        // underscore, and the match is not anchored to the start.
        Match m = Regex.Match( Name, @"(?<PART>BP)[_](?<NAME>.*)[_].*$" );
        if ( m.Success )
        {
          return $"{m.Groups[ "PART" ].Value} {m.Groups[ "NAME" ].Value}";
        }
        // Only a single digit is captured, so "PSU1_12V" gives "PSU 1".
        m = Regex.Match( Name, @"(?<PART>PSU)(?<NUMBER>[0-9])[_].*$" );
        if ( m.Success )
        {
          return $"{m.Groups[ "PART" ].Value} {m.Groups[ "NUMBER" ].Value}";
        }
        return Name;
      }
    }
    public int Value
    {
      get => ( int ) GetValue( nameof( Value ) );
      set
      {
        SetValueNoTrackUndo( value, nameof( Value ) );
        RaisePropertyChanged( "FormattedValue" );
      }
    }
    public string FormattedValue
    {
      get
      {
        // A Name ending in "mA" with Value 250 shows "250 mA"; other names show the bare number.
        return Name.EndsWith( "mA" ) ? $"{Value} mA" : Name.EndsWith( "mV" ) ? $"{Value} mV" : Value.ToString();
      }
    }
  }
}
