/*
 * EF Core context for MySQL that reuses the inventory model from SuperInventoryContext and
 * connects with its stored connection string, which defaults to
 * DatabaseConnection.ConnectionString, unless options were passed to the constructor.
 */
using DataLayer;
using EntityLayer;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data.Common;

namespace DataLayer
{
    public class MySQLInventoryContext : SuperInventoryContext
    {
        private string _connectionString = DatabaseConnection.ConnectionString;

        public MySQLInventoryContext() : base() { }
        /// <summary>
        /// Replaces the default string; it is read only later, when OnConfiguring runs.
        /// </summary>
        public MySQLInventoryContext(string connectionstring) : base()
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

        public MySQLInventoryContext(DbContextOptions options) : base(options)
        {


        }
        public MySQLInventoryContext(DbConnection existingConnection, bool contextOwnsConnection)
        {

        }

        /// <summary>
        /// Options supplied through the DbContextOptions constructor take precedence, because
        /// UseMySQL runs only when nothing has configured a provider yet.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // connect to sql, unless the context was built with its options
            if (!optionsBuilder.IsConfigured)
                optionsBuilder.UseMySQL(_connectionString);
        }
    }
}
