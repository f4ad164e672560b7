using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Features
{
    /// <summary>
    /// The editing modes, one of which is current at a time.
    /// </summary>
    public class ModeManager
    {
        private readonly Dictionary<Identity, IMode> _modes = new();

        public IMode CurrentMode { get; private set; }

        public void Register<T>(T mode) where T : IMode, IIdentifiable
        {
            _modes[T.ID] = mode;
        }

        /// <summary>
        /// Leaves the current mode before entering the new one; asking for the current mode again
        /// changes nothing.
        /// </summary>
        public async Task ChangeMode(Identity id)
        {
            var mode = _modes[id];
            if (mode == CurrentMode)
                return;

            if (CurrentMode != null)
                await CurrentMode.Deactivate();

            CurrentMode = mode;
            await mode.Activate();
        }
    }
}
