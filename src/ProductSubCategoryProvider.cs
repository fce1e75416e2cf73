/*
 * Reads and writes product subcategory rows through static methods that either open their own
 * SuperInventoryContext from DatabaseConnection.ConnectionString or pass an expression to
 * DatabaseConnection. GetId turns a name into an id, inserting a row first when none matches, and
 * GetName maps an id back to a name. Both run inside a transaction that is rolled back, logged and
 * rethrown on failure. Modify and Remove first test conditions through IsExist before delegating.
 * The paging List overload builds a sort key by reflection from SortData, and
 * GetTotalProductsCategoryCount supplies the matching total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityLayer;
using System.Linq.Expressions;
using System.Reflection;
using PagingControlProject;

namespace DataLayer
{
    public class ProductSubCategoryProvider
    {
        /// <summary>
        /// Logger keyed to the declaring type; in this class only GetId and GetName write to it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Returns the id of the subcategory with exactly this name, creating the row first when
        /// none exists; a null, empty or whitespace name returns null without opening a context.
        /// </summary>
        public static string GetId(string name)
        {

            string subCategoryId = null;
            if (!string.IsNullOrWhiteSpace(name))
            {
                using (var contex = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
                {
                    using (var trans = contex.Database.BeginTransaction())
                    {
                        try
                        {
                            // The query is kept unexecuted so it can run again after the insert,
                            // since each FirstOrDefault call queries afresh.
                            var subCategories = from p in contex.ProductSubCategories where p.Name == name select p;
                            // When several rows share the name, whichever row FirstOrDefault
                            // returns is used, as no ordering is applied.
                            var subCategory = subCategories.FirstOrDefault();
                            if (subCategory == null)
                            {
                                // The inserted entity is not used directly; it is read back by
                                // name below, so the returned Id is the one the database holds.
                                contex.ProductSubCategories.Add(new ProductSubCategoryEntity() { Name = name });
                                contex.SaveChanges();
                                subCategory = subCategories.FirstOrDefault();
                            }
                            subCategoryId = subCategory.Id;
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Rolls back the lookup or insert, logs the name and rethrows, so
                            // callers see the failure rather than a null id.
                            trans.Rollback();
                            log.Error("Cannot add a category to the database.\nCategory name: " + name, ex);
                            throw ex;
                        }
                    }
                }
            }
            return subCategoryId;

        }
        /// <summary>
        /// Returns the name for a subcategory id, or null when the id is null or empty or has no
        /// matching row.
        /// </summary>
        public static string GetName(string subCategoryId)
        {

            string name = null;
            if (!string.IsNullOrEmpty(subCategoryId))
            {
                using (var contex = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
                {
                    using (var trans = contex.Database.BeginTransaction())
                    {
                        try
                        {
                            var subCategories = from p in contex.ProductSubCategories where p.Id == subCategoryId select p;
                            var subCategory = subCategories.FirstOrDefault();
                            name = subCategory?.Name;

                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Nothing was written, so the rollback only ends the transaction
                            // before the id is logged and the exception rethrown.
                            trans.Rollback();
                            log.Error("Cannot fetch a category from the database.\nCategory Id: " + subCategoryId, ex);
                            throw ex;
                        }
                    }
                }
            }
            return name;

        }
        /// <summary>
        /// Assigns a new GUID string only when Id is null or empty, so a caller-supplied id is
        /// kept; unlike Modify, the name is not checked here.
        /// </summary>
        public static bool Add(ProductSubCategoryEntity subCategory)
        {
            if (string.IsNullOrEmpty(subCategory.Id))
            {
                subCategory.Id = Guid.NewGuid().ToString();
            }
            return DatabaseConnection.Add<ProductSubCategoryEntity>(subCategory);
        }
        /// <summary>
        /// Returns false without writing for a null entity, a blank name, or a name used by another
        /// row; because the test excludes the entity's own Id, saving row A as "Bolts" passes when
        /// A is already "Bolts" but fails when row B is.
        /// </summary>
        public static bool Modify(ProductSubCategoryEntity subCategory)
        {
            if (subCategory == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(subCategory.Name))
            {
                return false;
            }

            if (IsExist(p => p.Id != subCategory.Id && p.Name == subCategory.Name))
            {
                return false;
            }
            return DatabaseConnection.Modify<ProductSubCategoryEntity>(subCategory, p => p.Id == subCategory.Id);
        }
        /// <summary>
        /// Returns false for null or for an id with no row, so DatabaseConnection.Remove is reached
        /// only for an id IsExist found.
        /// </summary>
        public static bool Remove(ProductSubCategoryEntity subCategory)
        {
            if (subCategory == null)
            {
                return false;
            }

            if (!ProductSubCategoryProvider.IsExist(p => p.Id == subCategory.Id))
            {
                return false;
            }

            return DatabaseConnection.Remove<ProductSubCategoryEntity>(p => p.Id == subCategory.Id);
        }
        public static bool IsExist(Expression<Func<ProductSubCategoryEntity, bool>> condition)
        {
            return DatabaseConnection.IsExist<ProductSubCategoryEntity>(condition);
        }
        public static List<ProductSubCategoryEntity> List(Expression<Func<ProductSubCategoryEntity, bool>> condition)
        {
            return DatabaseConnection.ListTable<ProductSubCategoryEntity>(condition);
        }

        /// <summary>
        /// Counts filtered rows by materialising the projected rows and taking the array length;
        /// sortData is not read, since order does not change a count.
        /// </summary>
        public static int GetTotalProductsCategoryCount(System.Linq.Expressions.Expression<Func<ProductSubCategoryEntity, bool>> condition, object sortData)
        {
            using (var contex = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                return (from p in contex.ProductSubCategories.Where(condition) select new ProductSubCategoryEntity() { Name = p.Name, Id = p.Id }).ToArray().Length;
            }
        }
        /// <summary>
        /// Returns one page: rows are filtered and ordered, startingIndex rows skipped and at most
        /// numberOfRecords taken, so 20 and 10 give rows 21 to 30. Only Name, Id and CategoryId are
        /// copied. sortData must be null or a SortData, or the cast throws.
        /// </summary>
        public static List<ProductSubCategoryEntity> List(System.Linq.Expressions.Expression<Func<ProductSubCategoryEntity, bool>> condition, int startingIndex, int numberOfRecords, object sortData)
        {

            SortData data = (SortData)sortData;
            var listProductSubCategory = new List<ProductSubCategoryEntity>();
            using (var contex = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // With no sort data or no direction, the page follows the Id order.
                if ((data == null) || (data.ListSortDirection == null))
                {
                    listProductSubCategory = (from p in contex.ProductSubCategories.Where(condition).OrderBy(p => p.Id).Skip(startingIndex)
                                              .Take(numberOfRecords)
                                              select new ProductSubCategoryEntity() { Name = p.Name, Id = p.Id, CategoryId = p.CategoryId }).ToList();
                    return listProductSubCategory;
                }

                // A column name that is not a property of the entity yields an empty page instead
                // of an exception.
                var typeProperty = typeof(ProductSubCategoryEntity).GetProperty(data.ColumnName);
                if (typeProperty == null)
                {
                    return new List<ProductSubCategoryEntity>();
                }

                // Builds u => (object)u.Column; converting to object lets one lambda type serve
                // string, numeric or date columns alike.
                ParameterExpression parameter = Expression.Parameter(typeof(ProductSubCategoryEntity), "u");
                var orderExpresion = Expression.Lambda<System.Func<ProductSubCategoryEntity, object>>(Expression.Convert(Expression.Property(parameter, data.ColumnName), typeof(object)), parameter);
                if (data.ListSortDirection == System.ComponentModel.ListSortDirection.Ascending)
                {


                    // Here ordering is applied before the filter, unlike the Id path above.
                    listProductSubCategory = (from p in contex.ProductSubCategories.OrderBy(orderExpresion).Where(condition).Skip(startingIndex).Take(numberOfRecords)
                                              select new ProductSubCategoryEntity() { Name = p.Name, Id = p.Id, CategoryId = p.CategoryId }).ToList();
                    return listProductSubCategory;

                }

                // Every direction other than Ascending falls through to descending order.
                listProductSubCategory = (from p in contex.ProductSubCategories.OrderByDescending(orderExpresion).Where(condition).Skip(startingIndex)
                                          .Take(numberOfRecords)
                                          select new ProductSubCategoryEntity() { Name = p.Name, Id = p.Id, CategoryId = p.CategoryId }).ToList();
                return listProductSubCategory;
            }
        }
    }

}
