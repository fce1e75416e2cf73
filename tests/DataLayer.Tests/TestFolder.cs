/*
 * Gives each test its own temporary folder and points the shared static settings at a SQLite
 * database there. It can also write a trial and assert that it has not expired. SqliteTest then
 * migrates that database. Test parallelization is turned off for the assembly because every test
 * rewrites the same static CommonInfo and DatabaseConnection values. Dispose clears the SQLite
 * connection pools before it deletes the folder.
 */
using AldavelCommonLib;
using Common;
using CommonLib;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using UnitOfWorkDemo.Infrastructure.Repositories;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataLayer.Tests
{
    /// <summary>
    /// Points the static settings at a new folder of the test's own, and starts there behind the
    /// licence check with the trial that a new installation writes.
    /// </summary>
    public abstract class TestFolder : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test instance a folder of its own.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "datalayer-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        protected TestFolder(bool startTrial = true)
        {
            Directory.CreateDirectory(Folder);
            CommonInfo.SystemFilePath = Folder;
            CommonInfo.DatabaseName = "inventory.db";
            CommonInfo.UseSqlServerProvider = false;
            CommonInfo.UseMySQLProvider = false;
            CommonInfo.UseSqlLiteProvider = true;
            CommonInfo.IsSeparateCustomersForEveryCompany = false;
            CommonInfo.SelectedCompanyId = null;
            // Cleared so that no connection string from an earlier test carries over.
            DatabaseConnection.ConnectionString = null;
            if (startTrial)
            {
                var expire = NewExpire();
                expire.WriteExpireSettings();
                Assert.False(expire.IsExpired(DateTime.Now), "the trial has expired");
            }
        }

        protected static ExpireUsnigFile NewExpire()
        {
            // The key repository passed here holds no key for any key or device.
            return new ExpireUsnigFile(new FileConfig(), new RefusingInventoryKeyRepository(),
                new SheetDetail { SheetId = "sheet", TrialSheetName = "Trial", LicenseSheetName = "License" });
        }

        public void Dispose()
        {
            // Pooled connections can keep the database file open, and an open file would make the
            // recursive delete fail.
            SqliteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }

        private class FileConfig : IFileConfig
        {
        }
    }

    /// <summary>
    /// A SQLite file made by Database.Migrate() (InitSqlLite) in the test's folder.
    /// </summary>
    public abstract class SqliteTest : TestFolder
    {
        protected SqliteTest()
        {
            using (var context = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                context.Database.Migrate();
            }
        }
    }
}
