/*
 * Data access for unit records, mostly thin wrappers over DatabaseConnection plus a few queries
 * run directly on a fresh SuperInventoryContext. GetId and GetName each open their own context and
 * transaction; they commit on success, and on failure they roll back, log and rethrow. The count
 * method and the four-argument List take the same filter expression, so a caller can size pages
 * and then fetch them. When SortData is given, it picks a column by property name and a direction.
 */
using EntityLayer.TableEntity;
using System.Reflection;
using PagingControlProject;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataLayer
{
	public class UnitProvider
    {
        #region Logger
        /// <summary>
        /// A single logger is shared by all the static methods and is named after the declaring
        /// class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion



        /// <summary>
        /// Finds the unit with this exact name, creating it when absent, and returns its Id. A
        /// null, empty or whitespace name returns null without touching the database.
        /// </summary>
        public static string GetId (string name)
        {
            string result = null;
            if(!string.IsNullOrWhiteSpace(name))
            {
                using (SuperInventoryContext context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
                {
                    using (var transaction = context.Database.BeginTransaction())
                    {
                        try
                        {
                            // The query stays deferred, so the same filter can run again after the
                            // insert to read back the saved row.
                            var source = context.Unit.Where(p => p.Name == name);

                            UnitEntity unit = source.FirstOrDefault();
                            if (unit == null)
                            {
                                UnitEntity newUnitEntity = new UnitEntity();
                                newUnitEntity.Name = name;

                                context.Unit.Add(newUnitEntity);
                                // The insert is saved inside the transaction, so it remains
                                // uncommitted until Commit and a later failure rolls it back.
                                context.SaveChanges();

                                unit = source.FirstOrDefault();
                            }

                            result = unit.Id;

                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            transaction.Rollback();
                            log.Error("Cannot add a category to the database.\nCategory name: " + name, ex);
                            throw ex;
                        }

                    }
                }
            }
          

            return result;
        }

        /// <summary>
        /// Returns the Name for an exact Id match, or null when the Id is null, empty or not found.
        /// </summary>
        public static string GetName (string unitId)
        {
            string result = null;

            if(!string.IsNullOrEmpty(unitId))
            {
                using (SuperInventoryContext context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
                {
                    using (var transaction = context.Database.BeginTransaction())
                    {
                        try
                        {
                            var source = context.Unit.Where(p => p.Id == unitId);
                            result = source.FirstOrDefault()?.Name;

                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            transaction.Rollback();
                            log.Error("Cannot fetch a category from the database.\nCategory Id: " + unitId, ex);
                            throw ex;
                        }

                    }
                }
            }

            return result;
        }

        public static bool Add(UnitEntity unit)
        {
            // A new GUID string is supplied only when Id is empty, so an Id set by the caller is
            // kept.
            if(string.IsNullOrEmpty(unit.Id))
                unit.Id = Guid.NewGuid().ToString();

            return DatabaseConnection.Add<UnitEntity>(unit);
        }
        
        public static bool Modify(UnitEntity unit)
        {
            // Rejects a null unit, a blank name, or a name already held by a different Id. For
            // example, renaming unit A to a name unit B already uses returns false without
            // writing.
            if (unit == null || string.IsNullOrWhiteSpace(unit.Name) || DatabaseConnection.IsExist<UnitEntity>(p => p.Id != unit.Id && p.Name == unit.Name))
                return false;

            return DatabaseConnection.Modify<UnitEntity>(unit, p => p.Id == unit.Id);
        }
        
        public static bool Remove(UnitEntity unit)
        {
            // Returns false instead of calling Remove when no row has this Id.
            if (unit == null || !IsExist(p => p.Id == unit.Id))
                return false;

            return DatabaseConnection.Remove<UnitEntity>(p => p.Id == unit.Id);
        }

        public static bool IsExist(System.Linq.Expressions.Expression<Func<UnitEntity, bool>> condition)
        {
            return DatabaseConnection.IsExist<UnitEntity>(condition);
        }
        
        public static List<UnitEntity> List(System.Linq.Expressions.Expression<Func<UnitEntity, bool>> condition)
        {
            return DatabaseConnection.ListTable<UnitEntity>(condition);
        }
      
        /// <summary>
        /// Counts matching rows by loading each one's Name and Id into an array and taking its
        /// length.
        /// </summary>
        public static int GetTotalProductsCategoryCount(System.Linq.Expressions.Expression<Func<UnitEntity, bool>> condition, object sortData)
        {
            using (SuperInventoryContext context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                return context.Unit.Where(condition).Select(p => new UnitEntity { Name = p.Name, Id = p.Id }).ToArray().Length;
            }
        }
        
        /// <summary>
        /// Returns one page of units matching condition. For example, startingIndex 20 and
        /// numberOfRecords 10 yield the 21st to 30th rows of the ordering. A non-null sortData that
        /// is not a SortData throws on the cast.
        /// </summary>
        public static List<UnitEntity> List(System.Linq.Expressions.Expression<Func<UnitEntity, bool>> condition, int startingIndex, int numberOfRecords, object sortData)
        {
            SortData sortDataObj = (SortData)sortData;

            List<UnitEntity> unitEntityTable = new List<UnitEntity>();
            using (SuperInventoryContext context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // Without a direction, rows are ordered by Id, so Skip and Take see the same order
                // from one page request to the next.
                if(sortDataObj == null || !sortDataObj.ListSortDirection.HasValue)
                {
                    unitEntityTable = 
                        context.Unit.Where(condition).OrderBy(p => p.Id).Skip(startingIndex).Take(numberOfRecords).Select(p => new UnitEntity { Name = p.Name, Id = p.Id }).ToList();

                    return unitEntityTable;
                }

                // ColumnName must name a public property of UnitEntity; any other name returns an
                // empty page instead of throwing.
                System.Reflection.PropertyInfo prop = typeof(UnitEntity).GetProperty(sortDataObj.ColumnName);

                if (prop == null)
                    return new List<UnitEntity>();

                // Builds the selector u => (object)u.ColumnName, so one key type serves every
                // column whatever its property type.
                var parameter = System.Linq.Expressions.Expression.Parameter(typeof(UnitEntity), "u");
                var sortExpression = System.Linq.Expressions.Expression.Lambda<Func<UnitEntity, object>>
                            (System.Linq.Expressions.Expression.Convert(System.Linq.Expressions.Expression.Property(parameter, sortDataObj.ColumnName), typeof(object)), parameter);


                // The returned entities have only Name and Id filled, the same projection as the
                // unsorted branch.
                if (sortDataObj.ListSortDirection == System.ComponentModel.ListSortDirection.Ascending)
                    unitEntityTable =
                        context.Unit.OrderBy(sortExpression).Where(condition).Skip(startingIndex).Take(numberOfRecords).Select(p => new UnitEntity { Name = p.Name, Id = p.Id }).ToList();
                else
                    unitEntityTable =
                        context.Unit.OrderByDescending(sortExpression).Where(condition).Skip(startingIndex).Take(numberOfRecords).Select(p => new UnitEntity { Name = p.Name, Id = p.Id }).ToList();
                        
            }

            return unitEntityTable;
        }
    }
}
