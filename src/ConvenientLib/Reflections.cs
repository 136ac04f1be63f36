using System;
using System.Reflection;

namespace ConvenientLib.Common.Reflections
{
    public static class ReflectionExtensions
    {
        public static object GetPropertyValue(this object obj, string propertyName)
        {
            return FindProperty(obj, propertyName).GetValue(obj);
        }

        /// <summary>값의 형식이 속성 형식과 다르면 속성 형식으로 변환해서 넣습니다.</summary>
        public static void SetPropertyValue(this object obj, string propertyName, object value)
        {
            var property = FindProperty(obj, propertyName);
            property.SetValue(obj, ConvertTo(value, property.PropertyType));
        }

        private static PropertyInfo FindProperty(object obj, string propertyName)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }
            return obj.GetType().GetProperty(propertyName)
                ?? throw new ArgumentException($"{obj.GetType().Name}에 {propertyName} 속성이 없습니다.", nameof(propertyName));
        }

        private static object ConvertTo(object value, Type type)
        {
            var targetType = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || (value is string text && text.Length == 0 && targetType != typeof(string)))
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }
            return Convert.ChangeType(value, targetType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
