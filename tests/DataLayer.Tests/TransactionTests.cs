/*
 * Exercises TransactionMandiProvider and BalanceSheetProvider on the SQLite database from
 * SqliteTest. Save builds a transaction head with its body lines and stores it through
 * AddOrModifyTransaction, which fills in the ids. The queries join heads with partners and lines
 * with products, compute partner balances with search and paging, and replace balance sheet rows
 * per company. The static CommonInfo settings SelectedCompanyId and
 * IsSeparateCustomersForEveryCompany are read by these providers, so tests set them before the
 * calls that depend on them.
 */
using System.ComponentModel;
using Common;
using CommonLib;
using EntityLayer;
using PagingControlProject;
using Xunit;

namespace DataLayer.Tests
{
    /// <summary>
    /// Transactions, partner balances and the balance sheet.
    /// </summary>
    public class TransactionTests : SqliteTest
    {
        private static readonly DateTime Day = new DateTime(2026, 3, 1);

        /// <summary>
        /// Date keeps only the day part while InvoiceDate keeps the time, so heads on one day share
        /// a Date but still order by InvoiceDate. Each line is wrapped with a null second argument,
        /// and the returned head carries the id assigned on save.
        /// </summary>
        private static TransactionHeadEntity Save(string partnerId, TransactionType type, decimal total, DateTime date,
            TransactionType reference = TransactionType.Sale, string companyId = null, params TransactionBodyEntity[] lines)
        {
            var head = new TransactionHeadEntity
            {
                PartnerId = partnerId, TransactionType = type, ReferenceTransactionType = reference, TotalPrice = total,
                Date = date.Date, InvoiceDate = date, CompanyId = companyId
            };
            Assert.True(TransactionMandiProvider.AddOrModifyTransaction(head, lines.Select(l => new TransactionMandiBodyListEntity(l, null)).ToList()));
            return head;
        }

        /// <summary>
        /// Column defaults to Date and search text to empty; a null direction is passed through
        /// unchanged.
        /// </summary>
        private static SortData Sort(ListSortDirection? direction, string column = "Date", string search = "")
        {
            return new SortData { ListSortDirection = direction, ColumnName = column, SearchText = search };
        }

        [Fact]
        public void Transactions_SaveNewAndEditedHeadsAndLines_ListLinesWithProducts()
        {
            // Only rice exists as a product, so the salt line gets no Product when listed.
            DatabaseConnection.Add(new ProductEntity { Id = "rice" });
            var kept = new TransactionBodyEntity { ProductId = "rice" };
            var head = Save("p", TransactionType.Sale, 10, Day, lines: new[] { kept, new TransactionBodyEntity { ProductId = "salt" } });
            // Saving assigns the head an id, which is used below to find its lines.
            Assert.False(string.IsNullOrEmpty(head.Id));
            var lines = TransactionMandiProvider.ListBody(b => b.TransactionId == head.Id);
            Assert.Equal(2, lines.Count);
            Assert.Equal("rice", lines.Single(l => l.Body.Id == kept.Id).Product.Id);
            Assert.Null(lines.Single(l => l.Body.Id != kept.Id).Product);

            head.TotalPrice = 20;
            kept.ProductId = "salt";
            var added = new TransactionBodyEntity { ProductId = "rice" };
            // Saving the same head again updates it in place, as the single head with total 20
            // shows. The line list replaces the stored one: the first salt line is gone, kept is
            // updated and added is new.
            Assert.True(TransactionMandiProvider.AddOrModifyTransaction(head,
                new List<TransactionMandiBodyListEntity> { new(kept, null), new(added, null) }));
            Assert.Equal(20, DatabaseConnection.ListTable<TransactionHeadEntity>(h => true).Single().TotalPrice);
            lines = TransactionMandiProvider.ListBody(b => true);
            Assert.Equal(new[] { added.Id, kept.Id }.OrderBy(i => i), lines.Select(l => l.Body.Id).OrderBy(i => i));
            Assert.Equal("salt", lines.Single(l => l.Body.Id == kept.Id).Body.ProductId);
            // GetProducts returns the body rows of heads matching the filter, here the same two
            // lines.
            Assert.Equal(lines.Select(l => l.Body.Id).OrderBy(i => i), TransactionMandiProvider.GetProducts(h => h.Id == head.Id).Select(b => b.Id).OrderBy(i => i));

            // A null head or a null line list is refused.
            Assert.False(TransactionMandiProvider.AddOrModifyTransaction(null, new List<TransactionMandiBodyListEntity>()));
            Assert.False(TransactionMandiProvider.AddOrModifyTransaction(head, null));
        }

        [Fact]
        public void Heads_ByDateAndSortedWithPartners_LastAndTodaysPayment()
        {
            DatabaseConnection.Add(new PartnerEntity { Id = "p", Name = "Anna", Customer = true });
            Save("p", TransactionType.Sale, 50, Day.AddDays(1));
            var early = Save("p", TransactionType.Payment, 10, Day.AddHours(9));
            var late = Save("p", TransactionType.Payment, 20, Day.AddDays(1).AddHours(8));
            var later = Save("p", TransactionType.Payment, 30, Day.AddDays(1).AddHours(18));

            // With no direction the four heads come back as one row per Date in date order: the
            // base day, then the next day.
            Assert.Equal(new[] { Day, Day.AddDays(1) }, TransactionMandiProvider.ListHead(h => true, 0, 10, Sort(null)).Select(e => e.Head.Date));
            var ascending = TransactionMandiProvider.ListHead(h => true, 0, 10, Sort(ListSortDirection.Ascending));
            // Ascending by Date, the 09:00 payment on the base day comes first.
            Assert.Equal(early.Id, ascending.First().Head.Id);
            Assert.All(ascending, e => Assert.Equal("Anna", e.Partner.Name));
            // Descending by InvoiceDate, taking one gives the 18:00 payment.
            Assert.Equal(later.Id, TransactionMandiProvider.ListHead(h => true, 0, 1, Sort(ListSortDirection.Descending, "InvoiceDate")).Single().Head.Id);
            // An unknown column gives an empty list.
            Assert.Empty(TransactionMandiProvider.ListHead(h => true, 0, 10, Sort(ListSortDirection.Ascending, "Colour")));

            // The last payment for the partner is the one with the latest invoice time.
            Assert.Equal(later.Id, TransactionMandiProvider.GetLastPayment("p", null).Single().Head.Id);
            var today = new SortData { FromDate = Day.AddDays(1), ToDate = Day.AddDays(1) };
            // With from and to both set to the next day, only the 08:00 payment of that day is
            // returned, not the later one.
            Assert.Equal(late.Id, TransactionMandiProvider.GetTodayPayment("p", today).Single().Head.Id);
            // A partner without payments gives an empty list.
            Assert.Empty(TransactionMandiProvider.GetLastPayment("nobody", null));
        }

        [Fact]
        public void PartnerBalances_SignsSearchOpeningBalancesAndPaging()
        {
            DatabaseConnection.Add(new PartnerEntity { Id = "anna", Name = "Anna", Customer = true, OpeningBalance = 70 });
            DatabaseConnection.Add(new PartnerEntity { Id = "bob", Name = "Bob", Customer = false });
            DatabaseConnection.Add(new PartnerEntity { Id = "carl", Name = "Carl", Customer = true, OpeningBalance = 50 });
            DatabaseConnection.Add(new PartnerEntity { Id = "dora", Name = "Dora", Customer = true, OpeningBalance = 0 });
            Save("anna", TransactionType.Sale, 500, Day);
            Save("anna", TransactionType.Payment, 200, Day, TransactionType.Sale);
            Save("bob", TransactionType.Purchase, 400, Day);
            Save("bob", TransactionType.Payment, 100, Day, TransactionType.Purchase);

            // The first customer's sale of 500 less its payment of 200 gives 300, without its
            // opening balance of 70. The supplier's purchase of 400 less 100 is also shown as a
            // positive 300. The customer with no transactions shows its opening 50, and the one
            // with zero opening and no transactions is not listed.
            var all = TransactionMandiProvider.ListPartnerTransactions(h => true, "", 0, 10, Sort(null));
            Assert.Equal(new[] { ("Anna", 300m), ("Bob", 300m), ("Carl", 50m) }, all.Select(e => (e.Partner.Name, e.Amount)).OrderBy(e => e.Name));
            // Searching for an matches only the first customer, regardless of case.
            Assert.Equal(new[] { "Anna" }, TransactionMandiProvider.ListPartnerTransactions(h => true, "AN", 0, 10, Sort(null, search: "an")).Select(e => e.Partner.Name));
            // A partner with no transactions is still found by search.
            Assert.Equal(new[] { "Carl" }, TransactionMandiProvider.ListPartnerTransactions(h => true, "carl", 0, 10, Sort(null, search: "carl")).Select(e => e.Partner.Name));
            // Two pages of two concatenate to the unpaged list in the same order, so paging
            // follows that ordering; the second page holds the one remaining row.
            var pages = TransactionMandiProvider.ListPartnerTransactions(h => true, "", 0, 2, Sort(null))
                .Concat(TransactionMandiProvider.ListPartnerTransactions(h => true, "", 2, 2, Sort(null)));
            Assert.Equal(all.Select(e => e.Partner.Name), pages.Select(e => e.Partner.Name));
        }

        [Fact]
        public void BalanceSheet_SavesACompanysSet_ListsBodies_AndRemovesTransactions()
        {
            Assert.True(BalanceSheetProvider.AddOrModifyBalanceSheet(new List<BalanceSheetEntity> { new() { Id = "a", CompanyId = "c1" }, new() { Id = "b", CompanyId = "c1" } }, "c1"));
            Assert.True(BalanceSheetProvider.AddOrModifyBalanceSheet(new List<BalanceSheetEntity> { new() { Id = "x", CompanyId = "c2" } }, "c2"));
            // A second save for c1 replaces c1's set. b, no longer listed, is removed, a is
            // rewritten with company c3 and c is added, while c2's x is untouched.
            Assert.True(BalanceSheetProvider.AddOrModifyBalanceSheet(new List<BalanceSheetEntity> { new() { Id = "a", CompanyId = "c3" }, new() { Id = "c", CompanyId = "c1" } }, "c1"));
            Assert.Equal(new[] { ("a", "c3"), ("c", "c1"), ("x", "c2") }, BalanceSheetProvider.ListBody(b => true).Select(b => (b.Id, b.CompanyId)).OrderBy(b => b.Id));
            // A null list is refused.
            Assert.False(BalanceSheetProvider.AddOrModifyBalanceSheet(null, "c1"));

            // AddOrModifyTransaction takes its company from CommonInfo.SelectedCompanyId, so with
            // c2 selected x is replaced by y.
            CommonInfo.SelectedCompanyId = "c2";
            Assert.True(BalanceSheetProvider.AddOrModifyTransaction(new List<BalanceSheetEntity> { new() { Id = "y", CompanyId = "c2" } }));
            Assert.Equal(new[] { "a", "c", "y" }, BalanceSheetProvider.ListBody(b => true).Select(b => b.Id).OrderBy(i => i));

            var line = new TransactionBodyEntity();
            var first = Save("p", TransactionType.Sale, 1, Day, lines: line);
            var second = Save("p", TransactionType.Sale, 2, Day, lines: new TransactionBodyEntity());
            // Here IsExistBody matches transaction lines by TransactionId.
            Assert.True(BalanceSheetProvider.IsExistBody(b => b.TransactionId == first.Id));
            // Removing the first head also removes its line, while the second head stays.
            Assert.True(BalanceSheetProvider.RemoveTransaction(h => h.Id == first.Id));
            Assert.False(BalanceSheetProvider.IsExistBody(b => b.Id == line.Id));
            Assert.Equal(new[] { second.Id }, DatabaseConnection.ListTable<TransactionHeadEntity>(h => true).Select(h => h.Id));
            // RemoveAllTransaction clears both heads and lines.
            Assert.True(BalanceSheetProvider.RemoveAllTransaction());
            Assert.Empty(DatabaseConnection.ListTable<TransactionHeadEntity>(h => true));
            Assert.Empty(DatabaseConnection.ListTable<TransactionBodyEntity>(b => true));
        }

        [Fact]
        public void CompanyFilter_KeepsTheSelectedAndSharedRows_OnlyWhenCompaniesAreSeparate()
        {
            // Three rounds create one row of each kind for c1, c2 and no company; with a null
            // company the ids are the bare prefixes such as b and n. Every line refers to product
            // pc2, which belongs to c2.
            foreach (var company in new[] { "c1", "c2", null })
            {
                BalanceSheetProvider.AddOrModifyBalanceSheet(new List<BalanceSheetEntity> { new() { Id = "b" + company, CompanyId = company } }, company);
                DatabaseConnection.Add(new ProductEntity { Id = "p" + company, CompanyId = company });
                DatabaseConnection.Add(new PartnerEntity { Id = "n" + company, Name = "n" + company, CompanyId = company, Customer = true });
                Save("n" + company, TransactionType.Sale, 1, Day, companyId: company,
                    lines: new TransactionBodyEntity { Id = "l" + company, ProductId = "pc2", CompanyId = company });
            }
            // Before separation is switched on, all three rows of each kind are visible and every
            // line finds pc2.
            Assert.Equal(3, BalanceSheetProvider.ListBody(b => true).Count);
            Assert.Equal(3, TransactionMandiProvider.ListHead(h => true, 0, 10, Sort(ListSortDirection.Ascending)).Count);
            Assert.Equal(3, TransactionMandiProvider.ListBody(b => true).Count(l => l.Product != null));

            // With separate customers and c1 selected, only c1's rows and the rows with no company
            // remain.
            CommonInfo.IsSeparateCustomersForEveryCompany = true;
            CommonInfo.SelectedCompanyId = "c1";
            Assert.Equal(new[] { "b", "bc1" }, BalanceSheetProvider.ListBody(b => true).Select(b => b.Id).OrderBy(i => i));
            var heads = TransactionMandiProvider.ListHead(h => true, 0, 10, Sort(ListSortDirection.Ascending));
            Assert.Equal(new[] { "n", "nc1" }, heads.Select(h => h.Partner.Id).OrderBy(i => i));
            var lines = TransactionMandiProvider.ListBody(b => true);
            Assert.Equal(new[] { "l", "lc1" }, lines.Select(l => l.Body.Id).OrderBy(i => i));
            // pc2 belongs to c2, so it is filtered out and no line gets a Product.
            Assert.All(lines, l => Assert.Null(l.Product));
            // Partner balances follow the same company filter.
            Assert.Equal(new[] { "n", "nc1" }, TransactionMandiProvider.ListPartnerTransactions(h => true, "", 0, 10, Sort(null)).Select(e => e.Partner.Id).OrderBy(i => i));
        }
    }
}
