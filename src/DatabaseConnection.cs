/*
 * Each call opens its own context through SuperInventoryContext.GetObject(ConnectionString), does
 * one query or one save, and disposes the context. Nothing tracked carries over from one call to
 * the next. ConnectionString must be set before the first call. Directory and DbName only pass
 * CommonInfo values through. The read methods IsExist and ListTable have no try block, so their
 * exceptions reach the caller, unlike the three writes.
 */
using System.Linq.Expressions;
using System.Reflection;
using EntityLayer;
using log4net;

namespace DataLayer
{
    /// <summary>
    /// Generic reads and writes on the context that SuperInventoryContext.GetObject chooses. Writes
    /// return false, and log the error, when they fail.
    /// </summary>
    public static class DatabaseConnection
    {
        /// <summary>
        /// MethodBase.GetCurrentMethod() runs inside the static initialiser, so DeclaringType is
        /// DatabaseConnection and the logger takes that class's name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string ConnectionString { get; set; }

        public static string Directory
        {
            get { return Common.CommonInfo.SystemFilePath; }
        }

        public static string DbName
        {
            get { return Common.CommonInfo.DatabaseName; }
        }

        /// <summary>
        /// Inserts the entity as a new row. A key that is already stored makes SaveChanges throw,
        /// and the catch turns that into false. Adding a partner with Id "shop" a second time is
        /// one such case, which is why the example checks IsExist first.
        /// </summary>
        public static bool Add<T>(T entity) where T : class
        {
            try
            {
                using (var context = SuperInventoryContext.GetObject(ConnectionString))
                {
                    context.Set<T>().Add(entity);
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Cannot add a " + typeof(T).Name + " to the database.", ex);
                return false;
            }
        }

        /// <summary>
        /// Copies the entity's properties onto every stored row that matches; false when none match.
        /// </summary>
        public static bool Modify<T>(T entity, Expression<Func<T, bool>> condition) where T : class
        {
            try
            {
                using (var context = SuperInventoryContext.GetObject(ConnectionString))
                {
                    // ToList loads and tracks every match. With no match the method returns false
                    // before SaveChanges.
                    var records = context.Set<T>().Where(condition).ToList();
                    if (records.Count == 0)
                        return false;

                    // Every property in this list is copied from the entity onto each loaded row,
                    // so a null in the entity overwrites the stored value. When two rows match,
                    // both end with the same values.
                    var properties = EntityCloner.GetProperties(typeof(T));
                    foreach (var record in records)
                    {
                        foreach (var property in properties)
                        {
                            property.SetValue(record, property.GetValue(entity));
                        }
                    }
                    // A single SaveChanges writes all the changed rows together.
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Cannot modify a " + typeof(T).Name + " in the database.", ex);
                return false;
            }
        }

        public static bool Remove<T>(Expression<Func<T, bool>> condition) where T : class
        {
            try
            {
                using (var context = SuperInventoryContext.GetObject(ConnectionString))
                {
                    // The filtered query is loaded, and the rows are marked deleted. When nothing
                    // matches, SaveChanges has nothing to do and the method still returns true.
                    context.Set<T>().RemoveRange(context.Set<T>().Where(condition));
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Error("Cannot remove a " + typeof(T).Name + " from the database.", ex);
                return false;
            }
        }

        public static bool IsExist<T>(Expression<Func<T, bool>> condition) where T : class
        {
            using (var context = SuperInventoryContext.GetObject(ConnectionString))
            {
                // Any is evaluated by the database, and no rows are loaded.
                return context.Set<T>().Any(condition);
            }
        }

        public static List<T> ListTable<T>(Expression<Func<T, bool>> condition) where T : class
        {
            using (var context = SuperInventoryContext.GetObject(ConnectionString))
            {
                // The condition runs in the database, and the whole filtered set is returned
                // unpaged.
                return context.Set<T>().Where(condition).ToList();
            }
        }

        /// <summary>
        /// One page of the matching rows in the order that orderExpression gives; sortData is not read.
        /// </summary>
        public static List<T> ListTable<T>(Expression<Func<T, bool>> condition, int startIndex, int numberOfRecords, object sortData, Func<T, DateTime?> orderExpression) where T : class
        {
            using (var context = SuperInventoryContext.GetObject(ConnectionString))
            {
                // orderExpression is a Func, not an Expression, so AsEnumerable moves the ordering
                // and paging into memory after the filtered rows are loaded. Null dates sort
                // before any date. For example, startIndex 10 with numberOfRecords 10 returns the
                // 11th to 20th ordered rows.
                return context.Set<T>().Where(condition).AsEnumerable().OrderBy(orderExpression).Skip(startIndex).Take(numberOfRecords).ToList();
            }
        }
    }
}
