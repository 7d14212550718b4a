/*
 * Null-or-empty tests for several collection types, each treating a null reference as empty. The
 * IEnumerable overload uses LINQ Count, which may walk the whole sequence, while the others read a
 * Count property.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace ObdeVik
{
    public static class ExtCollection
    {
        public static bool IsNullOrEmpty(this CollectionBase collectionBase)
        {
            return collectionBase == null || collectionBase.Count == 0;
        }

        public static bool IsNullOrEmpty<T>(this ICollection<T> collection) 
            => collection == null || collection.Count == 0;

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable) 
            => enumerable == null || enumerable.Count() == 0;

        public static bool IsNullOrEmpty<T>(this IList<T> list) 
            => list == null || list.Count == 0;

        public static bool IsNullOrEmpty(this TreeNodeCollection collection) 
            => collection == null || collection.Count == 0;
    }
}
