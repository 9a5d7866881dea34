/*
 * Property-grid converter that shows a fractional double, decimal or float property as a
 * percentage and reads it back. It depends on context.PropertyDescriptor, so a null context or
 * descriptor throws. Text is stored divided by 100, and values are shown multiplied by 100 through
 * the P2 format.
 */
namespace Common.WinForms
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class PercentConverter : TypeConverter
    {
        /// <summary>
        /// String conversion is offered only when the property itself is a double, decimal or
        /// float.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return
                sourceType == typeof(string) &&
                (
                    context.PropertyDescriptor.PropertyType == typeof(double) ||
                    context.PropertyDescriptor.PropertyType == typeof(decimal) ||
                    context.PropertyDescriptor.PropertyType == typeof(float)
                );
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return
                destinationType == typeof(string) &&
                (
                    context.PropertyDescriptor.PropertyType == typeof(double) ||
                    context.PropertyDescriptor.PropertyType == typeof(decimal) ||
                    context.PropertyDescriptor.PropertyType == typeof(float)
                );
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string str = value as string;
            // Non-string input goes to the base TypeConverter, which cannot convert it and throws.
            if (value == null || str == null)
                return base.ConvertFrom(context, culture, value);

            // Removes the culture's percent symbol, so "12.5%" becomes "12.5".
            str = str?.Replace(culture.NumberFormat.PercentSymbol, string.Empty) ?? string.Empty;
            if (string.IsNullOrEmpty(str))
                return base.ConvertFrom(context, culture, value);

            // The parsed number is divided by 100, so "12.5" is stored as 0.125. If parsing fails,
            // the base converter is used.
            if (context.PropertyDescriptor.PropertyType == typeof(double) && double.TryParse(str, out double d))
                return d / 100;

            if (context.PropertyDescriptor.PropertyType == typeof(decimal) && decimal.TryParse(str, out decimal dec))
                return dec / 100.0m;

            if (context.PropertyDescriptor.PropertyType == typeof(float) && float.TryParse(str, out float flt))
                return flt / 100.0f;

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                // P2 multiplies by 100 with two decimals, so 0.125 shows as 12.50 with the
                // culture's percent symbol. The unboxing cast needs the value's exact type.
                if (context.PropertyDescriptor.PropertyType == typeof(double))
                    return ((double)value).ToString("P2", culture);

                if (context.PropertyDescriptor.PropertyType == typeof(decimal))
                    return ((decimal)value).ToString("P2", culture);

                if (context.PropertyDescriptor.PropertyType == typeof(float))
                    return ((float)value).ToString("P2", culture);
            }

            // Null values and other target types go to the base conversion.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
