/*
 * Moves a MySQL schema forward and back through one EF Core migration. Up turns the int identity
 * keys of six existing tables, and several int reference columns, into strings; it renames five
 * columns, adds many nullable or defaulted columns, creates six string-keyed tables, and ties
 * Users, CompanyInformation and Products to new or retyped tables through indexed foreign keys.
 * The steps in Up follow dependency order: keys are retyped first, indexes exist before the
 * constraints that use them, and constraints come last, once both sides exist. Down undoes these
 * steps in reverse, dropping constraints before the tables and indexes they rely on, and then
 * restoring the old names and int types. MigrationBuilder only records the operations; EF Core
 * turns them into SQL for the MySQL provider when the migration is applied or reverted.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using MySql.EntityFrameworkCore.Metadata;

#nullable disable

namespace DataLayer.Migrations.MySql
{
    /// <inheritdoc />
    public partial class AddKeyInClient : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The CompanyInformation primary key changes from an auto-incremented int to
            // varchar(255). OldAnnotation records that the old column used the identity strategy,
            // and the new column carries none, so the provider removes AUTO_INCREMENT along with
            // the type change. From here on the database generates no Id, and every insert must
            // supply one. Existing numbers are converted to their decimal text, so 42 becomes
            // '42'. A bounded varchar is used because MySQL will not key a longtext column without
            // a prefix length.
            migrationBuilder.AlterColumn<string>(
                name: "Id",
                table: "CompanyInformation",
                type: "varchar(255)",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int")
                .OldAnnotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // Partners gets the same int-to-string key conversion. TransactionHeader.PartnerId,
            // retyped further down, becomes longtext rather than varchar(255), and no foreign key
            // in this migration joins the two, so the database does not check that a PartnerId
            // matches a Partners row.
            migrationBuilder.AlterColumn<string>(
                name: "Id",
                table: "Partners",
                type: "varchar(255)",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int")
                .OldAnnotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // The ProdCategory key must be varchar(255) before the foreign key from
            // Products.ProductCategoryEntityId is added at the end of Up, because MySQL requires
            // the referencing and referenced columns to have matching types. Moving this step
            // after the AddForeignKey would make the constraint fail to create.
            migrationBuilder.AlterColumn<string>(
                name: "Id",
                table: "ProdCategory",
                type: "varchar(255)",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int")
                .OldAnnotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // The Products key becomes a string as well. No constraint in this migration points at
            // Products.Id. TransactionBody.ProductId refers to products only by value, as
            // unindexed longtext.
            migrationBuilder.AlterColumn<string>(
                name: "Id",
                table: "Products",
                type: "varchar(255)",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int")
                .OldAnnotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // CategoryId was int NOT NULL with a default of 0, as oldDefaultValue records. It
            // becomes nullable longtext with no default, so new rows that omit it now hold NULL
            // instead of 0, and existing values are converted, 0 becoming '0'. longtext cannot be
            // indexed without a prefix length, so this column gets no index or constraint; the
            // checked link to ProdCategory goes through ProductCategoryEntityId, added later.
            migrationBuilder.AlterColumn<string>(
                name: "CategoryId",
                table: "Products",
                type: "longtext",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int",
                oldDefaultValue: 0);

            // Unit stays NOT NULL while switching from int to longtext, so existing rows keep a
            // value, now in text form (for example 3 becomes '3'). Code that reads Products.Unit
            // has to treat it as a string from this migration on. The old int column had no
            // default to carry over.
            migrationBuilder.AlterColumn<string>(
                name: "Unit",
                table: "Products",
                type: "longtext",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int");

            // The TransactionBody key is converted in the same way as the other five tables,
            // dropping AUTO_INCREMENT. Inserted lines must bring their own string Id from here on.
            migrationBuilder.AlterColumn<string>(
                name: "Id",
                table: "TransactionBody",
                type: "varchar(255)",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int")
                .OldAnnotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // ProductId follows the CategoryId pattern: the old int column had a default of 0, and
            // the new column is nullable longtext with no default. Existing rows keep their number
            // as text, while new rows that leave it out store NULL.
            migrationBuilder.AlterColumn<string>(
                name: "ProductId",
                table: "TransactionBody",
                type: "longtext",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int",
                oldDefaultValue: 0);

            // Unlike ProductId and PartnerId, TransactionId stays NOT NULL, so every
            // TransactionBody row still needs a value. It gets no index or constraint here, even
            // though TransactionHeader.Id, which it would have to match as text, becomes
            // varchar(255) below.
            migrationBuilder.AlterColumn<string>(
                name: "TransactionId",
                table: "TransactionBody",
                type: "longtext",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int");

            // The TransactionHeader key becomes varchar(255) without identity. This is the last of
            // the six primary-key conversions in Up; each one is paired with an AlterColumn back
            // to int identity at the end of Down.
            migrationBuilder.AlterColumn<string>(
                name: "Id",
                table: "TransactionHeader",
                type: "varchar(255)",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "int")
                .OldAnnotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // PartnerId on TransactionHeader becomes nullable longtext with no default, so a
            // header row can now exist without a partner value. Existing values survive as their
            // text form.
            migrationBuilder.AlterColumn<string>(
                name: "PartnerId",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int",
                oldDefaultValue: 0);

            // Partners gets RowIdUserWise by renaming Code instead of adding a column, so existing
            // Code numbers survive under the new name. The other six tables get RowIdUserWise
            // added below, with 0 in every existing row. The Relational:ColumnType annotation
            // passes the unchanged store type to the rename, keeping the column int.
            migrationBuilder.RenameColumn(
                name: "Code",
                table: "Partners",
                newName: "RowIdUserWise")
                .Annotation("Relational:ColumnType", "int");

            // Dealer is renamed to Supplier with its longtext type unchanged, so stored values
            // move across as they are. Down renames it back rather than dropping anything.
            migrationBuilder.RenameColumn(
                name: "Dealer",
                table: "Partners",
                newName: "Supplier")
                .Annotation("Relational:ColumnType", "longtext");

            // The old SellPrice values are kept under the name SellPriceB. SellPriceA is added
            // later as a new nullable column, so after Up every existing product has its previous
            // price in SellPriceB and NULL in SellPriceA.
            migrationBuilder.RenameColumn(
                name: "SellPrice",
                table: "Products",
                newName: "SellPriceB")
                .Annotation("Relational:ColumnType", "decimal(18,2)");

            // TabletsInStrip becomes SellPriceC. The annotation keeps the type at decimal(18,2),
            // so stored numbers carry over as they are under the new name. Down restores the old
            // name with the same type.
            migrationBuilder.RenameColumn(
                name: "TabletsInStrip",
                table: "Products",
                newName: "SellPriceC")
                .Annotation("Relational:ColumnType", "decimal(18,2)");

            // On TransactionBody, Weight comes from renaming StripCount, so existing values are
            // kept. Products gets a separate, brand-new Weight column further down. Down therefore
            // renames this one back but drops the Products one.
            migrationBuilder.RenameColumn(
                name: "StripCount",
                table: "TransactionBody",
                newName: "Weight")
                .Annotation("Relational:ColumnType", "decimal(18,2)");

            // This starts the columns added to CompanyInformation. A nullable column like this one
            // is filled with NULL in every existing row and needs no default; only the NOT NULL
            // additions below carry a defaultValue.
            migrationBuilder.AddColumn<string>(
                name: "UPIId",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TermsAndConditions",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            // longblob holds binary values up to 4 GiB (2^32 − 1 bytes) and maps to a byte[]
            // property. Existing companies get NULL until an image is written.
            migrationBuilder.AddColumn<byte[]>(
                name: "StampLogo",
                table: "CompanyInformation",
                type: "longblob",
                nullable: true);

            // Because RowIdUserWise is NOT NULL, the defaultValue of 0 is what existing rows
            // receive. Every current company therefore starts at 0, and nothing in this migration
            // numbers them.
            migrationBuilder.AddColumn<int>(
                name: "RowIdUserWise",
                table: "CompanyInformation",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "PanCardNumber",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<byte[]>(
                name: "Logo1",
                table: "CompanyInformation",
                type: "longblob",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LicenseNumber",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            // datetime(6) keeps fractional seconds to the microsecond. A .NET DateTime carries
            // 100-nanosecond ticks, so its seventh fractional digit is not kept when stored here.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdatedTime",
                table: "CompanyInformation",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdatedBy",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            // Booleans are stored as tinyint(1). NOT NULL with a default of false puts 0 into
            // every existing row, so no row is left without a value when the column appears.
            migrationBuilder.AddColumn<bool>(
                name: "IsUpdated",
                table: "CompanyInformation",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // IsPrimaryCompany also starts at 0 for every existing company. Nothing in this
            // migration marks any row as 1, and nothing limits how many rows may hold 1.
            migrationBuilder.AddColumn<bool>(
                name: "IsPrimaryCompany",
                table: "CompanyInformation",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "CompanyInformation",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Guid is plain nullable longtext, with no index or uniqueness on it. Existing rows
            // get NULL, and the same pattern repeats on each of the other altered tables.
            migrationBuilder.AddColumn<string>(
                name: "Guid",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "GSPUserName",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "GSPPassword",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedTime",
                table: "CompanyInformation",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            // CompanyId is unindexed longtext without a constraint on every table that receives
            // it. Any link to a company is held by value only and is not checked by the database.
            migrationBuilder.AddColumn<string>(
                name: "CompanyId",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            // Two client columns are added. ClientId is plain longtext with no index.
            // ClientEntityId, on the next step, is the column that gets an index and a foreign key
            // to Clients.Id, so only ClientEntityId is checked against existing clients.
            migrationBuilder.AddColumn<string>(
                name: "ClientId",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            // ClientEntityId is varchar(255) so that its type matches Clients.Id for the foreign
            // key and it is short enough to index. It stays nullable, so existing companies, which
            // get NULL here, satisfy the constraint without any row in Clients.
            migrationBuilder.AddColumn<string>(
                name: "ClientEntityId",
                table: "CompanyInformation",
                type: "varchar(255)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "City",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BankName",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BankIFSCCode",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BankBranch",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BankAccountNumber",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AccountHolderName",
                table: "CompanyInformation",
                type: "longtext",
                nullable: true);

            // This starts the additions to Partners, which receives the same kind of bookkeeping
            // columns as the other tables but no RowIdUserWise, because it already got that column
            // through the rename of Code.
            migrationBuilder.AddColumn<bool>(
                name: "ReceivePay",
                table: "Partners",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Pincode",
                table: "Partners",
                type: "longtext",
                nullable: true);

            // decimal(18,2) stores 18 digits with 2 after the point, so the largest magnitude is
            // 9999999999999999.99. Every money and quantity column added here uses that size, and
            // existing partners get NULL rather than 0.
            migrationBuilder.AddColumn<decimal>(
                name: "OpeningBalance",
                table: "Partners",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LicenseNumber",
                table: "Partners",
                type: "longtext",
                nullable: true);

            // The same eight columns (CreatedBy, CreatedTime, LastUpdatedBy, LastUpdatedTime,
            // IsUpdated, IsDeleted, Guid, CompanyId) are added to each of the seven altered
            // tables. Their types are the same everywhere, and the two flags are NOT NULL with 0
            // in existing rows.
            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdatedTime",
                table: "Partners",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdatedBy",
                table: "Partners",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsUpdated",
                table: "Partners",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // IsDeleted starts as 0 for every existing partner. It is a NOT NULL flag column and
            // removes no rows by itself.
            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "Partners",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Guid",
                table: "Partners",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedTime",
                table: "Partners",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "Partners",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompanyId",
                table: "Partners",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AdhaarNumber",
                table: "Partners",
                type: "longtext",
                nullable: true);

            // ProdCategory receives RowIdUserWise as a new NOT NULL int, unlike Partners, so its
            // existing rows all read 0 rather than any earlier number.
            migrationBuilder.AddColumn<int>(
                name: "RowIdUserWise",
                table: "ProdCategory",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdatedTime",
                table: "ProdCategory",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdatedBy",
                table: "ProdCategory",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsUpdated",
                table: "ProdCategory",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "ProdCategory",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "Guid",
                table: "ProdCategory",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedTime",
                table: "ProdCategory",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "ProdCategory",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompanyId",
                table: "ProdCategory",
                type: "longtext",
                nullable: true);

            // This Weight is a new nullable decimal on Products, unrelated to the TransactionBody
            // Weight renamed from StripCount. Down drops it outright.
            migrationBuilder.AddColumn<decimal>(
                name: "Weight",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SupplierName",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SupplierId",
                table: "Products",
                type: "longtext",
                nullable: true);

            // SubCategoryId is unindexed longtext held by value, while ProductSubCategoryEntityId,
            // added below, is the column tied to ProdSubCategory.Id. The database does not keep
            // the two in step.
            migrationBuilder.AddColumn<string>(
                name: "SubCategoryId",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SizeName",
                table: "Products",
                type: "longtext",
                nullable: true);

            // With SellPriceB and SellPriceC coming from renames, SellPriceA is the only one of
            // the three price columns that starts empty (NULL) for existing products.
            migrationBuilder.AddColumn<decimal>(
                name: "SellPriceA",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SecondUnit",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RowIdUserWise",
                table: "Products",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "RemainingQuantity",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Quantity",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            // ProductType is NOT NULL int, so existing products all get the default 0. Down drops
            // it with its values.
            migrationBuilder.AddColumn<int>(
                name: "ProductType",
                table: "Products",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // The column can be added before ProdSubCategory exists, because the foreign key that
            // uses it is attached only at the end of Up. varchar(255) matches the key type of the
            // target table.
            migrationBuilder.AddColumn<string>(
                name: "ProductSubCategoryEntityId",
                table: "Products",
                type: "varchar(255)",
                nullable: true);

            // This column links to ProdCategory.Id, which was turned into varchar(255) at the top
            // of Up. Every existing product gets NULL here, so the old numeric CategoryId values
            // are not carried into this link.
            migrationBuilder.AddColumn<string>(
                name: "ProductCategoryEntityId",
                table: "Products",
                type: "varchar(255)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Pack",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "MRP",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "MFGDate",
                table: "Products",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdatedTime",
                table: "Products",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdatedBy",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsUpdated",
                table: "Products",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // IsSupplierName is another NOT NULL flag, 0 for existing rows, and it sits beside the
            // SupplierName and SupplierId text columns added above. None of the three is
            // constrained.
            migrationBuilder.AddColumn<bool>(
                name: "IsSupplierName",
                table: "Products",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "Products",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Products get an optional longblob image. TransactionBody gets its own Image column
            // further down, so the two are stored separately.
            migrationBuilder.AddColumn<byte[]>(
                name: "Image",
                table: "Products",
                type: "longblob",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HSNCode",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Guid",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Discount",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedTime",
                table: "Products",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompanyId",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Commission",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            // CESS on Products is a single nullable decimal. TransactionHeader instead gets CESS1
            // and CESS2.
            migrationBuilder.AddColumn<decimal>(
                name: "CESS",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BrandName",
                table: "Products",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "AverageCostPrice",
                table: "Products",
                type: "decimal(18,2)",
                nullable: true);

            // This starts the additions to TransactionBody. Its Unit is nullable longtext, while
            // Products.Unit was converted above to NOT NULL longtext; the two columns are
            // independent.
            migrationBuilder.AddColumn<string>(
                name: "Unit",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SubCategoryId",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "SizeName",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            // Every existing TransactionBody row gets RowIdUserWise 0, as with the other tables
            // that receive the column through AddColumn.
            migrationBuilder.AddColumn<int>(
                name: "RowIdUserWise",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "RequestedQuantity",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ProductName",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ProductCode",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PartnerName",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            // PartnerId added here is nullable longtext, the same type as the retyped
            // TransactionHeader.PartnerId. Neither has an index or constraint, so the database
            // does not keep them consistent with each other.
            migrationBuilder.AddColumn<string>(
                name: "PartnerId",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Pack",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "NetRate",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "MRP",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MFR",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "MFGDate",
                table: "TransactionBody",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdatedTime",
                table: "TransactionBody",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdatedBy",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Labour",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsUpdated",
                table: "TransactionBody",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "TransactionBody",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // The name IsAvergateCostCalculated is used as it stands by both this AddColumn and
            // the matching DropColumn in Down. Renaming it would require changing both, and the
            // model that maps it. Existing rows start at 0.
            migrationBuilder.AddColumn<bool>(
                name: "IsAvergateCostCalculated",
                table: "TransactionBody",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<byte[]>(
                name: "Image",
                table: "TransactionBody",
                type: "longblob",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HSNCode",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Guid",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "GSTTaxSlab",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Free",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "ExpiryDate",
                table: "TransactionBody",
                type: "datetime(6)",
                nullable: true);

            // DiscountType is NOT NULL int with 0 for existing rows. TransactionHeader gets its
            // own DiscountType column with the same type and default.
            migrationBuilder.AddColumn<int>(
                name: "DiscountType",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "Discount",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedTime",
                table: "TransactionBody",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompanyId",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Commission",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            // CategoryId and Category are both unindexed nullable longtext on TransactionBody.
            // They are stored values, not foreign keys.
            migrationBuilder.AddColumn<string>(
                name: "CategoryId",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Category",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CESS",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BrandName",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "BatchNumber",
                table: "TransactionBody",
                type: "longtext",
                nullable: true);

            // AmountWithTax is the last TransactionBody addition. Like the other decimals, it is
            // nullable, so existing lines get NULL instead of a computed value.
            migrationBuilder.AddColumn<decimal>(
                name: "AmountWithTax",
                table: "TransactionBody",
                type: "decimal(18,2)",
                nullable: true);

            // This starts the additions to TransactionHeader, the largest group. String and date
            // columns are nullable, and the int and flag columns are NOT NULL with default 0 or
            // false.
            migrationBuilder.AddColumn<string>(
                name: "VehicleNumber",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "ValidUpto",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "UnitofManufacture",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TransporterId",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Transporter",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "StateCode",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ShippedToName",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ShippedToAddress",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            // SGST, CGST and IGST are each a separate nullable decimal(18,2). None is derived from
            // another in the database, so any totals have to be filled by the application.
            migrationBuilder.AddColumn<decimal>(
                name: "SGST",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            // Every existing TransactionHeader row gets RowIdUserWise 0.
            migrationBuilder.AddColumn<int>(
                name: "RowIdUserWise",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "RoundOff",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReferenceNumber",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "ReceivedAmount",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ProductName",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ProductId",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            // PriceCategory is NOT NULL int. Existing headers get 0, and Down drops it with its
            // values.
            migrationBuilder.AddColumn<int>(
                name: "PriceCategory",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "PlaceOfSupply",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PhoneNumber",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PaymentTransactionId",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PartyName",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PaidTo",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PaidBy",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "OrderDate",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "NameOfReceiver",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdatedTime",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdatedBy",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            // The four header flags added from here (IsWorkOrderCompleted, IsUpdated, IsDeleted,
            // IsCancelledEWayBill) and IsBillOfMaterrialIssued are NOT NULL tinyint(1), all 0 for
            // existing rows.
            migrationBuilder.AddColumn<bool>(
                name: "IsWorkOrderCompleted",
                table: "TransactionHeader",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsUpdated",
                table: "TransactionHeader",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "TransactionHeader",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsCancelledEWayBill",
                table: "TransactionHeader",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsBillOfMaterrialIssued",
                table: "TransactionHeader",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // InvoiceType is NOT NULL int with default 0, placed beside the nullable InvoiceNumber
            // and InvoiceDate.
            migrationBuilder.AddColumn<int>(
                name: "InvoiceType",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "InvoiceNumber",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "InvoiceDate",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "InsurancePercent",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "InsuranceAmount",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "IGST",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Guid",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "GSTNumber",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "EwayBillDate",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "EWayBillNumber",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "Distance",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DispatchFrom",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DiscountType",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<decimal>(
                name: "DiscountOnTotal",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "DateAndTimeOfSupply",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedTime",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompanyId",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            // CancelEwayBillDate is a nullable datetime(6). It is independent of the
            // IsCancelledEWayBill flag, and nothing in the schema keeps the two consistent.
            migrationBuilder.AddColumn<DateTime>(
                name: "CancelEwayBillDate",
                table: "TransactionHeader",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CGST",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CESS2",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CESS1",
                table: "TransactionHeader",
                type: "decimal(18,2)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AdhaarNumber",
                table: "TransactionHeader",
                type: "longtext",
                nullable: true);

            // AccountType is the last TransactionHeader addition and, like the other int columns
            // here, is NOT NULL with 0 in existing rows.
            migrationBuilder.AddColumn<int>(
                name: "AccountType",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // This starts the Users changes. Users had no RowIdUserWise before, so every existing
            // user gets 0.
            migrationBuilder.AddColumn<int>(
                name: "RowIdUserWise",
                table: "Users",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Role is NOT NULL int, so every existing user is given 0 when the column appears.
            migrationBuilder.AddColumn<int>(
                name: "Role",
                table: "Users",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastUpdatedTime",
                table: "Users",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LastUpdatedBy",
                table: "Users",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsUpdated",
                table: "Users",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsDeleted",
                table: "Users",
                type: "tinyint(1)",
                nullable: false,
                defaultValue: false);

            // Users had no Id column before this step. Because the new one is NOT NULL, each
            // existing user row receives the defaultValue given here, so all of them start with
            // the same Id. No primary key or unique index is declared on it in this migration.
            migrationBuilder.AddColumn<string>(
                name: "Id",
                table: "Users",
                type: "varchar(255)",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "Guid",
                table: "Users",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedTime",
                table: "Users",
                type: "datetime(6)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CreatedBy",
                table: "Users",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CompanyId",
                table: "Users",
                type: "longtext",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ClientId",
                table: "Users",
                type: "longtext",
                nullable: true);

            // ClientEntityId on Users is varchar(255) and nullable, matching Clients.Id, and
            // receives both an index and a foreign key below. Existing users get NULL and so
            // satisfy the constraint.
            migrationBuilder.AddColumn<string>(
                name: "ClientEntityId",
                table: "Users",
                type: "varchar(255)",
                nullable: true);

            // Indexes are created before the foreign keys that use them. InnoDB needs an index on
            // a foreign-key column and would otherwise build its own, so naming it here lets Down
            // drop it by this name once the constraint is gone. The index is not unique, so many
            // companies may point to one client.
            migrationBuilder.CreateIndex(
                name: "IX_CompanyInformation_ClientEntityId",
                table: "CompanyInformation",
                column: "ClientEntityId");

            // This is the index behind the Products-to-ProdSubCategory constraint. It has to exist
            // before the AddForeignKey at the end of Up so that the constraint uses it.
            migrationBuilder.CreateIndex(
                name: "IX_Products_ProductSubCategoryEntityId",
                table: "Products",
                column: "ProductSubCategoryEntityId");

            // This is the index behind the Products-to-ProdCategory constraint, non-unique, so any
            // number of products may share a category.
            migrationBuilder.CreateIndex(
                name: "IX_Products_ProductCategoryEntityId",
                table: "Products",
                column: "ProductCategoryEntityId");

            // This is the index behind the Users-to-Clients constraint. Like the other three, it
            // is dropped in Down only after its foreign key.
            migrationBuilder.CreateIndex(
                name: "IX_Users_ClientEntityId",
                table: "Users",
                column: "ClientEntityId");

            // TransactionProductCode has a string key and no identity, so rows can only be
            // inserted with an Id supplied by the caller. TransactionType is NOT NULL without a
            // default, so every insert must also give it; ProductCodeId is unindexed longtext with
            // no constraint to ProductCode.
            migrationBuilder.CreateTable(
                name: "TransactionProductCode",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(255)", nullable: false),
                    ProductCodeId = table.Column<string>(type: "longtext", nullable: true),
                    TransactionType = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key makes Id unique and non-null. Inserting a duplicate string
                    // fails, so whatever creates rows must produce distinct Ids.
                    table.PrimaryKey("PK_TransactionProductCode", x => x.Id);
                });

            // ProductCode is created with a single string key column and nothing else.
            migrationBuilder.CreateTable(
                name: "ProductCode",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(255)", nullable: false)
                },
                constraints: table =>
                {
                    // Its primary key is the only constraint, and no foreign key in this migration
                    // targets it.
                    table.PrimaryKey("PK_ProductCode", x => x.Id);
                });

            // ProdSubCategory holds Id, Name and a CategoryId stored as unindexed longtext. That
            // CategoryId is not tied to ProdCategory by any constraint.
            migrationBuilder.CreateTable(
                name: "ProdSubCategory",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(255)", nullable: false),
                    Name = table.Column<string>(type: "longtext", nullable: true),
                    CategoryId = table.Column<string>(type: "longtext", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key gives ProdSubCategory.Id the unique index that MySQL needs
                    // on a referenced column, which the Products foreign key added below relies
                    // on.
                    table.PrimaryKey("PK_ProdSubCategory", x => x.Id);
                });

            // Clients has only a string Id and is the target of two foreign keys, from Users and
            // from CompanyInformation.
            migrationBuilder.CreateTable(
                name: "Clients",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(255)", nullable: false)
                },
                constraints: table =>
                {
                    // This key is the referenced index for both client constraints. The table must
                    // exist with it before those AddForeignKey steps run.
                    table.PrimaryKey("PK_Clients", x => x.Id);
                });

            // Barcodes holds a string key and an optional datetime(6) creation time. Nothing in
            // the schema links it to Products.
            migrationBuilder.CreateTable(
                name: "Barcodes",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(255)", nullable: false),
                    CreatedTime = table.Column<DateTime>(type: "datetime(6)", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Barcodes", x => x.Id);
                });

            // BalanceSheet has a string key and a CompanyId stored as unindexed longtext, with no
            // constraint to CompanyInformation.
            migrationBuilder.CreateTable(
                name: "BalanceSheet",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(255)", nullable: false),
                    CompanyId = table.Column<string>(type: "longtext", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BalanceSheet", x => x.Id);
                });

            // This constraint is added last, once Clients exists and Users.ClientEntityId and its
            // index are in place. Existing rows already satisfy it because the column was just
            // added as NULL everywhere. No onDelete is passed, so EF Core uses NoAction, which
            // MySQL treats like RESTRICT: a client that is still referenced by a user cannot be
            // deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_Users_Clients_ClientEntityId",
                table: "Users",
                column: "ClientEntityId",
                principalTable: "Clients",
                principalColumn: "Id");

            // ProdSubCategory is new and empty, and ProductSubCategoryEntityId is NULL in every
            // existing product, so the check passes at creation. From then on, a product may hold
            // only NULL or the Id of an existing subcategory.
            migrationBuilder.AddForeignKey(
                name: "FK_Products_ProdSubCategory_ProductSubCategoryEntityId",
                table: "Products",
                column: "ProductSubCategoryEntityId",
                principalTable: "ProdSubCategory",
                principalColumn: "Id");

            // ProdCategory rows now have string keys such as '3', converted from their old ints.
            // Because ProductCategoryEntityId starts as NULL everywhere, products are not linked
            // to them until that column is filled with those strings.
            migrationBuilder.AddForeignKey(
                name: "FK_Products_ProdCategory_ProductCategoryEntityId",
                table: "Products",
                column: "ProductCategoryEntityId",
                principalTable: "ProdCategory",
                principalColumn: "Id");

            // This is the fourth and last constraint. After it, a company's ClientEntityId must be
            // NULL or an existing Clients.Id, and, as with Users, a referenced client cannot be
            // deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_CompanyInformation_Clients_ClientEntityId",
                table: "CompanyInformation",
                column: "ClientEntityId",
                principalTable: "Clients",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down begins with the foreign keys. Clients and ProdSubCategory cannot be dropped
            // while referenced, and InnoDB will not drop an index that a constraint still needs,
            // so these four removals have to come before the table and index drops.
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

            // Dropping the six tables created in Up also discards any rows stored in them; nothing
            // copies that data back into the older schema.
            migrationBuilder.DropTable(
                name: "BalanceSheet");

            migrationBuilder.DropTable(
                name: "Barcodes");

            // Clients can be dropped here only because both constraints pointing at it were
            // removed first.
            migrationBuilder.DropTable(
                name: "Clients");

            migrationBuilder.DropTable(
                name: "ProdSubCategory");

            migrationBuilder.DropTable(
                name: "ProductCode");

            migrationBuilder.DropTable(
                name: "TransactionProductCode");

            // The four indexes go once their constraints are gone, and before the columns they
            // cover are dropped below.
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

            // Users.ClientEntityId is dropped after both its constraint and its index have been
            // removed.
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

            // Dropping Users.Id removes the column added in Up together with any values written to
            // it since.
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

            // Each TransactionHeader column added in Up is dropped here, which loses its data. The
            // retyped PartnerId and Id are handled by AlterColumn at the end instead.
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

            // TransactionBody drops cover only the columns added in Up. Weight is not dropped
            // because it is the renamed StripCount, which is renamed back further down.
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

            migrationBuilder.DropColumn(
                name: "Unit",
                table: "TransactionBody");

            // Products drops cover the added columns. SellPriceB and SellPriceC are left for the
            // renames below, and Unit, CategoryId and Id for the type conversions.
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

            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "Products");

            migrationBuilder.DropColumn(
                name: "SecondUnit",
                table: "Products");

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

            // This Weight is the column that was added to Products, so it is dropped. The
            // TransactionBody Weight survives and becomes StripCount again.
            migrationBuilder.DropColumn(
                name: "Weight",
                table: "Products");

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

            // ProdCategory loses RowIdUserWise because it was added there. Partners keeps its
            // column under the restored name Code.
            migrationBuilder.DropColumn(
                name: "RowIdUserWise",
                table: "ProdCategory");

            // Partners drops only what Up added. Supplier and RowIdUserWise are not dropped here
            // but renamed back further down.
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

            // This starts the CompanyInformation drops. ClientEntityId is among them, and its
            // index and constraint are already gone by this point.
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

            // The renames run after the drops, and each restores the pre-Up name while keeping the
            // stored type and values. Here TransactionBody.Weight becomes StripCount again.
            migrationBuilder.RenameColumn(
                name: "Weight",
                table: "TransactionBody",
                newName: "StripCount")
                .Annotation("Relational:ColumnType", "decimal(18,2)");

            // SellPriceC returns to TabletsInStrip with its decimal(18,2) type unchanged, so
            // values set under either name carry over.
            migrationBuilder.RenameColumn(
                name: "SellPriceC",
                table: "Products",
                newName: "TabletsInStrip")
                .Annotation("Relational:ColumnType", "decimal(18,2)");

            // SellPriceB becomes SellPrice again. SellPriceA was dropped above, so any values only
            // stored there are gone.
            migrationBuilder.RenameColumn(
                name: "SellPriceB",
                table: "Products",
                newName: "SellPrice")
                .Annotation("Relational:ColumnType", "decimal(18,2)");

            migrationBuilder.RenameColumn(
                name: "Supplier",
                table: "Partners",
                newName: "Dealer")
                .Annotation("Relational:ColumnType", "longtext");

            // RowIdUserWise on Partners returns to Code as int, so whatever numbers were stored
            // under the new name become the Code values.
            migrationBuilder.RenameColumn(
                name: "RowIdUserWise",
                table: "Partners",
                newName: "Code")
                .Annotation("Relational:ColumnType", "int");

            // PartnerId goes back to int NOT NULL with a default of 0, which is the column default
            // afterwards. Converting longtext to int expects each stored value to be integer text
            // such as '17'.
            migrationBuilder.AlterColumn<int>(
                name: "PartnerId",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(string),
                oldType: "longtext",
                oldNullable: true);

            // The Annotation puts back the identity strategy that Up removed, so the column
            // becomes AUTO_INCREMENT again. MySQL then numbers new rows above the largest existing
            // value. As with the other key conversions below, this expects every string Id to be
            // integer text.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "TransactionHeader",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // TransactionId returns to int NOT NULL with no default, mirroring the Up step that
            // left it NOT NULL.
            migrationBuilder.AlterColumn<int>(
                name: "TransactionId",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "longtext");

            // ProductId returns to int NOT NULL with default 0, as it was before Up.
            migrationBuilder.AlterColumn<int>(
                name: "ProductId",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(string),
                oldType: "longtext",
                oldNullable: true);

            // The TransactionBody key becomes an int identity again.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "TransactionBody",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // Products.Unit returns to int NOT NULL. The longtext values it held in the meantime
            // are converted as numbers.
            migrationBuilder.AlterColumn<int>(
                name: "Unit",
                table: "Products",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "longtext");

            // CategoryId returns to int NOT NULL with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "CategoryId",
                table: "Products",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(string),
                oldType: "longtext",
                oldNullable: true);

            // The Products key regains AUTO_INCREMENT.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "Products",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // ProdCategory.Id can go back to int only now, after the Products foreign key that
            // pointed at it was dropped at the start of Down, since MySQL will not change the type
            // of a column that a constraint still references.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "ProdCategory",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // The Partners key becomes an int identity again.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "Partners",
                type: "int",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(255)")
                .Annotation("MySQL:ValueGenerationStrategy", MySQLValueGenerationStrategy.IdentityColumn);

            // The last step undoes the first one in Up: CompanyInformation.Id becomes an int
            // identity once more, completing the reverse order.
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
