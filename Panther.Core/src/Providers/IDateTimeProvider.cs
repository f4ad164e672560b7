/*
 * Gives the current DateTime through an injectable Now property.
 */
using System;

namespace Panther.Core.Providers
{
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
    }
}
