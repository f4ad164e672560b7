/*
 * Contract for recording an exception as a logged error.
 */
using System;

namespace Panther.Core.Helpers;

public interface ICrashLogger
{
    void LogError(Exception e);
}
