using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Features
{
    /// <summary>
    /// The editor's features, each under its type's identity.
    /// </summary>
    public class FeatureManager
    {
        private readonly Dictionary<Identity, IFeature> _features = new();

        public void Register<T>(T feature) where T : IFeature, IIdentifiable
        {
            _features[T.ID] = feature;
        }

        public IFeature this[Identity id] => _features[id];

        /// <summary>
        /// True or false switches the feature on or off; null puts back its default.
        /// </summary>
        public Task SetIsEnabled(Identity id, bool? isEnabled)
        {
            var feature = _features[id];
            return isEnabled switch
            {
                true => feature.Enable(),
                false => feature.Disable(),
                null => feature.ResetToDefault(),
            };
        }
    }
}
