namespace TheBlackRoom.Core.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumerableExtensions
    {
        /// <summary>
        /// The sequence followed by the given items.
        /// </summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, params T[] items)
        {
            return Enumerable.Concat(source, items);
        }
    }
}
