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

        /// <summary>호출하는 곳은 string 속성끼리 값을 옮깁니다 (변환 없음).</summary>
        public static void SetPropertyValue(this object obj, string propertyName, object value)
        {
            FindProperty(obj, propertyName).SetValue(obj, value);
        }

        private static PropertyInfo FindProperty(object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName)
                ?? throw new ArgumentException($"{obj.GetType().Name}에 {propertyName} 속성이 없습니다.", nameof(propertyName));
        }
    }
}
