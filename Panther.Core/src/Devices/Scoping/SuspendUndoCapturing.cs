/*
 * Calls SuspendUndoCapturing on the configuration's undo manager when constructed and
 * ResumeUndoCapturing on dispose, bracketing a using block.
 */
using System;

namespace Panther.Core.Devices.Scoping
{
    public class SuspendUndoCapturing : IDisposable
    {
        public ConfigurationWithUndoRedo Configuration { get; }

        public SuspendUndoCapturing(ConfigurationWithUndoRedo configuration)
        {
            Configuration = configuration;
            Configuration.Undo.SuspendUndoCapturing();
        }

        public void Dispose()
        {
            Configuration.Undo.ResumeUndoCapturing();
        }
    }
}
