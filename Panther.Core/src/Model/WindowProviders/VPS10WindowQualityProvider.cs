/*
 * Window quality provider with one group of up to 256 windows and one quality, TypeID 1, that
 * supports source linking.
 */
#region Using Directives

using Panther.Core.Devices;

#endregion Using Directives

namespace Panther.Core.Model.WindowProviders
{
	public class VPS10WindowQualityProvider : WindowQualityProvider
	{
		protected override void CreateGroups(ConfigurationInfo configurationInfo)
		{
			configurationInfo.Groups.Add(new WindowGroup() { Number = 1, Maximum = 256 });
		}

		protected override void CreateWindowQualities(ConfigurationInfo configurationInfo)
		{
			// Reads Groups[0], so the group must already exist when this runs.
			configurationInfo.WindowQualities.Add(new WindowQuality()
			{
				Name = "CALICO",
				TypeID = 1,
				SupportsSourceLinking = true,
				Group = configurationInfo.Groups[0]
			});
		}
	}
}
