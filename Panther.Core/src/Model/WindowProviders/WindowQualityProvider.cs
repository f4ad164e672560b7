#region Using Directives

using Panther.Core.Devices;

#endregion Using Directives

namespace Panther.Core.Model.WindowProviders
{
    /// <summary>
    /// Works out a configuration's window use: the scaler groups and window kinds of the product
    /// (by default one group of the variant's MaxWindows and one kind per group), how much of each
    /// the canvases' windows use, and what each canvas can still take.
    /// </summary>
    public class WindowQualityProvider
    {
        public ConfigurationInfo GenerateStatistics(DeviceConfiguration configuration)
        {
            var info = new ConfigurationInfo();
            info.Create(configuration);

            CreateGroups(info);
            CreateWindowQualities(info);

            foreach (var quality in info.WindowQualities)
            {
                quality.Group.WindowQualities.Add(quality);
            }

            var placed = configuration.Canvases
                .Where(c => c.WindowList != null)
                .SelectMany(c => c.WindowList)
                .ToList();

            // A window counts towards the kind it asks for, or the first kind when it asks for none
            // the product has.
            foreach (var window in placed)
            {
                var quality = info.WindowQualities.FirstOrDefault(q => q.TypeID == window.WDPQ) ?? info.WindowQualities.FirstOrDefault();
                if (quality != null)
                {
                    quality.WindowCount += quality.ScalerWeight;
                }
            }

            var maxOnCanvas = configuration.Variant.MaxWindowsOnCanvas;
            foreach (var canvas in configuration.Canvases)
            {
                var canvasInfo = new CanvasInfo
                {
                    Canvas = canvas,
                    WindowCount = canvas.WindowList?.Count ?? 0,
                    MaxWindows = maxOnCanvas
                };

                var canvasRoom = Math.Max(0, maxOnCanvas - canvasInfo.WindowCount);
                foreach (var quality in info.WindowQualities)
                {
                    canvasInfo.WindowInfoForEachQuality.Add(new WindowInfo
                    {
                        WindowQuality = quality,
                        AvailableWindows = Math.Min(canvasRoom, Math.Max(0, quality.Group.Remaining) / quality.ScalerWeight)
                    });
                }

                info.CanvasInfos.Add(canvasInfo);
            }

            return info;
        }

        protected virtual void CreateGroups(ConfigurationInfo configurationInfo)
        {
            configurationInfo.Groups.Add(new WindowGroup() { Number = 1, Maximum = configurationInfo.Configuration.Variant.MaxWindows });
        }

        protected virtual void CreateWindowQualities(ConfigurationInfo configurationInfo)
        {
            foreach (var group in configurationInfo.Groups)
            {
                configurationInfo.WindowQualities.Add(new WindowQuality()
                {
                    Name = "Default",
                    TypeID = group.Number,
                    SupportsSourceLinking = true,
                    Group = group
                });
            }
        }
    }
}
