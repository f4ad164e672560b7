/*
 * A non-generic comparer that sorts group keys as strings using string.CompareTo, which compares
 * by the current culture.
 */
using Panther.Core.Model.Playlists.MediaBrowser;
using System.Collections;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
	
	public class GoupSorter : IComparer
	{
		public int Compare(object x, object y)
		{
			string x1 = x as string;
			string y1 = y as string;

            return x1.CompareTo(y1);
		}
	}
}
