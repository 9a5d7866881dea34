/*
 * Type converter that shows enum values as their Description texts and turns those texts back into
 * values. Values without a description fall back to their names.
 */
namespace Common.WinForms
{
    using System;
    using System.Globalization;
    using System.ComponentModel;
    using System.Reflection;

    public class EnumDescriptionConverter : EnumConverter
    {
        /// <summary>
        /// The enum type whose fields are scanned when converting text back to a value.
        /// </summary>
        Type _enumType;

        public EnumDescriptionConverter(Type type) : base(type)
        {
            _enumType = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        /// <summary>
        /// Scans the enum's public fields, and the first field whose description matches the text
        /// wins. Text that matches no description goes to EnumConverter, which parses names.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            foreach(FieldInfo fi in _enumType.GetFields())
            {
                if (Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) is DescriptionAttribute dna)
                {
                    if (dna.Description == (string)value)
                        return Enum.Parse(_enumType, fi.Name);
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A combined flags value or an undefined number has no field of that name, so its
            // ToString text is returned.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null)
                return value.ToString();

            return (Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description ?? value.ToString();
        }
    }
}
