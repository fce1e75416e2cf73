/*
 * Stores image documents attached to a transaction head as database rows, with a copy in an
 * on-disk temp folder named from the row id and the file name. The add methods insert a row
 * through a short-lived context, build the returned ImageModel with the CommonFuncDI mapper, and
 * then set RefrenceId from the head id by hand. GetDocument only builds an unsaved entity, for a
 * caller that adds it to its own context. The read method loads a head's rows newest first and
 * writes missing temp files, and delete removes a row by id.
 */
using CommonLib;
using EntityLayer;
using EntityLayer.TableEntity;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.IO;


namespace DataLayer.DataProvider
{

    public static class TransactionDocumentProvider
    {
        private static string _tempFolder = Path.Combine(Common.CommonInfo.SystemFilePath + "Temp", "ImagesTemp");

        /// <summary>
        /// No Id is assigned here and no temp file is written; the mapped model reflects the record
        /// as it stands after SaveChangesAsync.
        /// </summary>
        public static async Task<ImageModel> AddImageAsync(string sourcePath, string headId)
        {
            string filename = Path.GetFileName(sourcePath);
            byte[] bytes = await File.ReadAllBytesAsync(sourcePath);

            TransactionDocumentEntity record = new TransactionDocumentEntity() { FileName = filename, Data = bytes, CreatedTime = DateTime.Now, TransactionHeadEntityId = headId };

            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                db.TransactionDocument.Add(record);
                await db.SaveChangesAsync();
            }

            ICommonFuncDI mapper = new CommonFuncDI();
            ImageModel model = mapper.Map<ImageModel>(record);
            // RefrenceId is assigned from TransactionHeadEntityId after mapping and overrides
            // whatever the mapper set.
            model.RefrenceId = record.TransactionHeadEntityId;
            return model;
        }
        /// <summary>
        /// Chooses the source by sourcePath. When sourcePath is non-empty, the file is read
        /// synchronously and its name is taken from the path; otherwise dataIn and fileNameIn are
        /// used as given. The partyId argument is stored as TransactionHeadEntityId. The entity
        /// gets a new GUID id but is neither added to db nor saved, so the caller must add it and
        /// call SaveChanges.
        /// </summary>
        public static TransactionDocumentEntity GetDocument(SuperInventoryContext db,string? sourcePath,string partyId,byte[]? dataIn,string fileNameIn)
        {
            byte[] bytes = null;
            string filename;
            if(!string.IsNullOrEmpty(sourcePath))
            {
                filename = Path.GetFileName(sourcePath);
                bytes = File.ReadAllBytes(sourcePath);
            }
            else
            {
                bytes = dataIn;
                filename = fileNameIn;
            }
           

            TransactionDocumentEntity record = new TransactionDocumentEntity() { FileName = filename, Data = bytes, CreatedTime = DateTime.Now, TransactionHeadEntityId = partyId,Id=Guid.NewGuid().ToString() };

            return record;
        }
        public static async Task<ImageModel> AddImageFromBytesAsync(byte[] bytes, string? suggestedFileName, string headId)
        {
            // Only null falls back to a name built from UTC ticks, while CreatedTime still uses
            // local time.
            string filename = suggestedFileName ?? $"image_{DateTime.UtcNow.Ticks}.jpg";

            TransactionDocumentEntity record = new TransactionDocumentEntity { Id=Guid.NewGuid().ToString(),FileName = filename, Data = bytes, CreatedTime = DateTime.Now, TransactionHeadEntityId = headId,};

            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                db.TransactionDocument.Add(record);
                await db.SaveChangesAsync();
            }
            // The temp file is written after the context is disposed, so a disk failure cannot
            // undo the saved row; it only leaves TempFilePath empty.
            record.TempFilePath = SaveTempFile(record);
           
            ICommonFuncDI mapper = new CommonFuncDI();
            ImageModel model= mapper.Map<ImageModel>(record);
            model.RefrenceId = record.TransactionHeadEntityId;
            return model;
          
        }

        public static async Task<List<ImageModel>> GetImagesAsync(string headId)
        {
            List<ImageModel> imageModels = new List<ImageModel>();
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                var query = db.TransactionDocument
                          .Where(x => x.TransactionHeadEntityId == headId)
                          .OrderByDescending(i => i.CreatedTime);

                // Rows come back newest first; if none match, the result is an empty list.
                var documents = await query.ToListAsync();

                foreach (var item in documents)
                {
                    item.TempFilePath = SaveTempFile(item);
                }


                foreach (var item in documents)
                {
                    imageModels.Add(new ImageModel()
                    {
                        CreatedTime = item.CreatedTime,
                        FileName=item.FileName,
                        Data=item.Data,
                        Id=item.Id,
                        RefrenceId=item.TransactionHeadEntityId
                    });
                }
            }

            return imageModels;
        }

        public static async Task DeleteImageAsync(ImageModel record)
        {
            using (SuperInventoryContext db = SuperInventoryContext.GetObject(DatabaseConnection.ConnectionString))
            {
                // The lookup is by primary key; an unknown id leaves the method doing nothing.
                TransactionDocumentEntity? removeEntity = await db.TransactionDocument.FindAsync(record.Id);

                if (removeEntity != null)
                {
                    db.TransactionDocument.Remove(removeEntity);
                    await db.SaveChangesAsync();
                }
            }
        }
        private static string SaveTempFile(TransactionDocumentEntity r)
        {
            try
            {
                string name = r.Id + "_" + r.FileName;
                string diskPath = Path.Combine(_tempFolder, name);
                // An existing file with the same id-prefixed name is kept as it is. Any exception,
                // such as a missing temp folder, returns an empty path instead of propagating.
                if (!File.Exists(diskPath)) File.WriteAllBytes(diskPath, r.Data);
                return diskPath;
            }
            catch { return string.Empty; }
        }
    }
}
