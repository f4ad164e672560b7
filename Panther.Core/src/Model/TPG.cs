/*
 * Models a TPG device identified by Number, with a FullName formatted from it; for example, Number
 * 2 gives "TPG.TPG2". The constructor registers default values for Pattern, MovingBar and
 * Resolution. SetDefaultResolution replaces an unset resolution with the configured entry whose
 * name matches DefaultResolution.
 */
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using System.Linq;
namespace Panther.Core.Model
{
  public class TPG : DeviceModel
  {
    public static readonly string NameFormat = "TPG.TPG{0}";

    public TPG() : base()
    {
      SetValue( TPGPattern.Black, "Pattern", Operation.DefaultValue, true, true );
      SetValue( false, "MovingBar", Operation.DefaultValue, true, true );
      SetValue( Resolution.NullResolution, "Resolution", Operation.DefaultValue, true, true );
    }

    public override string FullName => string.Format( NameFormat, Number );

    [DoNotResetProperty]
    [SerializationOrder( 1 )]
    public int Number { get => ( int ) GetValue( nameof( Number ) ); set => SetValue( value, nameof( Number ) ); }

    public TPGPattern Pattern { get => ( TPGPattern ) GetValue( nameof( Pattern ) ); set => SetValue( value, nameof( Pattern ) ); }

    [PropertyTypeConverter( typeof( OnOffToBooleanTypeConverter ) )]
    public bool MovingBar { get => ( bool ) GetValue( nameof( MovingBar ) ); set => SetValue( value, nameof( MovingBar ) ); }

    [PropertyTypeConverter( typeof( ReferencedResolutionTypeConverter ) )]
    [SerializationOrder( 10 )]
    public Resolution Resolution
    {
      get => ( Resolution ) GetValue( nameof( Resolution ) );
      set
      {
        // Null assignments are ignored, and a further change notice is raised only when SetValue
        // returns true.
        if ( value is not null && SetValue( value, nameof( Resolution ) ) )
        {
          RaisePropertyChanged( nameof( Resolution ) );
        }
      }
    }



    /// <summary>
    /// Subclasses can override this name to change which configured resolution SetDefaultResolution
    /// picks.
    /// </summary>
    protected virtual string DefaultResolution => "1280x720p60";

    public void SetDefaultResolution( bool alwaysSet = false )
    {
      // Without alwaysSet, only a resolution still equal to NullResolution is replaced. If no
      // configured entry matches the name, NullResolution is kept.
      if ( alwaysSet || Resolution == Model.Resolution.NullResolution )
      {
        Resolution = Configuration.Resources.Resolutions.FirstOrDefault( r => r.Name == DefaultResolution ) ?? Model.Resolution.NullResolution;
      }
    }

  }
}
