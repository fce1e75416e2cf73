#region Using Directives

using CommonLib;
using EntityLayer;
using EntityLayer.TableEntity;
using PagingControlProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;

#endregion

namespace DataLayer
{
    /// <summary>
    /// This class is used to perform all database function related to BatchNumber.
    /// </summary>
    public class BatchNumberProvider
    {
        #region Logger

        /// <summary>
        /// Create logger instance.
        /// </summary>
        private static readonly log4net.ILog log
            = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        /// <summary>
        /// Adds the specified batch number.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns>
        /// <c>true</c> if added specified batch number; otherwise, <c>false</c>.
        /// </returns>
        public static bool Add(BatchNumberEntity batchNumber)
        {
            // A null entity is reported as a failed add rather than passed on.
            if (batchNumber == null)
                return false;
            return DatabaseConnection.Add(batchNumber);
        }

        /// <summary>
        /// Modifies the specified batch number.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns>
        /// <c>true</c> if modify specified batch number; otherwise, <c>false</c>.
        /// </returns>
        public static bool Modify(BatchNumberEntity batchNumber)
        {
            // The match is by Id, so the entity's Id must already exist for the modify to apply.
            if (batchNumber == null)
                return false;
            return DatabaseConnection.Modify(batchNumber, p => p.Id == batchNumber.Id);
        }

        /// <summary>
        /// Removes the specified batch number.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns>
        /// <c>true</c> if remove specified batch number; otherwise, <c>false</c>.
        /// </returns>
        public static bool Remove(BatchNumberEntity batchNumber)
        {
            return DatabaseConnection.Remove<BatchNumberEntity>(p => p.Id == batchNumber.Id);
        }

        /// <summary>
        /// Removes all.
        /// </summary>
        /// <returns></returns>
        public static bool RemoveAll()
        {
            // The always-true predicate removes every batch number row.
            return DatabaseConnection.Remove<BatchNumberEntity>(p => true);
        }

        /// <summary>
        /// Lists the specified condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <returns>List of batch number</returns>
        public static List<BatchNumberEntity> List(System.Linq.Expressions.Expression<Func<BatchNumberEntity, bool>> condition)
        {
            List<BatchNumberEntity> batchNumberList = new List<BatchNumberEntity>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // The caller's condition is applied in the database; an empty match returns an
                // empty list, never null.
                foreach (var p in db.BatchNumbers.Where(condition).Select(p => new { BatchNumberEntity = p }))
                    batchNumberList.Add(p.BatchNumberEntity);
            }
            return batchNumberList;
        }

        public static List<BatchNumberEntity> GetUnSoldProductCode(System.Linq.Expressions.Expression<Func<BatchNumberEntity, bool>> condition, string productId)
        {
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // A batch counts as unsold when it has no OpeningClosing or Sales rows, or when
                // its outgoing rows (OpeningClosing, Sales, SalesPurchase) are fewer than its
                // incoming rows (OpeningClosing, SalesReturn, Purchase). For example, 2 Purchase
                // rows and 1 Sales row give 1 < 2, so the batch is returned. OpeningClosing is
                // counted on both sides. The caller's condition is applied in the database. After
                // ToList, the productId check and three count queries per batch run in memory, so
                // db must stay open until the final ToList.
                return db.BatchNumbers.Where(condition).ToList().Where(p => (db.TransactionProductCode.Where(x => (x.TransactionType == TransactionType.OpeningClosing || x.TransactionType == TransactionType.Sales) && x.ProductCodeId == p.Id).ToList().Count == 0 || db.TransactionProductCode.Where(x => (x.TransactionType == TransactionType.OpeningClosing || x.TransactionType == TransactionType.Sales || x.TransactionType == TransactionType.SalesPurchase) && x.ProductCodeId == p.Id).ToList().Count < db.TransactionProductCode.Where(x => (x.TransactionType == TransactionType.OpeningClosing || x.TransactionType == TransactionType.SalesReturn || x.TransactionType == TransactionType.Purchase) && x.ProductCodeId == p.Id).ToList().Count) && p.ProductId == productId).ToList();
            }
        }

        public static List<BatchNumberEntity> GetBatchNumbers(System.Linq.Expressions.Expression<Func<BatchNumberEntity, bool>> condition, TransactionType transactionType)
        {
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // Keeps only batches with no TransactionProductCode row of the given
                // transactionType. An empty transaction table returns every batch matching the
                // condition.
                return db.BatchNumbers.Where(condition).Where(p => !db.TransactionProductCode.Where(x => x.TransactionType == transactionType).Any(t => t.ProductCodeId == p.Id)).ToList();
            }
        }

        public static List<BatchNumberEntity> GetBatchNumbers(System.Linq.Expressions.Expression<Func<BatchNumberEntity, bool>> condition)
        {
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                return db.BatchNumbers.Where(condition).ToList();
            }
        }

        /// <summary>
        /// Lists the specified condition.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="startingIndex">The starting index.</param>
        /// <param name="numberOfRecords">The number of records.</param>
        /// <param name="sortData">The sort data.</param>
        /// <returns>List of batch number</returns>
        public static List<BatchNumberEntity> List(System.Linq.Expressions.Expression<Func<BatchNumberEntity, bool>> condition, int startingIndex, int numberOfRecords, object sortData)
        {
            // A null sortData is allowed and means unsorted; any other type than SortData throws
            // here.
            var sortParam = (SortData)sortData;
            var batchNumberList = new List<BatchNumberEntity>();
            using (var db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                if (sortParam == null || sortParam.ListSortDirection == null)
                {
                    // With no sort direction, pages follow the Id order.
                    foreach (var p in db.BatchNumbers.Where(condition).OrderBy(p => p.Id).Skip(startingIndex).Take(numberOfRecords).Select(p => new { BatchNumber = p }))
                        batchNumberList.Add(p.BatchNumber);
                }
                else
                {
                    // An unknown column name returns an empty list, because Expression.Property
                    // below would otherwise throw.
                    if (typeof(BatchNumberEntity).GetProperty(sortParam.ColumnName) == null)
                        return new List<BatchNumberEntity>();

                    var parameter = System.Linq.Expressions.Expression.Parameter(typeof(BatchNumberEntity), "u");
                    var column = System.Linq.Expressions.Expression.Property(parameter, sortParam.ColumnName);
                    // The column is boxed to object, so one lambda type serves columns of any type.
                    var sortExpression = System.Linq.Expressions.Expression.Lambda<Func<BatchNumberEntity, object>>(System.Linq.Expressions.Expression.Convert(column, typeof(object)), parameter);
                    if (sortParam.ListSortDirection == System.ComponentModel.ListSortDirection.Ascending)
                    {
                        // Sorting comes before Skip and Take, so each page is cut from the same
                        // ordering.
                        foreach (var p in db.BatchNumbers.OrderBy(sortExpression).Where(condition).Skip(startingIndex).Take(numberOfRecords).Select(p => new { BatchNumber = p }))
                            batchNumberList.Add(p.BatchNumber);
                    }
                    else
                    {
                        foreach (var p in db.BatchNumbers.OrderByDescending(sortExpression).Where(condition).Skip(startingIndex).Take(numberOfRecords).Select(p => new { BatchNumber = p }))
                            batchNumberList.Add(p.BatchNumber);
                    }
                }
            }
            return batchNumberList;
        }

        /// <summary>
        /// Determines whether the specified condition is exist.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <returns>
        ///   <c>true</c> if the specified condition is exist; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsExist(System.Linq.Expressions.Expression<Func<ProductEntity, bool>> condition)
        {
            // This checks the product table, not batch numbers.
            return DatabaseConnection.IsExist(condition);
        }
    }
}
