/*
 * Lazily splits a sequence into consecutive groups of up to size items; for example, five items
 * with size 2 give groups of 2, 2 and 1.
 */
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public static class Helpers
    {
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int size)
        {
            var bucket = new List<T>();

            foreach (T item in source)
            {
                bucket.Add(item);
                if (bucket.Count >= size)
                {
                    yield return bucket;
                    // The same list is reused, so read each group before requesting the next.
                    bucket.Clear();
                }
            }

            if (bucket.Count > 0)
                yield return bucket;
        }
    }
}
