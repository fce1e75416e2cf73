using DataLayer;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace DataLayer.Migrations.MySql
{
    [DbContext(typeof(MySQLInventoryContext))]
    [Migration("20260801000001_AddKeyInClient")]
    public partial class AddKeyInClient : Migration
    {
        /// <summary>
        /// EF Core creates migrations through reflection, which requires this public parameterless
        /// constructor.
        /// </summary>
        public AddKeyInClient()
        {
            
        }
    }
}
