/*
 * Describes a still image by path, pixel width, pixel height and a selection flag. Each property
 * is read and written through the base model's GetValue and SetValue, keyed by its own name.
 * ToString renders, for example, "logo.png [640x480]".
 */
using Panther.Core.MVVM;

namespace Panther.Core.Labels.Model;

public class StillImage : MvxModel
{
    public string ImagePath
    {
        get { return (string)GetValue(nameof(ImagePath)); }
        set { SetValue(value, nameof(ImagePath)); }
    }
    public int ImageWidth
    {
        get { return (int)GetValue(nameof(ImageWidth)); }
        set { SetValue(value, nameof(ImageWidth)); }
    }
    public int ImageHeight
    {
        get { return (int)GetValue(nameof(ImageHeight)); }
        set { SetValue(value, nameof(ImageHeight)); }
    }
    public bool IsSelected
    {
        get { return (bool)GetValue(nameof(IsSelected)); }
        set { SetValue(value, nameof(IsSelected)); }
    }

    public override string ToString()
    {
        return $"{ImagePath} [{ImageWidth}x{ImageHeight}]";
    }
}
