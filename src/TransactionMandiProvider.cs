/*
 * Provides the database reads and writes for mandi transactions, each a header row with its body
 * rows. Every method opens its own SuperInventoryContext and disposes it before returning, so the
 * results are materialized lists and never live queries. AddOrModifyTransaction saves a header and
 * brings the stored body rows in line with the given list, all inside one database transaction.
 * The list methods apply the company filters from CommonProviderFunc, then the caller's condition,
 * and left-join partners or products. Sorting, paging and a per-partner balance are worked out
 * here, partly in the database and partly in memory.
 */
using System;
using Microsoft.EntityFrameworkCore.Storage;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;
using EntityLayer;
using CommonLib;
using PagingControlProject;
using log4net;
using System.Data;
using DataLayer.DataProvider;

namespace DataLayer
{
    public class TransactionMandiProvider
    {
        /// <summary>
        /// One logger, named after this class, shared by all the static methods.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        
        public static bool AddOrModifyTransaction(TransactionHeadEntity head, List<TransactionMandiBodyListEntity> body)
        {
            // A null head or body list is rejected before any database work, and the method
            // reports false.
            if (head == null || body == null) return false;

            bool result = false;
            // The new-or-existing decision is made before the transaction opens, from the caller's
            // Id alone; see IsNewHead.
            bool isNewHead = IsNewHead(head);

            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // The header and body writes share this transaction, so a failure in the body step
                // also undoes a header save already made by SaveChanges.
                using (IDbContextTransaction transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        var transactionId = head.Id;
                        if (!isNewHead)
                        {
                            // An existing header is updated field by field on the tracked row
                            // rather than attached. If no row has this Id, nothing is copied, yet
                            // result still becomes true and the bodies are saved under that Id.
                            var oldHeads = db.TransactionHeader.Where(p => p.Id == head.Id);
                            foreach (var oldHead in oldHeads)
                            {
                                foreach (PropertyInfo property in EntityCloner.GetProperties(typeof(TransactionHeadEntity)))
                                {
                                    property.SetValue(oldHead, property.GetValue(head));
                                }
                            }
                            db.SaveChanges();
                            result = true;
                        }
                        else
                        {
                            // A new header gets a fresh GUID string as its Id, and this change is
                            // visible on the caller's object even if the transaction later rolls
                            // back.
                            head.Id = Guid.NewGuid().ToString();
                            db.TransactionHeader.Add(head);
                            db.SaveChanges();
                            result = true;
                            
                            transactionId = head.Id;
                        }

                        // result is reset so that it becomes true only after the body changes are
                        // committed; a throw in between leaves it false.
                        if (result)
                        {
                            result = false;
                            foreach (var item in body)
                            {
                                // Every incoming body is stamped with the header Id, so for a new
                                // header each body points at the GUID just created.
                                item.Body.TransactionId = transactionId;
                            }

                            // Each stored body is matched to an incoming one by Id. An unmatched
                            // stored row is deleted, and a matched one is overwritten and then
                            // taken out of the caller's list. For example, stored rows A and B
                            // with incoming A and C end with A updated, B removed and C inserted.
                            var oldBodies = db.TransactionBody.Where(p => p.TransactionId == transactionId);
                            foreach (var rec in oldBodies)
                            {
                                var newBody = body.Where(p => p.Body.Id == rec.Id).FirstOrDefault();
                                if (newBody == null)
                                {
                                    db.TransactionBody.Remove(rec);
                                    continue;
                                }

                                foreach (PropertyInfo property in EntityCloner.GetProperties(typeof(TransactionBodyEntity)))
                                {
                                    property.SetValue(rec, property.GetValue(newBody.Body));
                                }
                                // This mutates the caller's list, so after the call it holds only
                                // the bodies that were inserted.
                                body.Remove(newBody);
                            }
                            
                            // What is left in the list had no stored counterpart and is inserted
                            // as new rows.
                            foreach (var item in body)
                            {
                                db.TransactionBody.Add(item.Body);
                            }
                            db.SaveChanges();
                            // The commit comes only after the single SaveChanges for all body
                            // inserts, updates and deletes.
                            transaction.Commit();
                            result = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception rolls back both header and body changes, is logged, and
                        // leaves the method returning false.
                        transaction.Rollback();
                        log.Error("Cannot add or modify a transaction.", ex);
                    }
                }
            }
            return result;
        }


        private static bool IsNewHead(TransactionHeadEntity head)
        {
            // A head counts as new when its Id is null, empty, or the literal "0".
            return string.IsNullOrEmpty(head.Id) || head.Id == "0";
        }

        /// <summary>
        /// Returns the bodies that pass the company filter and the caller's condition, each paired
        /// with its product.
        /// </summary>
        public static List<TransactionMandiBodyListEntity> ListBody(Expression<Func<TransactionBodyEntity, bool>> condition)
        {
            List<TransactionMandiBodyListEntity> result = new List<TransactionMandiBodyListEntity>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                var bodyFilter = CommonProviderFunc.GetExpressionForCompanyWithTransactionBody();
                var productFilter = CommonProviderFunc.GetExpressionForCompanyWithProductEntity();
                var transactionBodies = db.TransactionBody.Where(bodyFilter)
                                                          .Where(condition);
                var products = db.Products.Where(productFilter);
                // A left join keeps a body even when no product passes the product filter; that
                // body is then paired with a null product.
                var query = from b in transactionBodies
                            join p in products on b.ProductId equals p.Id into prodJoin
                            from subp in prodJoin.DefaultIfEmpty()
                            select new { Body = b, Product = subp };
                // The query runs here, while the context is still open.
                foreach (var record in query)
                {
                    result.Add(new TransactionMandiBodyListEntity(record.Body, record.Product));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns one page of headers. sortData must be a SortData instance: anything else fails
        /// the cast, and null fails when ListSortDirection is read.
        /// </summary>
        public static List<TransactionHeadListEntity> ListHead(Expression<Func<TransactionHeadEntity, bool>> condition, int startingIndex, int numberOfRecords, object sortData)
        {
            var filter = (SortData)sortData;
            List<TransactionHeadListEntity> result = new List<TransactionHeadListEntity>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // With no sort direction, the page is taken in Id order first and then grouped by
                // Date. One entry is added per distinct date, carrying a header with that date.
                if (filter.ListSortDirection == null)
                {
                    var companyFilter = CommonProviderFunc.GetExpressionForCompany();
                    var transactionHeads = db.TransactionHeader.Where(companyFilter)
                                                               .Where(condition)
                                                               .OrderBy(h => h.Id)
                                                               .Skip(startingIndex)
                                                               .Take(numberOfRecords)
                                                               .GroupBy(h => h.Date);
                    foreach (var record in transactionHeads.Select(g => new { Date = g.Key }))
                    {
                        result.Add(new TransactionHeadListEntity(new TransactionHeadEntity { Date = record.Date }, null));
                    }
                    // The per-date entries are ordered using the element type's default ordering,
                    // not the database order.
                    result.Sort();
                    return result;
                }

                // An unknown column name yields an empty list instead of an expression error.
                if (typeof(TransactionHeadEntity).GetProperty(filter.ColumnName) == null) return new List<TransactionHeadListEntity>();

                var parameter = Expression.Parameter(typeof(TransactionHeadEntity), "u");
                // The key selector is typed as returning DateTime, so the named column must be a
                // DateTime property or building the lambda throws.
                var orderBy = Expression.Lambda<Func<TransactionHeadEntity, DateTime>>(Expression.Property(parameter, filter.ColumnName), new ParameterExpression[] { parameter });
                
                if (filter.ListSortDirection == ListSortDirection.Ascending)
                {
                    var companyFilter = CommonProviderFunc.GetExpressionForCompany();
                    var partnerFilter = CommonProviderFunc.GetExpressionForCompanyWithParty();
                    
                    // The page is cut with Skip and Take after ordering and filtering. For
                    // example, startingIndex 20 with numberOfRecords 10 returns rows 21 to 30.
                    var transactionHeads = db.TransactionHeader.Where(companyFilter)
                                                               .OrderBy(orderBy)
                                                               .Where(condition)
                                                               .Skip(startingIndex)
                                                               .Take(numberOfRecords);
                    var partners = db.Partners.Where(partnerFilter);
                    // A left join keeps headers whose partner is missing or filtered out; they
                    // carry a null partner.
                    var query = from h in transactionHeads
                                join p in partners on h.PartnerId equals p.Id into PartJoin
                                from subp in PartJoin.DefaultIfEmpty()
                                select new { Head = h, Partner = subp };
                    foreach (var record in query)
                    {
                        result.Add(new TransactionHeadListEntity(record.Head, record.Partner));
                    }
                    return result;
                }
                else
                {
                    var companyFilter = CommonProviderFunc.GetExpressionForCompany();
                    var partnerFilter = CommonProviderFunc.GetExpressionForCompanyWithParty();
                    // This is the same as the ascending branch but in descending order, used for
                    // any non-null direction other than Ascending.
                    var transactionHeads = db.TransactionHeader.Where(companyFilter)
                                                               .OrderByDescending(orderBy)
                                                               .Where(condition)
                                                               .Skip(startingIndex)
                                                               .Take(numberOfRecords);
                    var partners = db.Partners.Where(partnerFilter);
                    var query = from h in transactionHeads
                                join p in partners on h.PartnerId equals p.Id into PartJoin
                                from subp in PartJoin.DefaultIfEmpty()
                                select new { Head = h, Partner = subp };
                    foreach (var record in query)
                    {
                        result.Add(new TransactionHeadListEntity(record.Head, record.Partner));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a list holding at most one header: the partner's payment with the latest
        /// InvoiceDate. It is empty when the partner has no payment.
        /// </summary>
        public static List<TransactionHeadListEntity> GetLastPayment(string partnerId, object sortData)
        {
            var filter = (SortData)sortData;
            List<TransactionHeadListEntity> result = new List<TransactionHeadListEntity>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                var companyFilter = CommonProviderFunc.GetExpressionForCompany();
                // FirstOrDefault after the descending order picks the newest payment; the
                // anonymous wrapper only carries the row out of the query.
                var head = db.TransactionHeader.Where(companyFilter)
                                               .Where(x => x.PartnerId == partnerId && x.TransactionType == TransactionType.Payment)
                                               .OrderByDescending(x => x.InvoiceDate)
                                               .Select(h => new { Head = h })
                                               .FirstOrDefault();
                if (head != null)
                {
                    result.Add(new TransactionHeadListEntity(head.Head, null));
                }
                result.Sort();
            }
            return result;
        }

        /// <summary>
        /// Returns at most one header: the earliest payment by InvoiceDate whose Date lies within
        /// filter.FromDate to filter.ToDate, both ends inclusive.
        /// </summary>
        public static List<TransactionHeadListEntity> GetTodayPayment(string partnerId, object sortData)
        {
            var filter = (SortData)sortData;
            List<TransactionHeadListEntity> result = new List<TransactionHeadListEntity>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                var companyFilter = CommonProviderFunc.GetExpressionForCompany();
                var head = db.TransactionHeader.Where(companyFilter)
                                               .Where(x => x.PartnerId == partnerId && x.TransactionType == TransactionType.Payment && x.Date >= filter.FromDate && x.Date <= filter.ToDate)
                                               .OrderBy(x => x.InvoiceDate)
                                               .Select(h => new { Head = h })
                                               .FirstOrDefault();
                if (head != null)
                {
                    result.Add(new TransactionHeadListEntity(head.Head, null));
                }
                result.Sort();
            }
            return result;
        }

        /// <summary>
        /// Builds a balance per partner whose name contains searchText, ignoring case, then pages
        /// the combined list in memory. searchText must not be null, since ToLower is called on it.
        /// </summary>
        public static List<TransactionHeadListEntity> ListPartnerTransactions(Expression<Func<TransactionHeadEntity, bool>> condition, string searchText, int startIndex, int numberOfRecords, object sortData)
        {
            var filter = (SortData)sortData;
            List<TransactionHeadListEntity> result = new List<TransactionHeadListEntity>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                var companyFilter = CommonProviderFunc.GetExpressionForCompany();
                var partnerFilter = CommonProviderFunc.GetExpressionForCompanyWithParty();
                var transactionHeads = db.TransactionHeader.Where(companyFilter).Where(condition);
                var partners = db.Partners.Where(partnerFilter);
                                
                // ToList loads every matching header, so the grouping and sums run in memory.
                // g.FirstOrDefault().PartnerId is the group key, and groups whose partner fails
                // the partner filter are dropped by the inner join.
                var query = from h in transactionHeads.ToList()
                            group h by h.PartnerId into g
                            join partner in partners on g.FirstOrDefault().PartnerId equals partner.Id
                            select new { Partner = partner, Sum = g.Sum(p => p.TotalPrice * (p.TransactionType == TransactionType.Payment ? (p.ReferenceTransactionType == TransactionType.Sale ? -1 : 1) : (p.TransactionType == TransactionType.Sale ? 1 : -1))) };

                foreach (var record in query.Where(r => r.Partner.Name.ToLower().Contains(searchText.ToLower())))
                {
                    // The sum is kept for customers and negated for others. For example, a
                    // supplier with a purchase of 50 and a payment of 30 sums to -20 and is shown
                    // as 20.
                    result.Add(new TransactionHeadListEntity(null, record.Partner, record.Sum * (record.Partner.Customer ? 1 : -1), ""));
                }

                // Partners with a positive opening balance and a matching name are read as
                // separate entries, using only the opening balance.
                var openingBalances = (from partner in partners
                                       where partner.Name.ToLower().Contains(searchText.ToLower()) && partner.OpeningBalance > 0
                                       select new TransactionHeadListEntity(null, partner, partner.OpeningBalance.GetValueOrDefault(), "")).ToList();

                // An opening-balance entry is added only when the partner is not already listed by
                // Name and Id. A partner with transactions therefore shows only the transaction
                // balance.
                result.AddRange(openingBalances.Where(o => !result.Any(r => r.Partner.Name == o.Partner.Name && r.Partner.Id == o.Partner.Id)).ToList());
                // Paging happens after both sources are merged, so startIndex counts over
                // transaction balances first and then opening balances.
                result = result.Skip(startIndex).Take(numberOfRecords).ToList();
            }
            return result;
        }

        /// <summary>
        /// Collects the body rows of every header that passes the company filter and conditionHead.
        /// </summary>
        public static List<TransactionBodyEntity> GetProducts(Expression<Func<TransactionHeadEntity, bool>> conditionHead)
        {
            List<TransactionBodyEntity> result = new List<TransactionBodyEntity>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                var companyFilter = CommonProviderFunc.GetExpressionForCompany();
                var partnerFilter = CommonProviderFunc.GetExpressionForCompanyWithParty();
                var productFilter = CommonProviderFunc.GetExpressionForCompanyWithProductEntity();
                var bodyFilter = CommonProviderFunc.GetExpressionForCompanyWithTransactionBody();
                var transactionHeads = db.TransactionHeader.Where(companyFilter).Where(conditionHead);
                var partners = db.Partners.Where(partnerFilter);
                var headsWithPartners = from h in transactionHeads
                                        join p in partners on h.PartnerId equals p.Id into PartJoin
                                        from subp in PartJoin.DefaultIfEmpty()
                                        select new { Head = h, Partner = subp };

                // Bodies are queried once per header, giving one database round trip for each
                // header found.
                foreach (var record in headsWithPartners)
                {
                    var transactionBodies = db.TransactionBody.Where(bodyFilter);
                    var products = db.Products.Where(productFilter);
                    var query = from b in transactionBodies.Where(body => body.TransactionId == record.Head.Id)
                                join p in products on b.ProductId equals p.Id into prodJoin
                                from subp in prodJoin.DefaultIfEmpty()
                                select new { Body = b, Product = subp };
                    // Only the body rows go into the result; the product from the left join is not
                    // kept.
                    foreach (var item in query)
                    {
                        result.Add(item.Body);
                    }
                }
            }
            return result;
        }
    }
}
