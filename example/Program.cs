// The data layer's example: a SQLite file made by Database.Migrate() in a folder of its own,
// behind the licence check with the trial that a first run writes.
using System.ComponentModel;
using AldavelCommonLib;
using Common;
using CommonLib;
using DataLayer;
using EntityLayer;
using Microsoft.EntityFrameworkCore;
using PagingControlProject;
using UnitOfWorkDemo.Infrastructure.Repositories;

// Set before any context is opened, because GetObject chooses the context type from these
// CommonInfo flags.
CommonInfo.UseSqlLiteProvider = true;
CommonInfo.SystemFilePath = Path.Combine(AppContext.BaseDirectory, "data") + Path.DirectorySeparatorChar;
CommonInfo.DatabaseName = "inventory.db";
// Both the settings file and the database file go into this folder, so it must exist first;
// CreateDirectory does nothing when it is already there.
Directory.CreateDirectory(CommonInfo.SystemFilePath);

var expire = new ExpireUsnigFile(new FileConfig(), new RefusingInventoryKeyRepository(), new SheetDetail());
// The settings are written only when the file is missing, so an existing file is never overwritten
// here.
if (!File.Exists(CommonInfo.SETTING_FILE_PATH))
    expire.WriteExpireSettings();
// When the licence has expired, the program exits with code 1 before any database work.
if (expire.IsExpired(DateTime.Now))
{
    Console.WriteLine("The trial has expired.");
    return 1;
}
Console.WriteLine($"{expire.SoftwareType}: {expire.RemainingDays} days left");

// Migrate creates the SQLite file if needed and applies pending migrations; this has to happen
// before the provider calls below.
using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
    context.Database.Migrate();

string kg = UnitProvider.GetId("kg");
// GetId finds or creates by name, so reruns keep two units. Sorted by Name descending they print
// as "kg, box", because "kg" sorts after "box".
UnitProvider.GetId("box");
Console.WriteLine($"Unit {kg} is named {UnitProvider.GetName(kg)}");
var byName = new SortData { ListSortDirection = ListSortDirection.Descending, ColumnName = "Name" };
Console.WriteLine("Units, by name descending: " + string.Join(", ", UnitProvider.List(u => true, 0, 10, byName).Select(u => u.Name)));

var partner = new PartnerEntity { Id = "shop", Name = "Corner Shop", Customer = true };
// The partner's Id is fixed, so without this check a rerun would try to insert the same key again.
if (!DatabaseConnection.IsExist<PartnerEntity>(p => p.Id == partner.Id))
    DatabaseConnection.Add(partner);
BalanceSheetProvider.RemoveAllTransaction();
TransactionMandiProvider.AddOrModifyTransaction(
    new TransactionHeadEntity { PartnerId = partner.Id, Date = DateTime.Today, InvoiceDate = DateTime.Now, TransactionType = TransactionType.Sale, TotalPrice = 500 },
    new List<TransactionMandiBodyListEntity> { new(new TransactionBodyEntity(), null) });
TransactionMandiProvider.AddOrModifyTransaction(
    new TransactionHeadEntity { PartnerId = partner.Id, Date = DateTime.Today, InvoiceDate = DateTime.Now, TransactionType = TransactionType.Payment, ReferenceTransactionType = TransactionType.Sale, TotalPrice = 200 },
    new List<TransactionMandiBodyListEntity>());
foreach (var balance in TransactionMandiProvider.ListPartnerTransactions(h => true, "", 0, 10, new SortData { SearchText = "" }))
    Console.WriteLine($"{balance.Partner.Name} owes {balance.Amount}");

string hash = EncriptionProvider.ComputeHash("secret", EncriptionProvider.Supported_HA.SHA256, null);
// Confirm is given the same algorithm that produced the hash it checks.
Console.WriteLine($"Password hash {hash} confirms 'secret': {EncriptionProvider.Confirm("secret", hash, EncriptionProvider.Supported_HA.SHA256)}");
return 0;

/// <summary>
/// IFileConfig has no members, so an empty class satisfies it.
/// </summary>
class FileConfig : IFileConfig
{
}
