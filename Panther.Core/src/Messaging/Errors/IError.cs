/*
 * Describes an error with a mutable description and an integer code.
 */
namespace Panther.Core.Messaging.Errors
{
    public interface IError
    {
        string Description { get; set; }
        int Code { get; set; }
    }
}
