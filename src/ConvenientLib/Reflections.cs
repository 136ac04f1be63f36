/*
 * Gets or sets a public property by name on the object's runtime type. An unknown name leaves
 * GetProperty null, which throws NullReferenceException.
 */
namespace ConvenientLib.Common.Reflections
{
    public static class ReflectionExtensions
    {
        public static object GetPropertyValue(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName).GetValue(obj);
        }

        public static void SetPropertyValue(this object obj, string propertyName, object value)
        {
            obj.GetType().GetProperty(propertyName).SetValue(obj, value);
        }
    }
}
