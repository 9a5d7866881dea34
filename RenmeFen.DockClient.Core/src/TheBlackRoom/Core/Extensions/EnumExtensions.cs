namespace TheBlackRoom.Core.Extensions
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using TheBlackRoom.Core.Utility;

    public static class EnumExtensions
    {
        /// <summary>
        /// The value's Description attribute, else its name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            if (field == null)
                return value.ToString();

            return (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description ?? value.ToString();
        }

        /// <summary>
        /// The descriptions of every single-bit flag set in the value, joined by the separator;
        /// empty when no flag is set.
        /// </summary>
        public static string GetDescriptions(this Enum flags, string separator)
        {
            ulong bits = Convert.ToUInt64(flags);
            return string.Join(separator, Enum.GetValues(flags.GetType()).Cast<Enum>()
                .Where(f => { ulong v = Convert.ToUInt64(f); return v != 0 && (v & (v - 1)) == 0 && (bits & v) == v; })
                .Distinct()
                .Select(f => f.GetDescription()));
        }

        /// <summary>
        /// Compares two values by the order their members are declared in, not by number.
        /// </summary>
        public static int CompareOrderedValues<T>(this T value, T other) where T : struct, Enum
        {
            var order = EnumOrder.GetOrderedValues(typeof(T));
            return Array.IndexOf(order, value).CompareTo(Array.IndexOf(order, other));
        }
    }
}
