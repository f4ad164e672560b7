/*
 * Compares URIs by their exact ToString text and whether they are absolute.
 */
using System;
using System.Collections.Generic;

namespace Panther.Core.Model
{

    public class UriStictEqualityComparer : IEqualityComparer<Uri>
    {
        public bool Equals(Uri x, Uri y)
        {
            // Two nulls are equal; one null is never equal.
            return ReferenceEquals(x,y) || (!ReferenceEquals(x,null) 
                                            && !ReferenceEquals(y,null) 
                                            &&  x.IsAbsoluteUri == y.IsAbsoluteUri 
                                            && x.ToString() == y.ToString());
        }

        public int GetHashCode(Uri obj)
        {
            // Hashes the same text Equals compares; null gives 0.
            return obj == null ? 0 : obj.ToString().GetHashCode();
        }
    }
}
