/*
 * Extension method that records an EF Core migration as applied without running it. It inserts a
 * row into the migrations history table when no applied id equals the name or starts with the name
 * plus an underscore, for example "Init" or "Init_x", using the context assembly's version as
 * ProductVersion.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using System.Linq;
using System.Reflection;



namespace DataLayer
{
    public static class MigrationHelper
    {
        public static void SkipMigrationIfNeeded(
            this DbContext context,
            string migrationName)
        {
            var applied = context.GetService<IHistoryRepository>().GetAppliedMigrations();

            if (applied.FirstOrDefault(m => m.MigrationId == migrationName || m.MigrationId.StartsWith(migrationName + "_")) == null)
            {
                var version = typeof(SuperInventoryContext).Assembly.GetName().Version.ToString() ?? "6.0.0";
                // Not applied → mark as applied without running it
                var insertSql = @"
                INSERT INTO __EFMigrationsHistory (MigrationId, ProductVersion)
                VALUES ({0}, {1});";

                // ExecuteSqlRaw sends {0} and {1} as parameters, so the name and version are never
                // spliced into the SQL text.
                context.Database.ExecuteSqlRaw(insertSql, migrationName, version);

                Console.WriteLine($"[EF] Skipped migration by faking history: {migrationName}");
            }
        }
    }
}
