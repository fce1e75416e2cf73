/*
 * EF Core context for SQL Server that shares the inventory model from SuperInventoryContext and
 * connects with its stored connection string, which defaults to
 * DatabaseConnection.ConnectionString, unless options were supplied.
 */
using DataLayer;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data.Common;

namespace DataLayer
{
    public class SqlServerInventoryContext : SuperInventoryContext
    {
        private string _connectionString = DatabaseConnection.ConnectionString;

        public SqlServerInventoryContext() : base() { }
        /// <summary>
        /// Replaces the default string; UseSqlServer reads it later, in OnConfiguring.
        /// </summary>
        public SqlServerInventoryContext(string connectionstring) : base()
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

        public SqlServerInventoryContext(DbContextOptions options) : base(options)
        {


        }
        public SqlServerInventoryContext(DbConnection existingConnection, bool contextOwnsConnection)
        {

        }

        /// <summary>
        /// UseSqlServer runs only when the options constructor has not already configured a
        /// provider.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // connect to sql, unless the context was built with its options
            if (!optionsBuilder.IsConfigured)
                optionsBuilder.UseSqlServer(_connectionString);
        }
    }
}
