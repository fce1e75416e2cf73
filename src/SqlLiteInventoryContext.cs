/*
 * EF Core context for SQLite that shares the inventory model from SuperInventoryContext. Unless
 * options were passed in, it builds its connection string from the configured database name and
 * system folder when EF first configures it.
 */
using DataLayer;
using EntityLayer;
using EntityLayer.TableEntity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data.Common;

namespace DataLayer
{
    public class SqlLiteInventoryContext : SuperInventoryContext
    {
        private string _connectionString = DatabaseConnection.ConnectionString;

        public SqlLiteInventoryContext() : base() { }
        public SqlLiteInventoryContext(string connectionstring) : base()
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

        public SqlLiteInventoryContext(DbContextOptions options) : base(options)
        {


        }
        public SqlLiteInventoryContext(DbConnection existingConnection, bool contextOwnsConnection)
        {

        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // connect to sql, unless the context was built with its options
            if (optionsBuilder.IsConfigured)
                return;
            // The connection string comes from CommonInfo's database name and system folder, not
            // from _connectionString.
            var cs = CommonLib.CommonFunc.GetConnectionString(null, Common.CommonInfo.DatabaseName, Common.CommonInfo.SystemFilePath);
            optionsBuilder.UseSqlite(cs);
        }
        /// <summary>
        /// Adds no extra configuration, so the model comes only from the inherited DbSet properties
        /// and EF conventions.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
        }
    }
}
