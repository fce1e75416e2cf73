/*
 * Reads and writes balance sheet rows, and removes transaction headers together with their body
 * rows. Each method opens its own context from DatabaseConnection.ConnectionString. Reads combine
 * the caller's filter with a company filter built from CommonInfo. AddOrModifyBalanceSheet makes
 * the stored rows of one company match a given list inside a database transaction. The removal
 * methods delete the chosen headers, then the body rows whose TransactionId matches a removed
 * header. Each write returns true only after commit; on an exception it rolls back, logs and
 * returns false.
 */
using EntityLayer;
using EntityLayer.TableEntity;
using log4net;
using Microsoft.EntityFrameworkCore.Query.SqlExpressions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Common;

namespace DataLayer
{
    public class BalanceSheetProvider
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static List<BalanceSheetEntity> ListBody(Expression<Func<BalanceSheetEntity, bool>> condition)
        {
            using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // The company filter and the caller's condition are combined into one query. For
                // example, with per-company customers on and company "A" selected, rows with
                // CompanyId "A", null or empty are tested against the caller's condition.
                Expression<Func<BalanceSheetEntity, bool>> expression = GetExpressionForCompanyWithTransactionBody();

                return context.BalanceSheet
                    .Where(expression)
                    .Where(condition)
                    .Select(b => b)
                    .ToList();
            }
        }
        private static Expression<Func<BalanceSheetEntity, bool>> GetExpressionForCompanyWithTransactionBody()
        {
            // Both values are copied into locals, so the expression holds the flag and company id
            // as they are when ListBody runs.
            bool isEveryCompanyHasSeparateCustomers = CommonInfo.IsSeparateCustomersForEveryCompany;
            var companyId = CommonInfo.SelectedCompanyId;

            // When the flag is false, every row passes. When it is true, only rows of the selected
            // company, or rows with a null or empty CompanyId, pass.
            Expression<Func<BalanceSheetEntity, bool>> expression = x => !isEveryCompanyHasSeparateCustomers ||
                                                    (isEveryCompanyHasSeparateCustomers && (x.CompanyId == companyId ||
                                                    string.IsNullOrEmpty(x.CompanyId)));
            return expression;
        }
        /// <summary>
        /// This method is used for checking a transaction body detail records is exist or not.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static bool IsExistBody(Expression<Func<TransactionBodyEntity, bool>> condition)
        {
            return DatabaseConnection.IsExist(condition);
        }

        /// <summary>
        /// Saves transaction
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        public static bool AddOrModifyTransaction(List<BalanceSheetEntity> body)
        {
            // Uses the company selected in CommonInfo at the time of the call.
            return AddOrModifyBalanceSheet(body, CommonInfo.SelectedCompanyId);
        }

        /// <summary>
        /// Saves balance sheet
        /// </summary>
        /// <param name="body"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public static bool AddOrModifyBalanceSheet(List<BalanceSheetEntity> body, string companyId)
        {
            // A null list returns false without opening a context. An empty list is not caught
            // here, so it removes every stored row of the company.
            if (body == null)
            {
                return false; 
            }


            bool result = false;
            using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                using var transaction = context.Database.BeginTransaction();
                try
                {

                    result = false;
                    //Daha önceden girilmiş transaction varsa silinir.
                    var deletedItems = context.BalanceSheet.Where(p => p.CompanyId == companyId);
                    foreach (var rec in deletedItems)
                    {
                        // Rows are matched by Id; if body holds the same Id twice, the first one
                        // is used.
                        var bodyRecord = body.Where(p => p.Id == rec.Id).FirstOrDefault();
                        if (bodyRecord == null)
                        {
                            context.BalanceSheet.Remove(rec);
                        }
                        else
                        {
                            // Copies each property returned by GetProperties from the incoming row
                            // onto the tracked row, so SaveChanges writes them as an update.
                            var properties = EntityLayer.EntityCloner.GetProperties(typeof(BalanceSheetEntity));
                            foreach (var property in properties)
                            {
                                property.SetValue(rec, property.GetValue(bodyRecord));
                            }
                            // Dropping the matched row means the later loop only adds new rows.
                            // The caller's list is changed, so after the call it holds only the
                            // inserted rows. Example: stored ids 1 and 2, body ids 2 and 3 gives 1
                            // removed, 2 updated, 3 inserted, and body left as [3].
                            body.Remove(bodyRecord);
                        }
                    }

                    foreach (var rec in body)
                    {
                        context.BalanceSheet.Add(rec);
                    }

                    // Deletes, updates and inserts are saved together. result becomes true only
                    // after the commit succeeds.
                    context.SaveChanges();
                    transaction.Commit();
                    result = true;
                }
                catch (Exception ex)
                {
                    // The rollback undoes anything already saved, so the company's rows stay as
                    // they were.
                    transaction.Rollback();
                    log.Error($"Cannot add or modify a transaction.", ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Removes a transaction.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static bool RemoveTransaction(Expression<Func<TransactionHeadEntity, bool>> condition)
        {
            bool result = false;
            List<String> removedTransactionId = new List<String>();
            using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                using var transaction = context.Database.BeginTransaction();
                try
                {
                    var deletedRecords = context.TransactionHeader.Where(condition);
                    foreach (var rec in deletedRecords)
                    {
                        // Ids are gathered here because body rows are matched against them in the
                        // next loop.
                        removedTransactionId.Add(rec.Id);
                        context.TransactionHeader.Remove(rec);
                    }
                    //Detay satır kayıtları da silinir.
                    foreach (var rec in context.TransactionBody)
                    {
                        // Every row of the whole TransactionBody table is checked against every
                        // removed header id, and any match is marked for removal.
                        foreach (var removedHeadRecord in removedTransactionId)
                        {
                            if (removedHeadRecord == rec.TransactionId)
                            {
                                context.TransactionBody.Remove(rec);

                            }
                        }
                    }

                    // Header and body removals are saved in one SaveChanges within the
                    // transaction, so they succeed or fail together.
                    context.SaveChanges();
                    transaction.Commit();
                    result = true;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    log.Error($"Cannot remove a transaction.", ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Removes all transactions.
        /// </summary>
        /// <returns></returns>
        public static bool RemoveAllTransaction()
        {
            bool result = false;
            List<String> removedTransactionId = new List<String>();
            using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                using var transaction = context.Database.BeginTransaction();
                try
                {
                    // Selects every header, so all headers and every body row linked to one are
                    // removed. Body rows whose TransactionId matches no header are kept.
                    var deletedRecords = context.TransactionHeader.Where(x => true);
                    foreach (var rec in deletedRecords)
                    {
                        removedTransactionId.Add(rec.Id);
                        context.TransactionHeader.Remove(rec);
                    }
                    //Detay satır kayıtları da silinir.
                    foreach (var rec in context.TransactionBody)
                    {
                        foreach (var removedHeadRecord in removedTransactionId)
                        {
                            if (removedHeadRecord == rec.TransactionId)
                            {
                                context.TransactionBody.Remove(rec);

                            }
                        }
                    }

                    context.SaveChanges();
                    transaction.Commit();
                    result = true;
                }
                catch (Exception ex)
                {
                    // On failure the rollback keeps all headers and body rows, and the method
                    // returns false.
                    transaction.Rollback();
                    log.Error($"Cannot remove a transaction.", ex);
                }
            }
            return result;
        }

    }
}
