/*
 * Returns System.DateTime.Now, the local wall-clock time, behind IDateTimeProvider.
 */
namespace Panther.Core.Providers
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public System.DateTime Now => System.DateTime.Now;
    }
}
