using Microsoft.EntityFrameworkCore.Migrations;
using MySql.EntityFrameworkCore.Metadata;

#nullable disable

namespace DataLayer.Migrations.MySql
{
    /// <inheritdoc />
    public partial class AddKeyInClient : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys are removed first because MySQL will not drop a referenced table, or an
            // index or column that a foreign key still uses. Changing this order makes the later
            // DropTable and DropIndex calls fail.
            migrationBuilder.DropForeignKey(
                name: "FK_CompanyInformation_Clients_ClientEntityId",
                table: "CompanyInformation");

            migrationBuilder.DropForeignKey(
                name: "FK_Products_ProdCategory_ProductCategoryEntityId",
                table: "Products");

            migrationBuilder.DropForeignKey(
                name: "FK_Products_ProdSubCategory_ProductSubCategoryEntityId",
                table: "Products");

            migrationBuilder.DropForeignKey(
                name: "FK_Users_Clients_ClientEntityId",
                table: "Users");

            // Dropping a table deletes all of its rows. Nothing in this method copies balance
            // sheet, barcode, client, sub-category or product code data anywhere else first.
            migrationBuilder.DropTable(
                name: "BalanceSheet");

            migrationBuilder.DropTable(
                name: "Barcodes");

            // Clients can be dropped only because the two foreign keys pointing at it, from
            // CompanyInformation and Users, were removed above.
            migrationBuilder.DropTable(
                name: "Clients");

            // ProdSubCategory is free to drop once
            // FK_Products_ProdSubCategory_ProductSubCategoryEntityId is gone. ProdCategory itself
            // is kept and is only altered further down.
            migrationBuilder.DropTable(
                name: "ProdSubCategory");

            migrationBuilder.DropTable(
                name: "ProductCode");

            migrationBuilder.DropTable(
                name: "TransactionProductCode");

            // These indexes back the ClientEntityId and category columns dropped below. They are
            // removed after their foreign keys and before their columns.
            migrationBuilder.DropIndex(
                name: "IX_Users_ClientEntityId",
                table: "Users");

            migrationBuilder.DropIndex(
                name: "IX_Products_ProductCategoryEntityId",
                table: "Products");

            migrationBuilder.DropIndex(
                name: "IX_Products_ProductSubCategoryEntityId",
                table: "Products");

            migrationBuilder.DropIndex(
                name: "IX_CompanyInformation_ClientEntityId",
                table: "CompanyInformation");

            // Users loses both ClientEntityId, the foreign key column, and ClientId. Neither value
            // is kept, so a user's link to a client cannot be rebuilt from this schema.
            migrationBuilder.DropColumn(
                name: "ClientEntityId",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "ClientId",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "CreatedTime",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "Users");

            // Users.Id is dropped outright rather than converted back to int, unlike the Id
            // columns of the other tables at the end of this method.
            migrationBuilder.DropColumn(
                name: "Id",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "IsUpdated",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "LastUpdatedBy",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "LastUpdatedTime",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "Role",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "Users");

            // The TransactionHeader drops remove tax totals, e-way bill, invoice, payment and
            // shipping data for every transaction. The data in these columns is lost.
            migrationBuilder.DropColumn(
                name: "AccountType",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "AdhaarNumber",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "CESS1",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "CESS2",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "CGST",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "CancelEwayBillDate",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "CreatedTime",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "DateAndTimeOfSupply",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "DiscountOnTotal",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "DiscountType",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "DispatchFrom",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "Distance",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "EWayBillNumber",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "EwayBillDate",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "GSTNumber",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "IGST",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "InsuranceAmount",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "InsurancePercent",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "InvoiceDate",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "InvoiceNumber",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "InvoiceType",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "IsBillOfMaterrialIssued",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "IsCancelledEWayBill",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "IsUpdated",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "IsWorkOrderCompleted",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "LastUpdatedBy",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "LastUpdatedTime",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "NameOfReceiver",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "OrderDate",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "PaidBy",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "PaidTo",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "PartyName",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "PaymentTransactionId",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "PhoneNumber",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "PlaceOfSupply",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "PriceCategory",
                table: "TransactionHeader");

            // TransactionHeader.ProductId is dropped here. TransactionBody.ProductId is kept and
            // converted to int further down.
            migrationBuilder.DropColumn(
                name: "ProductId",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "ProductName",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "ReceivedAmount",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "ReferenceNumber",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "RoundOff",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "SGST",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "ShippedToAddress",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "ShippedToName",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "StateCode",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "Transporter",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "TransporterId",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "UnitofManufacture",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "ValidUpto",
                table: "TransactionHeader");

            migrationBuilder.DropColumn(
                name: "VehicleNumber",
                table: "TransactionHeader");

            // TransactionBody loses its copied product details such as name, HSN code, batch,
            // dates, prices and tax slab. Only ProductId, TransactionId, Id and the renamed Weight
            // column are reshaped later.
            migrationBuilder.DropColumn(
                name: "AmountWithTax",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "BatchNumber",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "BrandName",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "CESS",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Category",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "CategoryId",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Commission",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "CreatedTime",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Discount",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "DiscountType",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "ExpiryDate",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Free",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "GSTTaxSlab",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "HSNCode",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Image",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "IsAvergateCostCalculated",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "IsUpdated",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Labour",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "LastUpdatedBy",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "LastUpdatedTime",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "MFGDate",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "MFR",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "MRP",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "NetRate",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "Pack",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "PartnerId",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "PartnerName",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "ProductCode",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "ProductName",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "RequestedQuantity",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "SizeName",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "SubCategoryId",
                table: "TransactionBody");

            // TransactionBody.Unit is dropped, while Products.Unit is kept and converted to int
            // below.
            migrationBuilder.DropColumn(
                name: "Unit",
                table: "TransactionBody");

            migrationBuilder.DropColumn(
                name: "AverageCostPrice",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "BrandName",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "CESS",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "Commission",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "CreatedTime",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "Discount",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "HSNCode",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "Image",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "IsSupplierName",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "IsUpdated",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "LastUpdatedBy",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "LastUpdatedTime",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "MFGDate",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "MRP",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "Pack",
                table: "Products");

            // ProductCategoryEntityId and ProductSubCategoryEntityId can be dropped only after
            // their foreign keys and indexes were removed above.
            migrationBuilder.DropColumn(
                name: "ProductCategoryEntityId",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "ProductSubCategoryEntityId",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "ProductType",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "Quantity",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "RemainingQuantity",
                table: "Products");

            // RowIdUserWise is dropped from every table except Partners, where it is renamed to
            // Code instead.
            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "SecondUnit",
                table: "Products");

            // Only SellPriceA is dropped. SellPriceB and SellPriceC are kept and renamed further
            // down.
            migrationBuilder.DropColumn(
                name: "SellPriceA",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "SizeName",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "SubCategoryId",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "SupplierId",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "SupplierName",
                table: "Products");

            // This drops Weight from Products only. The Weight column in TransactionBody is
            // renamed to StripCount below.
            migrationBuilder.DropColumn(
                name: "Weight",
                table: "Products");

            // ProdCategory keeps its table and rows. Only its audit and ownership columns are
            // dropped here, and its Id is converted to int further down.
            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "CreatedTime",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "IsUpdated",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "LastUpdatedBy",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "LastUpdatedTime",
                table: "ProdCategory");

            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "ProdCategory");

            // Partners keeps RowIdUserWise and Supplier; both are renamed below rather than
            // dropped.
            migrationBuilder.DropColumn(
                name: "AdhaarNumber",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "CreatedTime",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "IsUpdated",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "LastUpdatedBy",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "LastUpdatedTime",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "LicenseNumber",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "OpeningBalance",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "Pincode",
                table: "Partners");

            migrationBuilder.DropColumn(
                name: "ReceivePay",
                table: "Partners");

            // CompanyInformation loses its bank, GSP credential, licence, logo, terms and client
            // link columns. Only its Id is converted at the end.
            migrationBuilder.DropColumn(
                name: "AccountHolderName",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "BankAccountNumber",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "BankBranch",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "BankIFSCCode",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "BankName",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "City",
                table: "CompanyInformation");

            // ClientEntityId loses its foreign key and index above before this column drop runs.
            migrationBuilder.DropColumn(
                name: "ClientEntityId",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "ClientId",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "CreatedBy",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "CreatedTime",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "GSPPassword",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "GSPUserName",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "IsDeleted",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "IsPrimaryCompany",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "IsUpdated",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "LastUpdatedBy",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "LastUpdatedTime",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "LicenseNumber",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "Logo1",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "PanCardNumber",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "StampLogo",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "TermsAndConditions",
                table: "CompanyInformation");

            migrationBuilder.DropColumn(
                name: "UPIId",
                table: "CompanyInformation");

            // Renames keep each column's data. Only the name changes, so StripCount now holds
            // whatever values Weight held.
            migrationBuilder.RenameColumn(
                name: "Weight",
                table: "TransactionBody",
                newName: "StripCount");

            // SellPriceC becomes TabletsInStrip, and the next call turns SellPriceB into
            // SellPrice. Both keep their data and their current column type.
            migrationBuilder.RenameColumn(
                name: "SellPriceC",
                table: "Products",
                newName: "TabletsInStrip");

            migrationBuilder.RenameColumn(
                name: "SellPriceB",
                table: "Products",
                newName: "SellPrice");

            // Supplier becomes Dealer with its existing values unchanged.
            migrationBuilder.RenameColumn(
                name: "Supplier",
                table: "Partners",
                newName: "Dealer");

            // Partners.RowIdUserWise becomes Code rather than being dropped as in the other
            // tables.
            migrationBuilder.RenameColumn(
                name: "RowIdUserWise",
                table: "Partners",
                newName: "Code");

            // This goes from nullable longtext to non-null int, with 0 as the column default.
            // Every stored value must read as an integer for the conversion to keep it.
            migrationBuilder.AlterColumn<int>(
                name: "PartnerId",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(string),
                oldType: "longtext",
                oldNullable: true);

            // Id goes from varchar(255) to an auto-incremented int. Every existing Id must already
            // be distinct integer text; otherwise the primary key cannot hold after conversion.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // TransactionId was non-null longtext and has no default here. Each row's text must
            // already be an integer for this change to keep it.
            migrationBuilder.AlterColumn<int>(
                name: "TransactionId",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "longtext");

            // ProductId goes from nullable text to non-null int with default 0, the same pattern
            // as TransactionHeader.PartnerId above.
            migrationBuilder.AlterColumn<int>(
                name: "ProductId",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(string),
                oldType: "longtext",
                oldNullable: true);

            // TransactionBody Id returns to an auto-incremented int. The same rule applies as for
            // the header: existing values must be distinct integer text.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // Products.Unit changes from non-null text to non-null int with no default. Existing
            // unit text must already be numeric.
            migrationBuilder.AlterColumn<int>(
                name: "Unit",
                table: "Products",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "longtext");

            // CategoryId goes from nullable text to non-null int, default 0. No foreign key to
            // ProdCategory is created here.
            migrationBuilder.AlterColumn<int>(
                name: "CategoryId",
                table: "Products",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(string),
                oldType: "longtext",
                oldNullable: true);

            // Products.Id returns to an auto-incremented int. TransactionBody.ProductId, already
            // an int, holds product ids as plain values with no foreign key.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "Products",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // ProdCategory.Id returns to an auto-incremented int, matching the int type given to
            // Products.CategoryId above.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "ProdCategory",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // Partners.Id returns to an auto-incremented int, matching the int type given to
            // TransactionHeader.PartnerId above.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "Partners",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // CompanyInformation.Id is converted last. It has no remaining foreign keys in this
            // method, so its position in the sequence is not constrained by other steps.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "CompanyInformation",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);
        }
    }
}
