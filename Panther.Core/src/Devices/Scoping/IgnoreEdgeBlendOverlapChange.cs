/*
 * Sets IsSettingOverlap on an output for the duration of a using block and clears it on dispose.
 * With nested scopes, the inner dispose clears it early.
 */
using System;
using Panther.Core.Model;

namespace Panther.Core.Devices.Scoping
{
    public class IgnoreEdgeBlendOverlapChange : IDisposable
    {
        public VideoOutputConnector Output { get; set; }

        public IgnoreEdgeBlendOverlapChange(VideoOutputConnector output)
        {
            Output = output;
            Output.IsSettingOverlap = true;
        }

        public void Dispose()
        {
            Output.IsSettingOverlap = false;
        }
    }
}
