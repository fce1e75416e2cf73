/*
 * Exercises the stock providers against the SQLite database that SqliteTest provides. Barcodes,
 * batch numbers, product codes and sent messages each go through add, modify, list, paging and
 * removal. Stock state is built by writing product code transaction rows through Moves, and the
 * unsold, sold and type-filtered queries are checked against them. Ids sorts results so that
 * checks do not depend on the order a provider returns rows in. Paged checks use ById or a
 * creation-time key so that the order is fixed.
 */
using System.ComponentModel;
using CommonLib;
using EntityLayer;
using EntityLayer.TableEntity;
using PagingControlProject;
using Xunit;

namespace DataLayer.Tests
{
    /// <summary>
    /// Barcodes, batch numbers, product codes and sent messages.
    /// </summary>
    public class StockTests : SqliteTest
    {
        /// <summary>
        /// Sorts by Id descending, so a first page of two taken from n1 to n3 is n3, n2.
        /// </summary>
        private static readonly SortData ById = new SortData { ListSortDirection = ListSortDirection.Descending, ColumnName = "Id" };

        /// <summary>
        /// Writes one TransactionProductCodeEntity for each given type, in order, for the code id;
        /// the sold, unsold and type-filtered results below follow from these rows.
        /// </summary>
        private static void Moves(string codeId, params TransactionType[] types)
        {
            foreach (var type in types)
                Assert.True(DatabaseConnection.Add(new TransactionProductCodeEntity { ProductCodeId = codeId, TransactionType = type }));
        }

        private static string[] Ids<T>(IEnumerable<T> rows, Func<T, string> id)
        {
            return rows.Select(id).OrderBy(i => i).ToArray();
        }

        [Fact]
        public void Barcodes_AddModifyRemoveRemoveAllListCountAndOrderedPages()
        {
            var day = new DateTime(2026, 1, 1);
            var late = new BarcodeEntity { Id = "b1", CreatedTime = day.AddDays(2) };
            Assert.True(BarcodeProvider.Add(late));
            Assert.True(BarcodeProvider.Add(new BarcodeEntity { Id = "b2", CreatedTime = day.AddDays(1) }));
            Assert.True(BarcodeProvider.Add(new BarcodeEntity { Id = "b3", CreatedTime = day.AddDays(3) }));
            Assert.False(BarcodeProvider.Add(null));
            // Adding an id that is already stored fails, as does null, so the count below stays
            // three.
            Assert.False(BarcodeProvider.Add(new BarcodeEntity { Id = "b1" }));

            // Moving b1 to the base day puts it before b2 and b3 by creation time.
            late.CreatedTime = day;
            Assert.True(BarcodeProvider.Modify(late));
            Assert.False(BarcodeProvider.Modify(new BarcodeEntity { Id = "unknown" }));
            // Only rows created after the base day pass the filter, ordered by creation time
            // ascending: b2 at day plus one, then b3 at day plus three.
            Assert.Equal(new[] { "b2", "b3" }, BarcodeProvider.List(b => b.CreatedTime > day, b => b.CreatedTime, 0, 5, null).Select(b => b.Id));
            // Skipping one and taking one of b1, b2, b3 in creation order gives b2.
            Assert.Equal(new[] { "b2" }, BarcodeProvider.List(b => true, b => b.CreatedTime, 1, 1, null).Select(b => b.Id));
            Assert.Equal(3, BarcodeProvider.ListCount(b => true));

            // Removing b1 leaves b2 and b3.
            Assert.True(BarcodeProvider.Remove(late));
            Assert.Equal(new[] { "b2", "b3" }, Ids(BarcodeProvider.List(b => true), b => b.Id));
            Assert.True(BarcodeProvider.RemoveAll());
            Assert.Equal(0, BarcodeProvider.ListCount(b => true));
        }

        [Fact]
        public void BatchNumbers_AddModifyRemoveListUnsoldFreeOfATypeAndSortedPages()
        {
            var first = new BatchNumberEntity { Id = "n1", ProductId = "p1" };
            Assert.True(BatchNumberProvider.Add(first));
            Assert.True(BatchNumberProvider.Add(new BatchNumberEntity { Id = "n2", ProductId = "p1" }));
            Assert.True(BatchNumberProvider.Add(new BatchNumberEntity { Id = "n3", ProductId = "p2" }));
            Assert.False(BatchNumberProvider.Add(null));
            // n1 moves from p1 to p2, so p2 then holds n1 and n3.
            first.ProductId = "p2";
            Assert.True(BatchNumberProvider.Modify(first));
            Moves("n2", TransactionType.Purchase, TransactionType.Sales);

            Assert.Equal(new[] { "n1", "n3" }, Ids(BatchNumberProvider.List(b => b.ProductId == "p2"), b => b.Id));
            // Neither n1 nor n3 has any move, so both count as unsold for p2.
            Assert.Equal(new[] { "n1", "n3" }, Ids(BatchNumberProvider.GetUnSoldProductCode(b => true, "p2"), b => b.Id));
            // Passing Sales leaves out n2, which has a Sales move; without a type all three come
            // back.
            Assert.Equal(new[] { "n1", "n3" }, Ids(BatchNumberProvider.GetBatchNumbers(b => true, TransactionType.Sales), b => b.Id));
            Assert.Equal(3, BatchNumberProvider.GetBatchNumbers(b => true).Count);
            Assert.Equal(new[] { "n3", "n2" }, BatchNumberProvider.List(b => true, 0, 2, ById).Select(b => b.Id));

            Assert.True(BatchNumberProvider.Remove(first));
            Assert.True(BatchNumberProvider.RemoveAll());
            Assert.Empty(BatchNumberProvider.List(b => true));
        }

        [Fact]
        public void ProductCodes_AddModifyRemoveListUnsoldSoldFreeOfATypeAndSortedPages()
        {
            var first = new ProductCodeEntity { Id = "c1" };
            Assert.True(ProductCodeProvider.Add(first));
            Assert.True(ProductCodeProvider.Add(new ProductCodeEntity { Id = "c2" }));
            Assert.False(ProductCodeProvider.Add(null));
            Assert.True(ProductCodeProvider.Modify(first));
            // Modifying an id that was never added fails instead of inserting it.
            Assert.False(ProductCodeProvider.Modify(new ProductCodeEntity { Id = "unknown" }));
            Moves("c2", TransactionType.Purchase, TransactionType.Sales);

            // c2 was bought and then sold, so only c1 is unsold and only c2 is sold.
            Assert.Equal(new[] { "c1" }, Ids(ProductCodeProvider.GetUnSoldProductCode(c => true, null), c => c.Id));
            Assert.Equal(new[] { "c2" }, Ids(ProductCodeProvider.GetSoldProductCode(c => true, null), c => c.Id));
            // Leaving out codes with a Sales move keeps only c1.
            Assert.Equal(new[] { "c1" }, Ids(ProductCodeProvider.GetProductCodes(c => true, TransactionType.Sales), c => c.Id));
            Assert.Equal(new[] { "c1", "c2" }, Ids(ProductCodeProvider.GetProductCodes(c => true), c => c.Id));
            Assert.Equal(new[] { "c2" }, ProductCodeProvider.List(c => true, 0, 1, ById).Select(c => c.Id));

            Assert.True(ProductCodeProvider.Remove(first));
            Assert.Equal(new[] { "c2" }, Ids(ProductCodeProvider.List(c => true), c => c.Id));
            Assert.True(ProductCodeProvider.RemoveAll());
            Assert.Empty(ProductCodeProvider.List(c => true));
        }

        [Fact]
        public void StockRules_CountMovesInAndOut()
        {
            foreach (var id in new[] { "none", "bought", "sold", "returned", "moved" })
            {
                ProductCodeProvider.Add(new ProductCodeEntity { Id = id });
                BatchNumberProvider.Add(new BatchNumberEntity { Id = id, ProductId = "p" });
            }
            // This batch number belongs to product q, so the p argument below keeps it out of the
            // result.
            BatchNumberProvider.Add(new BatchNumberEntity { Id = "other", ProductId = "q" });
            Moves("bought", TransactionType.Purchase, TransactionType.Purchase, TransactionType.Sales);
            Moves("sold", TransactionType.Purchase, TransactionType.Sales, TransactionType.SalesPurchase);
            Moves("returned", TransactionType.Purchase, TransactionType.Sales, TransactionType.SalesReturn);
            Moves("moved", TransactionType.OpeningClosing);

            // none has no moves and stays unsold, bought has two purchases against one sale, and
            // returned had its sale returned. sold ends with one purchase against a sale and a
            // SalesPurchase, and moved has only an OpeningClosing move, so neither of these is
            // listed.
            Assert.Equal(new[] { "bought", "none", "returned" }, Ids(BatchNumberProvider.GetUnSoldProductCode(b => true, "p"), b => b.Id));
            Assert.Equal(new[] { "bought", "none", "returned" }, Ids(ProductCodeProvider.GetUnSoldProductCode(c => true, null), c => c.Id));
            // bought and sold both keep a Sales move. returned's SalesReturn takes it off the sold
            // list, and none and moved were never sold.
            Assert.Equal(new[] { "bought", "sold" }, Ids(ProductCodeProvider.GetSoldProductCode(c => true, null), c => c.Id));
        }

        [Fact]
        public void SentMessages_AddModifyRemoveListAndSortedPages()
        {
            var first = new SentMessageEntity { Id = "m1" };
            Assert.True(SentMessageProvider.Add(first));
            Assert.True(SentMessageProvider.Add(new SentMessageEntity { Id = "m2" }));
            Assert.True(SentMessageProvider.Add(new SentMessageEntity { Id = "m3" }));
            Assert.False(SentMessageProvider.Add(null));
            Assert.True(SentMessageProvider.Modify(first));
            Assert.False(SentMessageProvider.Modify(null));

            // Id descending, first two: m3, m2.
            Assert.Equal(new[] { "m3", "m2" }, SentMessageProvider.List(m => true, 0, 2, ById).Select(m => m.Id));
            // Ascending, skipping one and taking one gives m2.
            Assert.Equal(new[] { "m2" }, SentMessageProvider.List(m => true, 1, 1, new SortData { ListSortDirection = ListSortDirection.Ascending, ColumnName = "Id" }).Select(m => m.Id));
            // A column name the entity lacks gives an empty page rather than an exception.
            Assert.Empty(SentMessageProvider.List(m => true, 0, 2, new SortData { ListSortDirection = ListSortDirection.Ascending, ColumnName = "Colour" }));
            // With no sort data all three rows are returned.
            Assert.Equal(3, SentMessageProvider.List(m => true, 0, 5, null).Count);

            Assert.True(SentMessageProvider.Remove(first));
            Assert.Equal(new[] { "m2", "m3" }, Ids(SentMessageProvider.List(m => true), m => m.Id));
            // GetSentMessage applies the filter directly, matching only m2.
            Assert.Equal(new[] { "m2" }, SentMessageProvider.GetSentMessage(m => m.Id == "m2").Select(m => m.Id));
            Assert.True(SentMessageProvider.RemoveAll());
            Assert.Empty(SentMessageProvider.List(m => true));
        }
    }
}
