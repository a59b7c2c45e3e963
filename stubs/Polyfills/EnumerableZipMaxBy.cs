// Stands in for Enumerable.Zip(first, second) returning tuples (.NET Core 3.0+) and
// Enumerable.MaxBy (.NET 6+), which net48 lacks.
namespace System.Linq
{
    using System.Collections.Generic;

    public static class EnumerableZipMaxBy
    {
        /// <summary>
        /// Pairs items by position; stops at the end of the shorter sequence.
        /// </summary>
        public static IEnumerable<(TFirst First, TSecond Second)> Zip<TFirst, TSecond>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second)
        {
            return first.Zip(second, (a, b) => (a, b));
        }

        /// <summary>
        /// The first item with the greatest key; the default value for an empty sequence.
        /// </summary>
        public static TSource? MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            bool found = false;
            TSource? best = default;
            TKey bestKey = default!;
            foreach (var item in source)
            {
                var key = keySelector(item);
                if (!found || comparer.Compare(key, bestKey) > 0)
                {
                    found = true;
                    best = item;
                    bestKey = key;
                }
            }
            return best;
        }
    }
}
