/*
 * The constructor switches CommonInfo to MySQL and points DatabaseConnection at the
 * DATALAYER_MYSQL server, so the providers and GetObject both reach that database. One test builds
 * an old int-keyed schema by hand and runs generated migration scripts up and then down, reading
 * column types from information_schema. The other test builds the schema from the model and saves
 * and reads back a unit.
 */
using Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;
using Xunit;

namespace DataLayer.Tests
{
    /// <summary>
    /// The MySQL context on the MariaDB that tests/run.sh starts; migrations run as scripts there.
    /// </summary>
    public class MySqlTests : TestFolder
    {
        /// <summary>
        /// This field initialiser throws when the variable is unset, so every test fails at
        /// construction with this message.
        /// </summary>
        private readonly string connectionString = Environment.GetEnvironmentVariable("DATALAYER_MYSQL")
            ?? throw new InvalidOperationException("DATALAYER_MYSQL is not set: run the tests through tests/run.sh");

        public MySqlTests()
        {
            // UseSqlServerProvider has to stay false, because GetObject picks SQL Server over
            // MySQL when both are set, as SchemaTests shows.
            CommonInfo.UseSqlLiteProvider = false;
            CommonInfo.UseMySQLProvider = true;
            DatabaseConnection.ConnectionString = connectionString;
        }

        private static string ColumnType(DbContext context, string table, string column)
        {
            // SqlQueryRaw<string> reads a single column named Value, which is why DATA_TYPE is
            // aliased. {0} and {1} become parameters. SingleOrDefault gives null for a missing
            // column, and the Assert.Null checks rely on that.
            return context.Database.SqlQueryRaw<string>(
                "SELECT DATA_TYPE AS Value FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = {0} AND COLUMN_NAME = {1}",
                table, column).ToList().SingleOrDefault();
        }

        [Fact]
        public void AddKeyInClient_ScriptGoesUpFromTheOldSchema_AndBackDown()
        {
            using var context = SuperInventoryContext.GetObject(connectionString);
            // EnsureDeleted followed by the creator's Create leaves an empty database with no
            // tables, unlike EnsureCreated.
            context.Database.EnsureDeleted();
            context.GetService<IRelationalDatabaseCreator>().Create();
            context.Database.ExecuteSqlRaw(@"
                CREATE TABLE CompanyInformation (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY);
                CREATE TABLE Partners (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY, Code int NULL, Dealer longtext NULL);
                CREATE TABLE ProdCategory (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY);
                CREATE TABLE Products (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY, CategoryId int NOT NULL DEFAULT 0,
                    Unit int NOT NULL, TabletsInStrip decimal(18,2) NULL, SellPrice decimal(18,2) NULL);
                CREATE TABLE TransactionBody (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY, ProductId int NOT NULL DEFAULT 0,
                    TransactionId int NOT NULL, StripCount decimal(18,2) NULL);
                CREATE TABLE TransactionHeader (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY, PartnerId int NOT NULL DEFAULT 0);
                CREATE TABLE Users (Name longtext NULL);");
            var migrator = context.GetService<IMigrator>();

            // With null as the start, the script covers every migration up to AddKeyInClient; it
            // is run as raw SQL rather than through Migrate.
            context.Database.ExecuteSqlRaw(migrator.GenerateScript(null, "AddKeyInClient"));
            Assert.Equal("varchar", ColumnType(context, "Clients", "Id"));
            Assert.Equal("varchar", ColumnType(context, "Users", "ClientEntityId"));
            Assert.Equal("varchar", ColumnType(context, "TransactionHeader", "Id"));
            // After the up script, Partners has an int RowIdUserWise column.
            Assert.Equal("int", ColumnType(context, "Partners", "RowIdUserWise"));

            // The target "0" scripts every migration down. Clients and Users.ClientEntityId
            // disappear, TransactionHeader.Id is int again, and Partners has an int Code column.
            context.Database.ExecuteSqlRaw(migrator.GenerateScript("AddKeyInClient", "0"));
            Assert.Null(ColumnType(context, "Clients", "Id"));
            Assert.Null(ColumnType(context, "Users", "ClientEntityId"));
            Assert.Equal("int", ColumnType(context, "TransactionHeader", "Id"));
            Assert.Equal("int", ColumnType(context, "Partners", "Code"));
        }

        [Fact]
        public void ProviderCall_ThroughTheMySQLContext_SavesAndReadsBack()
        {
            using (var context = SuperInventoryContext.GetObject(connectionString))
            {
                context.Database.EnsureDeleted();
                // EnsureCreated builds the tables straight from the model, with no migration
                // history.
                context.Database.EnsureCreated();
            }

            string id = UnitProvider.GetId("kg");

            // The second call returns the first id, so GetId finds an existing name instead of
            // adding it again.
            Assert.Equal(id, UnitProvider.GetId("kg"));
            Assert.Equal("kg", UnitProvider.GetName(id));
        }
    }
}
