/*
 * Checks three things: which context GetObject returns for each provider flag; that a SQLite
 * context from GetObject already has every table and that migrating to "0" drops them all; and
 * that SkipMigrationIfNeeded records a migration as applied so that Migrate then runs nothing.
 */
using Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace DataLayer.Tests
{
    public class SchemaTests : SqliteTest
    {
        /// <summary>
        /// Listed in ordinal order to match ListTables. For example, "ProdCategory",
        /// "ProdSubCategory", "ProductCode" follow from 'C' &lt; 'S' &lt; 'u'.
        /// </summary>
        private static readonly string[] Tables =
        {
            "AlternateUnit", "BalanceSheet", "Barcodes", "BatchNumbers", "Clients", "CompanyInformation", "MessageSent",
            "Partners", "PartyDocument", "ProdCategory", "ProdSubCategory", "ProductCode", "Products", "TransactionBody",
            "TransactionDocument", "TransactionHeader", "TransactionProductCode", "Unit", "Users"
        };

        private static List<string> ListTables(DbContext context)
        {
            // Underscore is a LIKE wildcard, so ESCAPE makes '\_\_%' match only names that begin
            // with two literal underscores, which leaves out EF's history table. sqlite_sequence
            // is SQLite's own table for AUTOINCREMENT.
            return context.Database.SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table' AND name NOT LIKE '\\_\\_%' ESCAPE '\\' AND name <> 'sqlite_sequence'")
                .ToList().OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        [Fact]
        public void GetObject_GivesTheContextThatCommonInfoAsksFor()
        {
            // With the flags as the test starts, GetObject gives the SQLite context.
            using (var context = SuperInventoryContext.GetObject(null))
                Assert.IsType<SqlLiteInventoryContext>(context);

            CommonInfo.UseSqlLiteProvider = false;
            CommonInfo.UseMySQLProvider = true;
            using (var context = SuperInventoryContext.GetObject(null))
                Assert.IsType<MySQLInventoryContext>(context);

            // SQL Server wins while MySQL is still true.
            CommonInfo.UseSqlServerProvider = true;
            using (var context = SuperInventoryContext.GetObject(null))
                Assert.IsType<SqlServerInventoryContext>(context);

            // With every flag false, GetObject falls back to SQL Server.
            CommonInfo.UseSqlServerProvider = false;
            CommonInfo.UseMySQLProvider = false;
            using (var context = SuperInventoryContext.GetObject(null))
                Assert.IsType<SqlServerInventoryContext>(context);

            const string given = "Data Source=localhost;Initial Catalog=given";
            // A context built with its own options keeps the given connection string; only the
            // start of the string is compared.
            using (var context = new SqlServerInventoryContext(new DbContextOptionsBuilder<SqlServerInventoryContext>().UseSqlServer(given).Options))
                Assert.StartsWith(given, context.Database.GetConnectionString());
        }

        [Fact]
        public void InitSqlLite_CreatesEveryTable_AndMigratingBackToZeroDropsThem()
        {
            using var context = SuperInventoryContext.GetObject(null);
            Assert.Equal(Tables, ListTables(context));

            // Migrating to "0" runs every migration's Down.
            context.GetService<IMigrator>().Migrate("0");
            Assert.Empty(ListTables(context));
        }

        [Fact]
        public void SkipMigrationIfNeeded_MarksAMigrationAppliedOnce_AndMigrateSkipsIt()
        {
            // The database name is changed before GetObject, so the empty-table check below looks
            // at that database.
            CommonInfo.DatabaseName = "skipped.db";
            using var context = SuperInventoryContext.GetObject(null);
            var history = context.GetService<IHistoryRepository>();
            // The history table must exist before GetAppliedMigrations can read it.
            context.Database.ExecuteSqlRaw(history.GetCreateIfNotExistsScript());
            // Single requires the SQLite context to have exactly one migration.
            string id = context.Database.GetMigrations().Single();

            context.SkipMigrationIfNeeded(id);
            // The second call must not add a second history row.
            context.SkipMigrationIfNeeded(id);

            Assert.Equal(new[] { id }, history.GetAppliedMigrations().Select(m => m.MigrationId));
            // Migrate treats the recorded migration as already applied, so no tables are created.
            context.Database.Migrate();
            Assert.Empty(ListTables(context));
        }
    }
}
