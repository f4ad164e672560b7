/*
 * List of window infos with a lookup by quality name. The lookup returns the first match or null,
 * and assignments through it are ignored.
 */
namespace Panther.Core.Model.WindowProviders
{
	public class WindowInfoCollection : List<WindowInfo>
	{
		#region Public Indexers

		public WindowInfo this[string name]
		{
			get { return this.FirstOrDefault(wi => wi.WindowQuality?.Name == name); }
			set { }
		}

		#endregion Public Indexers
	}
}
