using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;

namespace EntityLayer
{
    public static class EntityCloner
    {
        /// <summary>
        /// The mapped properties of the type that can be both read and written.
        /// </summary>
        public static PropertyInfo[] GetProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && !p.IsDefined(typeof(NotMappedAttribute)))
                .ToArray();
        }
    }
}
