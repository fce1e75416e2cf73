using EntityLayer.TableEntity;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using log4net;

namespace DataLayer
{
    /// <summary>
    /// Adds, edits, deletes, counts and pages barcode records through DatabaseConnection.
    /// </summary>
    public class BarcodeProvider
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Yeni bir barkod ekler. 
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static bool Add(BarcodeEntity barcode)
        {
            // A null barcode returns false instead of reaching the database.
            if (barcode == null)
            {
                return false;
            }
            return DatabaseConnection.Add<BarcodeEntity>(barcode);
        }

        /// <summary>
        /// Mevcut barkodu günceller.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static bool Modify(BarcodeEntity barcode)
        {
            if (barcode == null)
            {
                return false;
            }
            // The row to update is found by Id, so Id must name an existing record.
            return DatabaseConnection.Modify<BarcodeEntity>(barcode, p => p.Id == barcode.Id);
        }

        /// <summary>
        /// Mevcut barkodu siler.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static bool Remove(BarcodeEntity barcode)
        {
            return DatabaseConnection.Remove<BarcodeEntity>(p => p.Id == barcode.Id);
        }

        /// <summary>
        /// Delete all data in table
        /// </summary>
        /// <returns></returns>
        public static bool RemoveAll()
        {
            // The always-true condition matches every row of the barcode table.
            return DatabaseConnection.Remove<BarcodeEntity>(p => true);
        }

        /// <summary>
        /// Barkod listesini geriye döndürür.
        /// </summary>
        /// <param name="condition">Where koşulları</param>
        /// <returns></returns>
        public static List<BarcodeEntity> List(Expression<Func<BarcodeEntity, bool>> condition)
        {
            return DatabaseConnection.ListTable<BarcodeEntity>(condition);
        }
        /// <summary>
        /// Get number of records
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static int ListCount(Expression<Func<BarcodeEntity, bool>> condition)
        {
            // The count comes from the loaded list, so every matching row is read first.
            var result = DatabaseConnection.ListTable<BarcodeEntity>(condition);
            return result.Count;
        }

        /// <summary>
        /// Barkod listesini geriye döndürür. (Dynamic Query)
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="orderExpression"></param>
        /// <param name="startIndex"></param>
        /// <param name="numberOfRecords"></param>
        /// <param name="sortData"></param>
        /// <returns></returns>
        public static List<BarcodeEntity> List(Expression<Func<BarcodeEntity, bool>> condition,
            Func<BarcodeEntity, DateTime?> orderExpression, int startIndex, int numberOfRecords, object sortData)
        {
            // startIndex and numberOfRecords are passed on for paging, and orderExpression sets
            // the order.
            return DatabaseConnection.ListTable<BarcodeEntity>(condition, startIndex, numberOfRecords, null, orderExpression);
        }

    }
}
