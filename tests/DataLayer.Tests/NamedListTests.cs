/*
 * The three providers offer the same operations: GetId to find or create by name, GetName, Add,
 * Modify, Remove, a count and a paged List. The first three tests run that sequence once per
 * provider. The last two check the refusal rules and the paging orders across all three. The
 * counts of 2 and the single-row pages assume the tables hold only the rows each test makes.
 */
using System.ComponentModel;
using EntityLayer;
using EntityLayer.TableEntity;
using PagingControlProject;
using Xunit;

namespace DataLayer.Tests
{
    /// <summary>
    /// Units, alternate units and product sub-categories: rows found or made by name.
    /// </summary>
    public class NamedListTests : SqliteTest
    {
        /// <summary>
        /// Sorts by Name unless another column is given; a null direction is passed through as it
        /// is.
        /// </summary>
        private static SortData Sort(ListSortDirection? direction, string column = "Name")
        {
            return new SortData { ListSortDirection = direction, ColumnName = column };
        }

        [Fact]
        public void Units_GetOrCreateByName_AddModifyRemoveListCountAndPage()
        {
            // The first call creates "kg"; the repeated call must return the same id.
            string kg = UnitProvider.GetId("kg");
            Assert.Equal(kg, UnitProvider.GetId("kg"));
            Assert.Equal("kg", UnitProvider.GetName(kg));

            // Add is given a null Id and still succeeds.
            var litre = new UnitEntity { Id = null, Name = "litre" };
            Assert.True(UnitProvider.Add(litre));
            litre.Name = "l";
            Assert.True(UnitProvider.Modify(litre));
            Assert.Equal("l", UnitProvider.GetName(litre.Id));
            // Two rows, "kg" and "litre" (now "l"), are counted; null is passed as the second
            // argument.
            Assert.Equal(2, UnitProvider.GetTotalProductsCategoryCount(u => true, null));
            // A page of one row sorted descending by Name: "l" sorts after "kg", so "l" comes
            // first.
            Assert.Equal("l", UnitProvider.List(u => true, 0, 1, Sort(ListSortDirection.Descending)).Single().Name);

            Assert.True(UnitProvider.Remove(litre));
            // The one-argument List returns every match unpaged, and only "kg" is left.
            Assert.Equal(new[] { "kg" }, UnitProvider.List(u => true).Select(u => u.Name));
        }

        [Fact]
        public void AlternateUnits_GetOrCreateByName_AddModifyRemoveListCountAndPage()
        {
            string dozen = AlternateUnitProvider.GetId("dozen");
            Assert.Equal(dozen, AlternateUnitProvider.GetId("dozen"));
            Assert.Equal("dozen", AlternateUnitProvider.GetName(dozen));

            // An empty-string Id is accepted by Add as well.
            var pair = new AlternateUnitEntity { Id = "", Name = "pair", ParentUnitId = "piece" };
            Assert.True(AlternateUnitProvider.Add(pair));
            pair.Name = "couple";
            Assert.True(AlternateUnitProvider.Modify(pair));
            Assert.Equal(2, AlternateUnitProvider.GetTotalProductsCategoryCount(u => true, null));
            var page = AlternateUnitProvider.List(u => true, 0, 1, Sort(ListSortDirection.Ascending)).Single();
            // Ascending, "couple" comes before "dozen", and ParentUnitId "piece" survives the
            // rename.
            Assert.Equal(("couple", "piece"), (page.Name, page.ParentUnitId));

            Assert.True(AlternateUnitProvider.Remove(pair));
            Assert.Equal(new[] { "dozen" }, AlternateUnitProvider.List(u => true).Select(u => u.Name));
        }

        [Fact]
        public void SubCategories_GetOrCreateByName_AddModifyRemoveListCountAndPage()
        {
            string rice = ProductSubCategoryProvider.GetId("rice");
            Assert.Equal(rice, ProductSubCategoryProvider.GetId("rice"));
            Assert.Equal("rice", ProductSubCategoryProvider.GetName(rice));

            var wheat = new ProductSubCategoryEntity { Id = null, Name = "wheat", CategoryId = "grain" };
            Assert.True(ProductSubCategoryProvider.Add(wheat));
            wheat.Name = "barley";
            Assert.True(ProductSubCategoryProvider.Modify(wheat));
            Assert.Equal(2, ProductSubCategoryProvider.GetTotalProductsCategoryCount(c => true, null));
            // Ascending, "barley" comes before "rice".
            Assert.Equal("barley", ProductSubCategoryProvider.List(c => true, 0, 1, Sort(ListSortDirection.Ascending)).Single().Name);

            Assert.True(ProductSubCategoryProvider.Remove(wheat));
            Assert.Equal(new[] { "rice" }, ProductSubCategoryProvider.List(c => true).Select(c => c.Name));
        }

        [Fact]
        public void NameRules_RefuseNullBlankTakenAndUnknown()
        {
            string kg = UnitProvider.GetId("kg");
            string dozen = AlternateUnitProvider.GetId("dozen");
            string rice = ProductSubCategoryProvider.GetId("rice");
            // A second name per provider gives Modify a name held by another row.
            UnitProvider.GetId("g");
            AlternateUnitProvider.GetId("pair");
            ProductSubCategoryProvider.GetId("wheat");

            // A blank, empty or null name gives a null id.
            Assert.Null(UnitProvider.GetId(" "));
            Assert.Null(AlternateUnitProvider.GetId(""));
            Assert.Null(ProductSubCategoryProvider.GetId(null));

            // Modify refuses a null entity, a blank name, or a name that another row holds.
            Assert.False(UnitProvider.Modify(null));
            Assert.False(UnitProvider.Modify(new UnitEntity { Id = kg, Name = " " }));
            Assert.False(UnitProvider.Modify(new UnitEntity { Id = kg, Name = "g" }));
            // Renaming "kg" to its own name succeeds, so the name-clash check leaves out the row
            // being changed.
            Assert.True(UnitProvider.Modify(new UnitEntity { Id = kg, Name = "kg" }));
            Assert.False(AlternateUnitProvider.Modify(null));
            Assert.False(AlternateUnitProvider.Modify(new AlternateUnitEntity { Id = dozen, Name = "" }));
            Assert.False(AlternateUnitProvider.Modify(new AlternateUnitEntity { Id = dozen, Name = "pair" }));
            Assert.False(ProductSubCategoryProvider.Modify(null));
            Assert.False(ProductSubCategoryProvider.Modify(new ProductSubCategoryEntity { Id = rice, Name = "\t" }));
            Assert.False(ProductSubCategoryProvider.Modify(new ProductSubCategoryEntity { Id = rice, Name = "wheat" }));

            // Remove refuses a null entity and an id that matches no row.
            Assert.False(UnitProvider.Remove(null));
            Assert.False(UnitProvider.Remove(new UnitEntity { Id = "unknown" }));
            Assert.False(AlternateUnitProvider.Remove(new AlternateUnitEntity { Id = "unknown" }));
            Assert.False(ProductSubCategoryProvider.Remove(new ProductSubCategoryEntity { Id = "unknown" }));

            Assert.Null(UnitProvider.GetName("unknown"));
            Assert.Null(AlternateUnitProvider.GetName("unknown"));
            Assert.Null(ProductSubCategoryProvider.GetName("unknown"));
        }

        [Fact]
        public void Paging_NoDirectionAscendingDescendingByTheAskedColumn_AndUnknownColumnGivesNothing()
        {
            // CategoryId runs opposite to Name ("a" has "2", "b" has "1"), so the first row shows
            // which column was sorted.
            ProductSubCategoryProvider.Add(new ProductSubCategoryEntity { Name = "a", CategoryId = "2" });
            ProductSubCategoryProvider.Add(new ProductSubCategoryEntity { Name = "b", CategoryId = "1" });
            UnitProvider.GetId("a");
            UnitProvider.GetId("b");
            AlternateUnitProvider.GetId("a");
            AlternateUnitProvider.GetId("b");

            // Null sortData applies no sorting, and both rows come back.
            Assert.Equal(2, ProductSubCategoryProvider.List(c => true, 0, 5, null).Count);
            // With a null direction the rows are still paged: skipping 1 of 2 leaves one.
            Assert.Single(ProductSubCategoryProvider.List(c => true, 1, 5, Sort(null)));
            // Descending by CategoryId puts "2" first, which is "a"; ascending puts "1" first,
            // which is "b".
            Assert.Equal("a", ProductSubCategoryProvider.List(c => true, 0, 1, Sort(ListSortDirection.Descending, "CategoryId")).Single().Name);
            Assert.Equal("b", ProductSubCategoryProvider.List(c => true, 0, 1, Sort(ListSortDirection.Ascending, "CategoryId")).Single().Name);
            Assert.Equal("b", ProductSubCategoryProvider.List(c => true, 0, 1, Sort(ListSortDirection.Descending)).Single().Name);
            // An unknown column gives an empty list rather than an exception.
            Assert.Empty(ProductSubCategoryProvider.List(c => true, 0, 5, Sort(ListSortDirection.Ascending, "Colour")));

            Assert.Equal(2, UnitProvider.List(u => true, 0, 5, null).Count);
            Assert.Equal("a", UnitProvider.List(u => true, 0, 1, Sort(ListSortDirection.Ascending)).Single().Name);
            Assert.Empty(UnitProvider.List(u => true, 0, 5, Sort(ListSortDirection.Ascending, "Colour")));
            Assert.Equal(2, AlternateUnitProvider.List(u => true, 0, 5, null).Count);
            Assert.Equal("b", AlternateUnitProvider.List(u => true, 0, 1, Sort(ListSortDirection.Descending)).Single().Name);
            Assert.Empty(AlternateUnitProvider.List(u => true, 0, 5, Sort(ListSortDirection.Descending, "Colour")));
        }
    }
}
