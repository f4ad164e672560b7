namespace Panther.Core.Model.WindowProviders
{
    public class WindowInfo
    {
    }
}
