/*
 * Holds a thumbnail image together with its extent and the list of windows drawn on it. The
 * BitmapSource setter disposes the previous object when it is IDisposable, so Clear and OnDispose
 * release the image by assigning null.
 */
using Panther.Core.Devices;
using Panther.Core.Model;
using System.Collections.ObjectModel;

namespace Panther.Core.Model
{
  public class ThumbnailMetaData : DeviceModel
  {
    private object _bitmapSource;
    public PortableRect ThumbnailExtent { get; set; }

    public ObservableCollection<ThumbnailWindow> ThumbnailWindows { get; private set; } = new();

    public object BitmapSource
    {
      get => _bitmapSource;
      set
      {
        (_bitmapSource as IDisposable)?.Dispose();
        SetProperty( ref _bitmapSource, value );
      }
    }

    public override void OnDispose()
    {
      ThumbnailWindows.Clear();
      ThumbnailWindows = null;
      BitmapSource = null;
      base.OnDispose();
    }

    public void Clear()
    {
      ThumbnailWindows.Clear();
      BitmapSource = null;
    }
  }

  /// <summary>
  /// Being a struct, entries read from ThumbnailWindows are copies, so changing one does not update
  /// the stored item.
  /// </summary>
  public struct ThumbnailWindow
  {
    public Storyboard Storyboard { get; set; }
    public Window Window { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public int W { get; set; }
    public int H { get; set; }
    public int R { get; set; }
    public int FTB { get; set; }
  }
}
