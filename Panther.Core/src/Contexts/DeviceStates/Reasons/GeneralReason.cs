/*
 * Catch-all reason with code LSE_GENERAL. The message wraps the exception text, reading "General
 * problem ()" when e is null.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class GeneralReason : ReasonBase
    {
        public GeneralReason(Exception e)
        {
            Code = (int) LoginServiceErrors.LSE_GENERAL;
            Exception = e;
            Message = "General problem (" + Exception?.Message + ")";
        }
    }
}
