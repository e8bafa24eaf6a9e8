using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Priteza.Framework.Skin;

namespace Priteza.Framework
{
    /// <summary>
    /// Type converter of the enums shown in property grids and lists: a value is shown by the text
    /// of its MultilanguageString attribute, or by its name where it has none, and read back from
    /// either.
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        public EnumTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                FieldInfo field = EnumType.GetField(Enum.GetName(EnumType, value) ?? string.Empty);
                MultilanguageStringAttribute attribute = field == null ? null : (MultilanguageStringAttribute)Attribute.GetCustomAttribute(field, typeof(MultilanguageStringAttribute));
                if (attribute != null && attribute.Text != null)
                {
                    return attribute.Text;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    MultilanguageStringAttribute attribute = (MultilanguageStringAttribute)Attribute.GetCustomAttribute(field, typeof(MultilanguageStringAttribute));
                    if (attribute != null && attribute.Text == text)
                    {
                        return field.GetValue(null);
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
