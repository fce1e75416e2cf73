/*
 * Looks up, creates, edits, removes, counts and pages alternate unit rows through an Entity
 * Framework Core context. GetId and GetName each open their own context and transaction, and GetId
 * inserts a row when no row has the given name, so it acts as get-or-create. Add, Modify, Remove,
 * IsExist and the one-argument List hand their work to DatabaseConnection helpers. The count and
 * the paged List query the context directly with a filter from the caller. No state is shared
 * between calls except the logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using EntityLayer;
using EntityLayer.TableEntity;
using log4net;
using Microsoft.EntityFrameworkCore.Storage;
using PagingControlProject;

// ReSharper disable InconsistentNaming

namespace DataLayer
{
    public class AlternateUnitProvider
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the Id of the row whose Name equals name exactly, adding such a row first when
        /// none exists. A null, empty or whitespace name returns null without opening the database.
        /// For example, if "Box" is absent, it is inserted and then read back by the same query.
        /// </summary>
        public static string GetId(string name)
        {
            string alternateUnitId = null;
            if (!string.IsNullOrWhiteSpace(name))
                using (var db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
                {
                    // The lookup and the possible insert run in one transaction, so they are
                    // committed or rolled back together.
                    using (IDbContextTransaction transaction = db.Database.BeginTransaction())
                    {
                        try
                        {
                            IQueryable<AlternateUnitEntity> query = from p in db.AlternateUnit
                                where p.Name == name
                                select p;
                            AlternateUnitEntity alternateUnit = query.FirstOrDefault();
                            if (alternateUnit == null)
                            {
                                db.AlternateUnit.Add(new AlternateUnitEntity {Name = name});
                                db.SaveChanges();
                                // Running the same query again after SaveChanges reads back the
                                // stored row, including the Id it holds once saved.
                                alternateUnit = query.FirstOrDefault();
                            }

                            alternateUnitId = alternateUnit.Id;
                            transaction.Commit();
                        }
                        catch (Exception exc)
                        {
                            // On any failure, the transaction is rolled back, the name is logged,
                            // and the exception is rethrown, so the caller never gets a null for a
                            // failed lookup.
                            transaction.Rollback();
                            log.Error("Cannot add a category to the database.\nCategory name: " + name,
                                exc);
                            throw exc;
                        }
                    }
                }

            return alternateUnitId;
        }

        /// <summary>
        /// Returns null for a null or empty id without any database access. A whitespace-only id
        /// still runs the query.
        /// </summary>
        public static string GetName(string alternateUnitId)
        {
            string alternateUnitName = null;
            if (!string.IsNullOrEmpty(alternateUnitId))
                using (var db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
                {
                    using (IDbContextTransaction transaction = db.Database.BeginTransaction())
                    {
                        try
                        {
                            IQueryable<AlternateUnitEntity> query = from p in db.AlternateUnit
                                where p.Id == alternateUnitId
                                select p;
                            // An id with no matching row gives a null name.
                            alternateUnitName = query.FirstOrDefault()?.Name;
                            transaction.Commit();
                        }
                        catch (Exception exc)
                        {
                            transaction.Rollback();
                            log.Error("Cannot fetch a category from the database.\nCategory Id: " +
                                      alternateUnitId,
                                exc);
                            throw exc;
                        }
                    }
                }

            return alternateUnitName;
        }

        /// <summary>
        /// Assigns a new GUID string only when Id is null or empty, so an Id that is already set is
        /// kept. The result is whatever DatabaseConnection.Add returns.
        /// </summary>
        public static bool Add(AlternateUnitEntity alternateUnit)
        {
            if (string.IsNullOrEmpty(alternateUnit.Id)) alternateUnit.Id = Guid.NewGuid().ToString();

            return DatabaseConnection.Add(alternateUnit);
        }

        /// <summary>
        /// Returns false for a null entity, a blank name, or a name already used by a row with a
        /// different Id. Keeping a row's own name passes because that row is excluded by its Id.
        /// Otherwise, the row matched by Id is updated.
        /// </summary>
        public static bool Modify(AlternateUnitEntity alternateUnit)
        {
            if (alternateUnit == null || string.IsNullOrWhiteSpace(alternateUnit.Name) ||
                DatabaseConnection.IsExist<AlternateUnitEntity>(p =>
                    p.Id != alternateUnit.Id && p.Name == alternateUnit.Name)) return false;

            return DatabaseConnection.Modify(alternateUnit, p => p.Id == alternateUnit.Id);
        }

        /// <summary>
        /// Returns false for a null entity or when no row has its Id. Otherwise, it deletes by that
        /// Id.
        /// </summary>
        public static bool Remove(AlternateUnitEntity alternateUnit)
        {
            if (alternateUnit == null || !IsExist(p => p.Id == alternateUnit.Id)) return false;

            return DatabaseConnection.Remove<AlternateUnitEntity>(p => p.Id == alternateUnit.Id);
        }

        public static bool IsExist(Expression<Func<AlternateUnitEntity, bool>> condition)
        {
            return DatabaseConnection.IsExist(condition);
        }

        public static List<AlternateUnitEntity> List(Expression<Func<AlternateUnitEntity, bool>> condition)
        {
            return DatabaseConnection.ListTable(condition);
        }

        /// <summary>
        /// Counts by applying the filter, projecting Name and Id, loading the rows into an array,
        /// and returning the array's length.
        /// </summary>
        public static int GetTotalProductsCategoryCount(Expression<Func<AlternateUnitEntity, bool>> condition,
            object sortData)
        {
            using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                return context.AlternateUnit.Where(condition).Select(p => new AlternateUnitEntity
                {
                    Name = p.Name,
                    Id = p.Id
                }).ToArray().Length;
            }
        }

        /// <summary>
        /// Skips startingIndex rows and takes numberOfRecords. For example, 20 and 10 give the 21st
        /// to 30th rows of the ordered, filtered set. Returned rows carry only Name, Id and
        /// ParentUnitId.
        /// </summary>
        public static List<AlternateUnitEntity> List(Expression<Func<AlternateUnitEntity, bool>> condition,
            int startingIndex,
            int numberOfRecords, object sortData)
        {
            // The explicit cast throws InvalidCastException for an object that is not SortData,
            // while null stays null.
            SortData sort_data = (SortData) sortData;
            List<AlternateUnitEntity> list = new List<AlternateUnitEntity>();
            using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // Without a sort direction the page follows the Id order.
                if (sort_data == null || sort_data.ListSortDirection == null)
                {
                    list = context.AlternateUnit.Where(condition).OrderBy(p => p.Id).Skip(startingIndex).Take(numberOfRecords).Select(p =>
                        new AlternateUnitEntity
                        {
                            Name = p.Name,
                            Id = p.Id,
                            ParentUnitId = p.ParentUnitId
                        }).ToList();
                }
                else if (typeof(AlternateUnitEntity).GetProperty(sort_data.ColumnName) == null)
                {
                    // A ColumnName that is not a property of AlternateUnitEntity gives an empty
                    // page instead of failing to build the sort expression.
                    return new List<AlternateUnitEntity>();
                }
                else
                {
                    // Builds u => (object)u.ColumnName, so a property of any type can serve as the
                    // single ordering key.
                    var parameter = Expression.Parameter(typeof(AlternateUnitEntity), "u");
                    var sortExpression = Expression.Lambda<Func<AlternateUnitEntity, object>>(
                        Expression.Convert(Expression.Property(parameter, sort_data.ColumnName), typeof(object)), parameter);
                    if (sort_data.ListSortDirection == ListSortDirection.Ascending)
                        list = context.AlternateUnit.OrderBy(sortExpression).Where(condition).Skip(startingIndex)
                            .Take(numberOfRecords).Select(p => new AlternateUnitEntity
                            {
                                Name = p.Name,
                                Id = p.Id,
                                ParentUnitId = p.ParentUnitId
                            }).ToList();
                    else
                        list = context.AlternateUnit.OrderByDescending(sortExpression).Where(condition)
                            .Skip(startingIndex).Take(numberOfRecords).Select(p => new AlternateUnitEntity
                            {
                                Name = p.Name,
                                Id = p.Id,
                                ParentUnitId = p.ParentUnitId
                            }).ToList();
                }
            }

            return list;
        }
    }
}
