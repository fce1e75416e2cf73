/*
 * Stores image documents for a partner as database rows and mirrors each one to a file in a temp
 * folder on disk. The add methods insert a row with a fresh GUID id through a short-lived context,
 * write the temp file after the context is disposed, and return an ImageModel copy. The read
 * method loads a partner's rows newest first and writes any missing temp files. Delete removes a
 * row by id. Temp file names are built from the row id and the file name, so adds and reads share
 * one disk cache.
 */
using CommonLib;
using EntityLayer;
using EntityLayer.TableEntity;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.IO;


namespace DataLayer.DataProvider
{

    public static class PartyDocumentProvider
    {
        /// <summary>
        /// Built once, when the class is first used. SystemFilePath and "Temp" are joined by plain
        /// concatenation, so SystemFilePath needs its own trailing separator; "ImagesTemp" is then
        /// added as a subfolder. Later changes to SystemFilePath are not picked up.
        /// </summary>
        private static string _tempFolder = Path.Combine(Common.CommonInfo.SystemFilePath + "Temp", "ImagesTemp");

       
        public static async Task<ImageModel> AddImageAsync(string sourcePath, string partyId)
        {
            string filename = Path.GetFileName(sourcePath);
            // The whole file is read before the database is touched, so an unreadable path throws
            // without adding a row.
            byte[] bytes = await File.ReadAllBytesAsync(sourcePath);

            PartyDocumentEntity record = new PartyDocumentEntity() { FileName = filename, Data = bytes, CreatedTime = DateTime.Now, PartnerId = partyId,Id=Guid.NewGuid().ToString() };

            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                db.PartyDocument.Add(record);
                await db.SaveChangesAsync();
            }
            record.TempFilePath = SaveTempFile(record);
            return new ImageModel() { CreatedTime = record.CreatedTime, FileName = record.FileName, Data = record.Data, Id = record.Id, RefrenceId = record.PartnerId };
        }

        public static async Task<ImageModel> AddImageFromBytesAsync(byte[] bytes, string? suggestedFileName,string partyId,string companyId)
        {
            // Only a null name triggers the fallback; an empty string is stored as given. Example:
            // ticks of 638000000000000000 give image_638000000000000000.jpg.
            string filename = suggestedFileName ?? $"image_{DateTime.UtcNow.Ticks}.jpg";

            PartyDocumentEntity record = new PartyDocumentEntity { FileName = filename, Data = bytes, CreatedTime = DateTime.Now, PartnerId = partyId,Id=Guid.NewGuid().ToString() };

            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                db.PartyDocument.Add(record);
                await db.SaveChangesAsync();
            }
            record.TempFilePath = SaveTempFile(record);
            return new ImageModel() { CreatedTime = record.CreatedTime, FileName = record.FileName, Data = record.Data, Id = record.Id, RefrenceId = record.PartnerId };
        }

        public static async Task<List<ImageModel>> GetImagesAsync(string partyId)
        {
            List<ImageModel> imageModels = new List<ImageModel> ();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                var query = db.PartyDocument
                          .Where(x => x.PartnerId == partyId)
                          .OrderByDescending(i => i.CreatedTime);

                var documents = await query.ToListAsync();

                // Temp files are written for every row before mapping. Rows already cached on disk
                // are not rewritten.
                foreach (var item in documents)
                {
                    item.TempFilePath = SaveTempFile(item);
                }

                foreach (var item in documents)
                {
                    imageModels.Add(new ImageModel()
                    {
                        CreatedTime = item.CreatedTime,
                        FileName = item.FileName,
                        Data = item.Data,
                        Id = item.Id,
                        RefrenceId = item.PartnerId
                    });
                }
            }

            return imageModels;
        }

        public static async Task DeleteImageAsync(ImageModel record)
        {
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // If no row has this id, the method does nothing and raises no error.
                PartyDocumentEntity? removeEntity = await db.PartyDocument.FindAsync(record.Id);

                if (removeEntity != null)
                {
                    db.PartyDocument.Remove(removeEntity);
                    await db.SaveChangesAsync();
                }
            }
        }
        private static string SaveTempFile(PartyDocumentEntity r)
        {
            try
            {
                string name = r.Id + "_" + r.FileName;
                string diskPath = Path.Combine(_tempFolder, name);
                // The name starts with the unique row id, so an existing file is taken to hold the
                // same bytes and is not rewritten. Any failure, such as a missing temp folder, is
                // swallowed and yields an empty path.
                if (!File.Exists(diskPath)) File.WriteAllBytes(diskPath, r.Data);
                return diskPath;
            }
            catch { return string.Empty; }
        }
    }
}
