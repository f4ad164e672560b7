namespace Panther.Core.Features
{
    public class Identity
    {
    }
}
