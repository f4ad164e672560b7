/*
 * Contract for objects that carry a readable and writable string Alias.
 */
namespace Panther.Core.Devices.Checkers
{
    public interface IAliasable
    {
        string Alias { get; set; }
    }
}
