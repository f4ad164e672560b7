using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Features
{
    /// <summary>
    /// An editing mode: while active it holds the features it names on or off, and on leaving it
    /// gives those features back the state they had before.
    /// </summary>
    public abstract class Mode : IMode
    {
        private readonly Dictionary<Identity, bool> _featureOverrides = new();

        public FeatureManager FeatureManager { get; set; }

        protected void AddFeatureOverride(Identity featureId, bool isEnabled)
        {
            _featureOverrides[featureId] = isEnabled;
        }

        public async Task Activate()
        {
            foreach (var (featureId, isEnabled) in _featureOverrides)
            {
                await FeatureManager[featureId].Capture();
                await FeatureManager.SetIsEnabled(featureId, isEnabled);
            }
        }

        public async Task Deactivate()
        {
            foreach (var featureId in _featureOverrides.Keys)
            {
                await FeatureManager[featureId].Restore();
            }
        }
    }
}
