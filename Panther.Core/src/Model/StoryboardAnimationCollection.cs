/*
 * Groups keyframe animations by a key built from the target DeviceModel's FullName and the
 * property name, so each target property has one animation holding its keyframes. Add picks an
 * animation class and a keyframe class from the target property's type. It creates the animation
 * the first time a key is seen and merges later keyframes into it by KeyTime. Evaluate walks every
 * animation, reads the property's base value from its DeviceModel and asks the timeline for the
 * current value at the Storyboard clock. It then writes that value back through reflection, so
 * Storyboard must be set before Evaluate runs.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

using Panther.Core.Model.Animations;

namespace Panther.Core.Model
{
  public class StoryboardAnimationCollection : Dictionary<string, IKeyFrameAnimation>
  {
    /// <summary>
    /// Sums the keyframes across all animations on every read, and gives 0 when the collection is
    /// empty.
    /// </summary>
    public int FlatternedKeyframesCount
    {
      get
      {
        int result = 0;

        foreach ( var item in Values )
        {
          result += item.Keyframes.Count;
        }
        return result;
      }
    }


    public Storyboard Storyboard { get; set; }

    public void Sort()
    {
    }

    public void Add( Keyframe item )
    {
      // Items without a resolvable property type are ignored, since both builders choose their
      // class from that type.
      if ( item?.TargetPropertyInfo?.PropertyType == null )
      {
        return;
      }

      // Key example: a target named "TPG.TPG1" with property "Pattern" gives "TPG.TPG1.Pattern".
      var fullKey = $"{( item.TargetObject as DeviceModel ).FullName}.{item.TargetProperty}".AsSpan();


      // The span alternate lookup lets the span key be used directly to find and insert entries.
      var alternate = this.GetAlternateLookup<ReadOnlySpan<char>>();

      if ( !alternate.TryGetValue( fullKey, out var animation ) )
      {
        if ( !TryBuildAnimation( item, out animation ) )
        {
          return;
        }
        // The new animation is stored even if its first keyframe cannot be built, which leaves it
        // registered with no keyframes.
        alternate.TryAdd( fullKey, animation );
        AddKeyframe( animation, item );
      }
      else
      {
        // A keyframe at the same KeyTime has its value replaced rather than duplicated, so Add
        // keeps at most one keyframe per KeyTime.
        var keyframe = animation.Keyframes.Cast<IKeyFrame>().FirstOrDefault( k => k.KeyTime == item.KeyTime );
        if ( keyframe == null )
        {
          AddKeyframe( animation, item );
        }
        else
        {
          keyframe.Value = item.Value;
        }

      }
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    private void AddKeyframe( IKeyFrameAnimation animation, Keyframe item )
    {
      if ( TryBuildKeyFrame( item, out var frame ) )
      {
        animation.Keyframes.Add( frame );
      }
    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    bool TryBuildAnimation( Keyframe item, out IKeyFrameAnimation animation )
    {
      Type type = item.TargetPropertyInfo.PropertyType;

      // Branch order decides the class, with int tested first. Only the listed types produce an
      // animation, and any other type returns false.
      animation =
        type == typeof( int ) ? new Int32AnimationUsingKeyFrames() :
        type.IsAssignableTo( typeof( IWindowSource ) ) ? new InputAnimationUsingKeyFrames() :
        ( type.IsEnum ) ? new EnumAnimationUsingKeyFrames() :
        ( type == typeof( PortableColor ) ) ? new PortableColorAnimationUsingKeyFrames() :
        type == typeof( double ) ? new DoubleAnimationUsingKeyFrames() :
        null;


      if ( animation == null )
      {
        return false;
      }

      animation.TargetObject = item.TargetObject;
      animation.TargetPropertyInfo = item.TargetPropertyInfo;
      // Properties without a KeyFrameOrderAttribute get int.MaxValue as their order index.
      animation.OrderIndex = item.TargetPropertyInfo.GetCustomAttribute<KeyFrameOrderAttribute>()?.OrderNumber ?? int.MaxValue;

      return true;

    }

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    bool TryBuildKeyFrame( Keyframe item, out IKeyFrame keyframe )
    {
      Type type = item.TargetPropertyInfo.PropertyType;

      // Int keyframes use easing only when the item is Linear; other int keyframes fall through to
      // the discrete int case at the end.
      keyframe =
        ( item.KeyFrameType == KeyFrameType.Linear && type == typeof( int ) ) ? new EasingIntKeyFrame() :
        ( type.IsEnum ) ? new DiscreteEnumKeyFrame() :
        type.IsAssignableTo( typeof( IWindowSource ) ) ? new DiscreteInputKeyFrame() :
        ( type == typeof( PortableColor ) ) ? new EasingPortableColorKeyFrame() :
        ( type == typeof( double ) ) ? new DiscreteDoubleKeyFrame() :
        ( type == typeof( int ) ) ? new DiscreteInt32KeyFrame() :
        null;


      if ( keyframe == null )
      {
        return false;
      }

      keyframe.KeyTime = item.KeyTime;
      keyframe.KeyFrameType = item.KeyFrameType;
      keyframe.Value = item.Value;

      return true;
    }

    public void Evaluate()
    {
      foreach ( var item in Values )
      {
        var value = ( item.TargetObject as DeviceModel ).GetValue( item.TargetProperty, Operation.BaseValue );
        // Properties with no base value are skipped and keep whatever value they already hold.
        if ( value != null )
        {
          var val = ( ( object ) item as AnimationTimeline ).GetCurrentValue( value, Storyboard.Clock );

          item.TargetPropertyInfo?.SetValue( item.TargetObject, val );
        }
      }
    }
  }

}
