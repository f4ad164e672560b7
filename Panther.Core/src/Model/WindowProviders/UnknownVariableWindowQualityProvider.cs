/*
 * Window quality provider that creates a single group, number 1, that allows one window. The other
 * setup steps are left to WindowQualityProvider.
 */
#region Using Directives

using Panther.Core.Devices;

#endregion Using Directives

namespace Panther.Core.Model.WindowProviders
{
	public class UnknownVariableWindowQualityProvider : WindowQualityProvider
	{
		protected override void CreateGroups(ConfigurationInfo configurationInfo)
		{
			configurationInfo.Groups.Add(new WindowGroup() { Number = 1, Maximum = 1 });
		}
	}
}
