/*
 * Compares Uris by absoluteness and exact string text, and hashes that same text so equal Uris
 * hash alike.
 */
using System;
using System.Collections.Generic;


namespace Panther.Core.MVVM
{
	public class UriStictEqualityComparer : IEqualityComparer<Uri>
	{
		public static IEqualityComparer<Uri> Default = new UriStictEqualityComparer();

		public bool Equals(Uri x, Uri y)
		{
			if (ReferenceEquals(x, y)) return true;
			// A null against a non-null leaves the nullable flags unequal, so the result is false;
			// an absolute and a relative Uri likewise never match.
			if (x?.IsAbsoluteUri == y?.IsAbsoluteUri)
			{
				return x?.ToString() == y?.ToString();
			}
			return false;
		}


		public int GetHashCode(Uri obj)
		{
			return obj is null ? 0 : obj.ToString().GetHashCode();
		}
	}



}
