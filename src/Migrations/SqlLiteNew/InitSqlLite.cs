using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DataLayer.Migrations.SqlLiteNew
{
    /// <inheritdoc />
    public partial class InitSqlLite : Migration
    {
        /// <summary>
        /// Reverting this migration drops every table it created, so all stored data is lost;
        /// nothing is copied or kept.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AlternateUnit");

            migrationBuilder.DropTable(
                name: "BalanceSheet");

            migrationBuilder.DropTable(
                name: "Barcodes");

            migrationBuilder.DropTable(
                name: "CompanyInformation");

            migrationBuilder.DropTable(
                name: "MessageSent");

            migrationBuilder.DropTable(
                name: "PartyDocument");

            migrationBuilder.DropTable(
                name: "ProductCode");

            migrationBuilder.DropTable(
                name: "Products");

            migrationBuilder.DropTable(
                name: "TransactionBody");

            migrationBuilder.DropTable(
                name: "TransactionDocument");

            migrationBuilder.DropTable(
                name: "TransactionProductCode");

            migrationBuilder.DropTable(
                name: "Unit");

            migrationBuilder.DropTable(
                name: "Users");

            // The remaining tables are dropped only after the ones above. Keep this order so that
            // no table is removed while another still refers to it by foreign key.
            migrationBuilder.DropTable(
                name: "Partners");

            migrationBuilder.DropTable(
                name: "ProdSubCategory");

            migrationBuilder.DropTable(
                name: "TransactionHeader");

            // Clients and ProdCategory go last, after Partners and ProdSubCategory, for the same
            // reason.
            migrationBuilder.DropTable(
                name: "Clients");

            migrationBuilder.DropTable(
                name: "ProdCategory");
        }
    }
}
