/*
 * Base EF Core context holding the inventory DbSets shared by the SQL Server, SQLite and MySQL
 * contexts. GetObject is the factory that picks one of those subclasses according to the
 * CommonInfo provider flags, and each subclass then adds its own provider in OnConfiguring.
 */
using EntityLayer;
using EntityLayer.TableEntity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data.Common;

namespace DataLayer
{
    public class SuperInventoryContext : DbContext
    {
        /// <summary>
        /// The flags are checked in the order SQL Server, SQLite, MySQL and the first true one
        /// wins; when none is set, a SQL Server context is still returned.
        /// </summary>
        public static SuperInventoryContext GetObject(String connectionString)
        {
            if (Common.CommonInfo.UseSqlServerProvider)
            {
                return new SqlServerInventoryContext(connectionString);
            }
            else if (Common.CommonInfo.UseSqlLiteProvider)
            {
                return new SqlLiteInventoryContext(connectionString);
            }
            else if (Common.CommonInfo.UseMySQLProvider)
            {
                return new MySQLInventoryContext(connectionString);
            }

            return new SqlServerInventoryContext(connectionString);
        }


        /// <summary>
        /// Private, so each provider subclass keeps its own separate connection string field.
        /// </summary>
        private string _connectionString = DatabaseConnection.ConnectionString;

        public SuperInventoryContext() : base() { }
        public SuperInventoryContext(string connectionstring) : base()
        {
            try
            {
                this._connectionString = connectionstring;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        public SuperInventoryContext(DbContextOptions options) : base(options)
        {


        }
        public SuperInventoryContext(DbConnection existingConnection, bool contextOwnsConnection)
        {

        }

        /// <summary>
        /// Each DbSet property adds its entity type to the model that all three provider contexts
        /// share.
        /// </summary>
        public DbSet<UserEntity> Users { get; set; }
        public DbSet<PartnerEntity> Partners { get; set; }
        public DbSet<BarcodeEntity> Barcodes { get; set; }
        public DbSet<ClientEntity> Clients { get; set; }
        public DbSet<ProductEntity> Products { get; set; }
        public DbSet<ProductCodeEntity> ProductCodes { get; set; }
        public DbSet<ProductCategoryEntity> ProductCategories { get; set; }
        public DbSet<ProductSubCategoryEntity> ProductSubCategories { get; set; }
        public DbSet<TransactionBodyEntity> TransactionBody { get; set; }
        public DbSet<TransactionProductCodeEntity> TransactionProductCode { get; set; }
        public DbSet<BalanceSheetEntity> BalanceSheet { get; set; }
        public DbSet<TransactionHeadEntity> TransactionHeader { get; set; }
        public DbSet<CompanyInformationEntity> CompanyInformation { get; set; }
        public DbSet<PartyDocumentEntity> PartyDocument { get; set; }
        public DbSet<TransactionDocumentEntity> TransactionDocument { get; set; }
        public DbSet<AlternateUnitEntity> AlternateUnit { get; set; }
        public DbSet<UnitEntity> Unit { get; set; }
        public DbSet<SentMessageEntity> SentMessage { get; set; }
        public DbSet<BatchNumberEntity> BatchNumbers { get; set; }


        /// <summary>
        /// Empty, so a plain SuperInventoryContext gets its provider only through the options
        /// constructor, while the subclasses configure theirs in their own overrides.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {

        }
    }
}
