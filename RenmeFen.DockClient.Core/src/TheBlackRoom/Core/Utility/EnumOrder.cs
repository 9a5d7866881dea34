namespace TheBlackRoom.Core.Utility
{
    using System;
    using System.Linq;
    using System.Reflection;

    public static class EnumOrder
    {
        /// <summary>
        /// The enum's values in the order their members are declared (Enum.GetValues sorts by
        /// number).
        /// </summary>
        public static Array GetOrderedValues(Type enumType)
        {
            var fields = enumType.GetFields(BindingFlags.Public | BindingFlags.Static).OrderBy(f => f.MetadataToken).ToArray();
            var values = Array.CreateInstance(enumType, fields.Length);
            for (int i = 0; i < fields.Length; i++)
                values.SetValue(fields[i].GetValue(null), i);
            return values;
        }
    }
}
