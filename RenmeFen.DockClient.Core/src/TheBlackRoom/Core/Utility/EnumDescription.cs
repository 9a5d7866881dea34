namespace TheBlackRoom.Core.Utility
{
    using System;
    using TheBlackRoom.Core.Extensions;

    public static class EnumDescription
    {
        /// <summary>
        /// Finds the member whose description (see GetDescription) or name equals the text.
        /// </summary>
        public static bool TryParse<T>(string text, bool ignoreCase, out T value) where T : struct, Enum
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // Members are tried in EnumOrder's order and the first match wins. A description
            // matching an earlier member beats a name matching a later one. When nothing matches,
            // value is default(T).
            foreach (T item in EnumOrder.GetOrderedValues(typeof(T)))
            {
                if (string.Equals(item.GetDescription(), text, comparison) || string.Equals(item.ToString(), text, comparison))
                {
                    value = item;
                    return true;
                }
            }
            value = default(T);
            return false;
        }
    }
}
