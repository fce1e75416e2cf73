/*
 * Map copies values by property name into a new T. Each writable property of T takes the value of
 * the source property with the same name, and properties the source lacks keep T's default.
 */
namespace EntityLayer
{
    public class CommonFuncDI : ICommonFuncDI
    {
        public T Map<T>(object source) where T : new()
        {
            T target = new T();
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                var sourceProperty = source.GetType().GetProperty(property.Name);
                if (sourceProperty != null)
                {
                    // PropertyInfo.SetValue throws ArgumentException when the two properties'
                    // types don't fit.
                    property.SetValue(target, sourceProperty.GetValue(source));
                }
            }
            return target;
        }
    }
}
