// Stands in for Wintellect's Power Collections' Wintellect.PowerCollections.Algorithms (no package of it
// is served here): EqualSets, which compares two collections as sets, order not counting. As in Power
// Collections, an item that stands several times must stand as many times in the other collection.
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public static class Algorithms
    {
        public static bool EqualSets<T>(IEnumerable<T> collection1, IEnumerable<T> collection2)
        {
            if (collection1 == null)
            {
                throw new ArgumentNullException(nameof(collection1));
            }
            if (collection2 == null)
            {
                throw new ArgumentNullException(nameof(collection2));
            }
            // Counts each item of the first collection, then takes the second's off; null items are
            // counted apart, as a dictionary takes no null key.
            var counts = new Dictionary<T, int>();
            int nulls = 0;
            foreach (T item in collection1)
            {
                if (item == null)
                {
                    nulls++;
                }
                else
                {
                    counts[item] = counts.TryGetValue(item, out int count) ? count + 1 : 1;
                }
            }
            foreach (T item in collection2)
            {
                if (item == null)
                {
                    nulls--;
                    if (nulls < 0)
                    {
                        return false;
                    }
                }
                else if (!counts.TryGetValue(item, out int count))
                {
                    return false;
                }
                else if (count == 1)
                {
                    counts.Remove(item);
                }
                else
                {
                    counts[item] = count - 1;
                }
            }
            return nulls == 0 && counts.Count == 0;
        }
    }
}
