using System;

namespace Panther.Core.Messaging
{
    /// <summary>
    /// Raised when the unit's reply does not belong to the command waiting for it, so the
    /// conversation is out of step.
    /// </summary>
    public class UnexpectedResponseException : Exception
    {
        public UnexpectedResponseException(string message) : base(message)
        {
        }
    }
}
