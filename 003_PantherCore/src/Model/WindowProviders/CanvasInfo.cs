namespace Panther.Core.Model.WindowProviders
{
    public class CanvasInfo
    {
    }
}
