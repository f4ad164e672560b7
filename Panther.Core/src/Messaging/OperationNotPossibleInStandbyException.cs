using System;

namespace Panther.Core.Messaging
{
    /// <summary>
    /// Raised when the unit answers a command with error -152: it is in standby.
    /// </summary>
    public class OperationNotPossibleInStandbyException : Exception
    {
        public OperationNotPossibleInStandbyException(string message) : base(message)
        {
        }
    }
}
