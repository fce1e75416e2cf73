/*
 * Reads and writes product code rows in the inventory database through static calls that share no
 * state but the logger. Add, Modify and Remove pass the entity, or a predicate on its Id, to
 * DatabaseConnection helpers. Each query method opens its own SuperInventoryContext from
 * DatabaseConnection.ConnectionString, filters with the caller's condition and copies the rows
 * into a new list before the context is disposed. The sold and unsold queries judge each code by
 * counting its TransactionProductCode rows per transaction type. The paged List builds its sort
 * key at run time from a column name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using log4net;

using CommonLib;

using PagingControlProject;

using EntityLayer;
using EntityLayer.TableEntity;

namespace DataLayer
{
	public class ProductCodeProvider
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region "Public Methods"

		#region "Add"

		public static Boolean Add(ProductCodeEntity productCode)
		{
			// A null entity returns false without reaching the database.
			if (productCode == null)
			{
				return false;
			}

			return DatabaseConnection.Add<ProductCodeEntity>(productCode);
		}

		#endregion

		#region "Modify"

		public static Boolean Modify(ProductCodeEntity productCode)
		{
			if (productCode == null)
			{
				return false;
			}

			// The predicate selects the stored row whose Id equals the entity's Id, and the
			// helper's result is returned unchanged.
			return DatabaseConnection.Modify<ProductCodeEntity>(productCode, p => (p.Id == productCode.Id));
		}

		#endregion

		#region "Remove"

		public static Boolean Remove(ProductCodeEntity productCode)
		{
			// Only the entity's Id is read here, and every row with that Id is matched.
			return DatabaseConnection.Remove<ProductCodeEntity>(p => p.Id == productCode.Id);
		}

		#endregion

		#region "RemoveAll"

		public static Boolean RemoveAll()
		{
			// The predicate is true for every row, so the whole product code table is matched.
			return DatabaseConnection.Remove<ProductCodeEntity>(p => true);
		}

		#endregion

		#region "List"

		public static List<ProductCodeEntity> List(Expression<Func<ProductCodeEntity, Boolean>> condition)
		{
			List<ProductCodeEntity> productCodeList = new List<ProductCodeEntity>();

			using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
			{
				// Rows are enumerated while the context is still open, so the returned list holds
				// loaded entities after the context is disposed at the end of the using block.
				var productCodes = db.ProductCodes.Where(condition).Select(p => new { ProductCodeEntity = p });

				foreach (var otherProductCode in productCodes)
				{
					productCodeList.Add(otherProductCode.ProductCodeEntity);
				}
			}

			return productCodeList;
		}

		#endregion

		#region GetUnSoldProductCode

		public static List<ProductCodeEntity> GetUnSoldProductCode(Expression<Func<ProductCodeEntity, Boolean>> condition, String productId)
		{
			// The finally block disposes the context whether the query returns or throws.
			SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString);

			try
			{
				// A code counts as unsold when it has no Sales or OpeningClosing rows, or when its
				// Sales, OpeningClosing and SalesPurchase rows number fewer than its Purchase,
				// SalesReturn and type 7 rows. Example: two Purchase rows and one Sales row gives
				// 1 < 2, so the code is listed.
				List<ProductCodeEntity> productCodes = db.ProductCodes.Where(condition)
					.Where(p => db.TransactionProductCode.Where(x => (x.TransactionType == TransactionType.Sales || x.TransactionType == TransactionType.OpeningClosing) && x.ProductCodeId == p.Id).Count() == 0 ||
						db.TransactionProductCode.Where(x => (x.TransactionType == TransactionType.Sales || x.TransactionType == TransactionType.OpeningClosing || x.TransactionType == TransactionType.SalesPurchase) && x.ProductCodeId == p.Id).Count() <
							db.TransactionProductCode.Where(x => (x.TransactionType == TransactionType.Purchase || x.TransactionType == TransactionType.SalesReturn || (int)x.TransactionType == 7) && x.ProductCodeId == p.Id).Count())
					.ToList();

				return productCodes;
			}
			finally
			{
				if (db != null)
				{
					db.Dispose();
				}
			}
		}

		#endregion

		#region GetSoldProductCode

		public static List<ProductCodeEntity> GetSoldProductCode(Expression<Func<ProductCodeEntity, Boolean>> condition, String productId)
		{
			// The count comparison below is part of the query built on db.ProductCodes and runs
			// when ToList is called.
			SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString);

			try
			{
				// A code counts as sold only while its Sales rows outnumber its SalesReturn rows;
				// equal counts, such as one of each, leave it out.
				List<ProductCodeEntity> productCodes = db.ProductCodes.Where(condition)
					.Where(p => db.TransactionProductCode.Where(x => x.TransactionType == TransactionType.Sales && x.ProductCodeId == p.Id).Count() >
						db.TransactionProductCode.Where(x => x.TransactionType == TransactionType.SalesReturn && x.ProductCodeId == p.Id).Count())
					.ToList();

				return productCodes;
			}
			finally
			{
				if (db != null)
				{
					db.Dispose();
				}
			}
		}

		#endregion

		#region "GetProductCodes"

		public static List<ProductCodeEntity> GetProductCodes(Expression<Func<ProductCodeEntity, Boolean>> condition, TransactionType transactionType)
		{
			List<ProductCodeEntity> productCodeList = new List<ProductCodeEntity>();

			using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
			{
				// Keeps only codes with no transaction row of the given type at all. For example,
				// with Sales, a code that has one Sales row is left out even if it also has a
				// SalesReturn row.
				var productCodes = db.ProductCodes.Where(condition)
											 .Where(p => !db.TransactionProductCode.Where(x => x.TransactionType == transactionType).Any(t => t.ProductCodeId == p.Id))
											 .Select(p => new { ProductCodeEntity = p });

				foreach (var otherProductCode in productCodes)
				{
					productCodeList.Add(otherProductCode.ProductCodeEntity);
				}
			}

			return productCodeList;
		}

		#endregion

		#region "GetProductCodes"

		/// <summary>
		/// Returns every code matching the condition, with no transaction check.
		/// </summary>
		public static List<ProductCodeEntity> GetProductCodes(Expression<Func<ProductCodeEntity, Boolean>> condition)
		{
			List<ProductCodeEntity> productCodeList = new List<ProductCodeEntity>();

			using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
			{
				var productCodes = db.ProductCodes.Where(condition)
											 .Select(p => new { ProductCodeEntity = p });

				foreach (var otherProductCode in productCodes)
				{
					productCodeList.Add(otherProductCode.ProductCodeEntity);
				}
			}

			return productCodeList;
		}

		#endregion

		#region "List"

		public static List<ProductCodeEntity> List(Expression<Func<ProductCodeEntity, Boolean>> condition, Int32 startingIndex, Int32 numberOfRecords, Object sortData)
		{
			// The cast requires a SortData instance or null. Any other type throws
			// InvalidCastException before the context opens.
			SortData sortingData = (SortData)sortData;

			List<ProductCodeEntity> productCodeList = new List<ProductCodeEntity>();

			using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
			{
				// With no sort direction the rows are paged in Id order.
				if (sortingData == null || sortingData.ListSortDirection == null)
				{
					// Skip and Take apply after the ordering, so startingIndex 20 and
					// numberOfRecords 10 give the 21st to 30th rows in Id order.
					var productCodes = db.ProductCodes.Where(condition).OrderBy(p => p.Id).Skip(startingIndex).Take(numberOfRecords).Select(p => new { ProductCode = p });

					foreach (var otherProductCode in productCodes)
					{
						productCodeList.Add(otherProductCode.ProductCode);
					}
				}
				else
				{
					// A column name that is not a public property of ProductCodeEntity returns an
					// empty page instead of letting Expression.Property throw.
					if (typeof(ProductCodeEntity).GetProperty(sortingData.ColumnName) == null)
					{
						return new List<ProductCodeEntity>();
					}

					// Builds u => (object)u.ColumnName. The Convert boxes value-type properties so
					// one Func<ProductCodeEntity, Object> serves every column.
					ParameterExpression sortParameter = Expression.Parameter(typeof(ProductCodeEntity), "u");
					Expression<Func<ProductCodeEntity, Object>> sortExpression = Expression.Lambda<Func<ProductCodeEntity, Object>>(
						Expression.Convert(Expression.Property(sortParameter, sortingData.ColumnName), typeof(Object)), sortParameter);

					// A direction other than Ascending or Descending matches neither branch, so an
					// empty list is returned.
					if (sortingData.ListSortDirection == ListSortDirection.Ascending)
					{
						var productCodes = db.ProductCodes
							.OrderBy(sortExpression)
							.Where(condition).Skip(startingIndex).Take(numberOfRecords).Select(p => new { ProductCode = p });

						foreach (var otherProductCode in productCodes)
						{
							productCodeList.Add(otherProductCode.ProductCode);
						}
					}
					else if (sortingData.ListSortDirection == ListSortDirection.Descending)
					{
						var productCodes = db.ProductCodes
							.OrderByDescending(sortExpression)
							.Where(condition).Skip(startingIndex).Take(numberOfRecords).Select(p => new { ProductCode = p });

						foreach (var otherProductCode in productCodes)
						{
							productCodeList.Add(otherProductCode.ProductCode);
						}
					}
				}
			}

			return productCodeList;
		}

		#endregion

		#region "IsExist"

		/// <summary>
		/// The condition is over ProductEntity rather than ProductCodeEntity, and the check is
		/// handed to DatabaseConnection.IsExist.
		/// </summary>
		public static Boolean IsExist(Expression<Func<ProductEntity, Boolean>> condition)
		{
			return DatabaseConnection.IsExist<ProductEntity>(condition);
		}

		#endregion

		#endregion
	}
}
