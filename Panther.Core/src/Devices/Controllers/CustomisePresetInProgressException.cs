/*
 * Thrown when the device reports that front-panel custom preset editing is in progress.
 */
using System;

namespace Panther.Core.Devices.Controllers
{
    public class CustomisePresetInProgressException : Exception
    {
    }
}
