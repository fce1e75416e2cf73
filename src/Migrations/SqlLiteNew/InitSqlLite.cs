/*
 * Defines the first Entity Framework Core migration for the SQLite inventory database. Up creates
 * nineteen tables, and Down drops those same nineteen. Every table has a non-null TEXT Id as its
 * primary key. No table declares a foreign key, index or default value. CLR types are stored in
 * SQLite's few storage classes: dates and decimals as TEXT, bools and ints as INTEGER, and byte
 * arrays as BLOB. The attributes on the class bind it to SqlLiteInventoryContext and give it the
 * migration id that EF Core uses to order it among other migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DataLayer.Migrations.SqlLiteNew
{
    /// <inheritdoc />
    [DbContext(typeof(SqlLiteInventoryContext))]
    [Migration("20260801000000_InitSqlLite")]
    public partial class InitSqlLite : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id has no default and no generated value in this schema, so every insert must supply
            // a non-null Id. A second row with the same Id fails on the primary key. ParentUnitId
            // is plain nullable TEXT with no foreign key, so SQLite never checks that the
            // referenced row exists.
            migrationBuilder.CreateTable(
                name: "AlternateUnit",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ParentUnitId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Each constraint name is the table name with a PK_ prefix, and every table
                    // here follows that pattern. Later schema changes that drop or replace a key
                    // must refer to it by this exact name.
                    table.PrimaryKey("PK_AlternateUnit", x => x.Id);
                });

            // CompanyId is nullable and unconstrained, like the other CompanyId columns in this
            // migration. A row can therefore belong to no company, or to a company id that matches
            // no row anywhere.
            migrationBuilder.CreateTable(
                name: "BalanceSheet",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CompanyId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BalanceSheet", x => x.Id);
                });

            // CreatedTime is nullable here, unlike the CreatedTime columns on PartyDocument and
            // TransactionDocument. A barcode row can be saved without a timestamp, while those
            // document rows cannot.
            migrationBuilder.CreateTable(
                name: "Barcodes",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedTime = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Barcodes", x => x.Id);
                });

            // ProductId links to Products only by value. Deleting a product leaves its batch
            // numbers in place with the old id.
            migrationBuilder.CreateTable(
                name: "BatchNumbers",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    ProductId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BatchNumbers", x => x.Id);
                });

            // Clients, CompanyInformation, MessageSent, ProdCategory, ProductCode and Users get
            // only an Id column at this point. Any further fields the model needs must come from
            // columns added after this migration.
            migrationBuilder.CreateTable(
                name: "Clients",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Clients", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "CompanyInformation",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CompanyInformation", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "MessageSent",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageSent", x => x.Id);
                });

            // Customer is a non-null bool stored as INTEGER 0 or 1, so every partner row must say
            // which side it is on. OpeningBalance is a nullable decimal stored as TEXT, because
            // SQLite has no decimal type and REAL would round values. Comparisons done in SQL act
            // on that text.
            migrationBuilder.CreateTable(
                name: "Partners",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CompanyId = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Customer = table.Column<bool>(type: "INTEGER", nullable: false),
                    OpeningBalance = table.Column<decimal>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Partners", x => x.Id);
                });

            // Data keeps the uploaded file bytes inline in the row as a BLOB. Each stored document
            // grows the database file by its full size. CreatedTime is required, so an insert
            // without it is rejected.
            migrationBuilder.CreateTable(
                name: "PartyDocument",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    PartnerId = table.Column<string>(type: "TEXT", nullable: true),
                    FileName = table.Column<string>(type: "TEXT", nullable: true),
                    Data = table.Column<byte[]>(type: "BLOB", nullable: true),
                    CreatedTime = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PartyDocument", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "ProdCategory",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProdCategory", x => x.Id);
                });

            // CategoryId points at ProdCategory by value only. A subcategory can outlive its
            // category, or hold a CategoryId that no ProdCategory row has.
            migrationBuilder.CreateTable(
                name: "ProdSubCategory",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CategoryId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProdSubCategory", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "ProductCode",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductCode", x => x.Id);
                });

            // Products carries only Id and CompanyId. BatchNumbers and TransactionBody refer to it
            // through ProductId columns that nothing enforces.
            migrationBuilder.CreateTable(
                name: "Products",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CompanyId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Products", x => x.Id);
                });

            // A body row ties a product to a transaction through TransactionId and ProductId. Both
            // are nullable and unchecked, so orphaned line rows stay behind if a header is
            // removed.
            migrationBuilder.CreateTable(
                name: "TransactionBody",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    TransactionId = table.Column<string>(type: "TEXT", nullable: true),
                    ProductId = table.Column<string>(type: "TEXT", nullable: true),
                    CompanyId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransactionBody", x => x.Id);
                });

            // TransactionHeadEntityId is how a stored file is matched to a transaction. The column
            // has the same nullable, unenforced form as PartyDocument.PartnerId, with the same
            // inline BLOB storage.
            migrationBuilder.CreateTable(
                name: "TransactionDocument",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    TransactionHeadEntityId = table.Column<string>(type: "TEXT", nullable: true),
                    FileName = table.Column<string>(type: "TEXT", nullable: true),
                    Data = table.Column<byte[]>(type: "BLOB", nullable: true),
                    CreatedTime = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransactionDocument", x => x.Id);
                });

            // Date, InvoiceDate, TotalPrice and both type columns are non-null, so each header
            // insert must supply all five. TotalPrice is stored as TEXT for the same exact-decimal
            // reason as OpeningBalance. TransactionType and ReferenceTransactionType are plain
            // INTEGER columns, with no check on which numbers are allowed.
            migrationBuilder.CreateTable(
                name: "TransactionHeader",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CompanyId = table.Column<string>(type: "TEXT", nullable: true),
                    PartnerId = table.Column<string>(type: "TEXT", nullable: true),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    InvoiceDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TransactionType = table.Column<int>(type: "INTEGER", nullable: false),
                    ReferenceTransactionType = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalPrice = table.Column<decimal>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransactionHeader", x => x.Id);
                });

            // TransactionType is a required INTEGER here too, stored the same way as on
            // TransactionHeader.
            migrationBuilder.CreateTable(
                name: "TransactionProductCode",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    ProductCodeId = table.Column<string>(type: "TEXT", nullable: true),
                    TransactionType = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TransactionProductCode", x => x.Id);
                });

            // Unit holds Id and Name. AlternateUnit rows refer to a unit only by the text in
            // ParentUnitId.
            migrationBuilder.CreateTable(
                name: "Unit",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Unit", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Users",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Users", x => x.Id);
                });
        }
        /// <summary>
        /// Down undoes Up by dropping all nineteen tables it created. Every row they hold is lost,
        /// and nothing is copied aside first. If a table is renamed in Up, the matching name must
        /// change here too, or rolling back will fail on a missing table.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The drop order differs from the creation order. Since Up declares no foreign keys,
            // SQLite lets these tables be dropped in any order.
            migrationBuilder.DropTable(
                name: "AlternateUnit");

            migrationBuilder.DropTable(
                name: "BalanceSheet");

            migrationBuilder.DropTable(
                name: "Barcodes");

            migrationBuilder.DropTable(
                name: "BatchNumbers");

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

            // Partners, ProdSubCategory, TransactionHeader, Clients and ProdCategory come last. No
            // constraint in this schema requires that; it would only start to matter once other
            // tables get foreign keys pointing at these.
            migrationBuilder.DropTable(
                name: "Partners");

            migrationBuilder.DropTable(
                name: "ProdSubCategory");

            migrationBuilder.DropTable(
                name: "TransactionHeader");

            migrationBuilder.DropTable(
                name: "Clients");

            // After this drop none of Up's tables remain. The row recording this migration in EF
            // Core's history table is updated by the migrations runner, not by this method.
            migrationBuilder.DropTable(
                name: "ProdCategory");
        }
    }
}
