/*
 * Links media files found on disk to the media sets of catalogs, product families and items, and
 * stages queued media files to their destinations. LinkMedia indexes every file under the
 * configured base folder by lowercase name without extension. It then loads search targets from
 * database views and walks them catalog by catalog, registering each match through
 * P_Media_AddFile. The file index and target lists are instance state shared by these steps.
 * SetConnection must be called first. StageFile works on its own over CatalogMediaQueue: it copies
 * files, updates Media rows and clears the queue up to a cutoff.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;

namespace SelvaNix
{
    public class CatalogMediaLinker
    {
        /// <summary>
        /// Thrown by the BaseFolder setter when the configured folder does not exist; LinkMedia
        /// catches it like any other error and only logs its message.
        /// </summary>
        public class BaseFolderAccessException : Exception
        {
            public BaseFolderAccessException() : base("Unable to access the base folder.") { }

            public BaseFolderAccessException(string strBaseFolder) : base("Unable to access base folder: " + strBaseFolder) {}

            public BaseFolderAccessException(string strBaseFolder, Exception inner)
                : base("Unable to access base folder: " + strBaseFolder, inner) { }
        }

        /// <summary>
        /// Maps a lowercase file name without extension to every full path under the base folder
        /// with that name, so files differing only by extension or subfolder share one list.
        /// </summary>
        readonly HybridDictionary _files = new HybridDictionary();
        private string _baseFolder = "";
        private List<string> _fileSuffixes;
        /// <summary>
        /// A null list means the next Fill call queries it again, so setting a list to null forces
        /// a refetch.
        /// </summary>
        private List<SearchTarget> _catalogs;
        private List<SearchTarget> _prodFamiles;
        private List<SearchTarget> _items;

        public delegate void LogErrorEvent(string msg);
        /// <summary>
        /// When anything subscribes, errors go only to this event and are not written through
        /// GlobalFunctions.LogError.
        /// </summary>
        public event LogErrorEvent Log;

        /// <summary>
        /// One row from a MediaBaseFileName view: the name to search for, the media set that
        /// receives matches, and whether later entries in the same group are still searched after a
        /// match. ParentId is -1 for catalogs, the catalog id for product families and the product
        /// family id for items.
        /// </summary>
        private class SearchTarget
        {
            public int ParentId { get; set; }
            public int Id { get; set; }
            public int MediaSetId { get; set; }
            public string BaseFileName { get; set; }
            public bool ContinueOnSuccess { get; set; }
        }

        /// <summary>
        /// Must be called before LinkMedia or StageFile, since every query, command and logged
        /// error in this class uses this connection.
        /// </summary>
        public void SetConnection(SqlConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// One queued file to copy from Original to Destination; MediaId lets a failed copy be left
        /// out of the later database update and delete.
        /// </summary>
        private class StagingFilePath
        {
            public string Original { get; set; }
            public string Destination { get; set; }
            public int MediaId { get; set; }
        }

        private SqlConnection _connection;

        private void LogError(int mediaSetId, string errorMessage)
        {
            if (Log != null)
            {
                Log(errorMessage);
                return;
            }
            
            GlobalFunctions.LogError(_connection, 0, mediaSetId, 1, 10082, 0, 0, 0, errorMessage,
                                     "", 0, "", 0, 0);
        }

        /// <summary>
        /// The getter returns the cached folder. The setter ignores the assigned value, reads the
        /// folder from a system parameter, and rebuilds both _files and _fileSuffixes.
        /// </summary>
        private string BaseFolder
        {
            get { return _baseFolder; }
            set
                {
                    _baseFolder = GlobalFunctions.GetSystemParameter(_connection, 5030, 0);
                    // A missing folder throws before _files is cleared, so the index from the
                    // previous call is left as it was.
                    if (!Directory.Exists(_baseFolder))
                    {
                        throw new BaseFolderAccessException(_baseFolder);
                    }

                    _files.Clear();
                    foreach (var file in Directory.GetFiles(_baseFolder, "*.*", SearchOption.AllDirectories))
                    {
                        // Keys are lowercased so later lookups ignore case: A\Shoe.JPG and
                        // B\shoe.png both land in the list under shoe.
                        var baseFileName = Path.GetFileNameWithoutExtension((file)).ToLower();
                        List<string> lstPiles;
                        if (_files.Contains(baseFileName))
                        {
                            lstPiles = _files[baseFileName] as List<string>;
                            if (lstPiles != null) lstPiles.Add(file);
                        }
                        else
                        {
                            lstPiles = new List<string> { file };
                            _files.Add(baseFileName, lstPiles);
                        }
                    }

                    const string strSql = "select FileSuffix from MediaDisplayTypeFileSuffixes";
                    // Every suffix is appended to each base name before lookup. An empty table
                    // yields no suffixes, so FindAndLinkFiles then matches nothing.
                    _fileSuffixes = GlobalFunctions.RetrieveQuery(_connection, strSql).Select(a => a["FileSuffix"].ToString()).ToList();
                }
        }

        /// <summary>
        /// A zero catalogId processes every catalog; a nonzero one processes only that catalog,
        /// narrowed further by a nonzero product family or item id. Every exception, including a
        /// missing base folder, is logged with media set 0 and not rethrown.
        /// </summary>
        public void LinkMedia(int catalogId, int catalogProductFamilyId, int catalogItemId)
        {
            try
            {
                // Clearing _catalogs makes FillCatalog query again; the product family and item
                // lists are reset to null at the end of each catalog pass in LinkMediaSet.
                _catalogs = null;
                // The setter discards the empty string; only the assignment matters, because it
                // triggers the folder scan.
                BaseFolder = ""; // force the property to reload
                LinkMediaSub(catalogId, catalogProductFamilyId, catalogItemId);
            }
            catch (Exception e)
            {
                LogError(0, e.Message);
            }
        }

        private void LinkMediaSub(int catalogId, int catalogProductFamilyId, int catalogItemId)
        {
            // When catalogId is nonzero, this first Fill already loads product families and items
            // filtered by the given ids, and LinkMediaSet uses those filtered lists.
            Fill(catalogId, catalogProductFamilyId, catalogItemId);
            LinkMediaSet();
        }

        private void LinkMediaSet()
        {
            // _catalogs should only contain one catalog if necessary
            var groupedByCatalog = _catalogs.GroupBy(a => a.Id);

            // With catalogId 7 and item 42, the group holds only catalog 7, the Fill below finds
            // both lists already loaded, and the item list holds only item 42. With catalogId 0,
            // the first Fill loaded no families or items, so each pass loads all of them for its
            // catalog.
            foreach (var catalog in groupedByCatalog)
            {
                AddItemMedia(catalog);
                // Skips the catalog query because _catalogs is loaded, and skips families and
                // items when they are still loaded from the first Fill.
                Fill(catalog.Key, 0, 0);

                AddProductFamilies();

                AddItems();

                // just in case the groupBy messes with the order of things, reset the Product Family and item lists to refetch for the next catalog.
                _prodFamiles = null;
                _items = null;
            }

            // Runs the whole catalog list once more as a single group, so this pass stops at the
            // first catalog entry that links a file while its ContinueOnSuccess is false.
            AddItemMedia(_catalogs);
        }

        /// <summary>
        /// Returns true when at least one file was registered. An error is logged against
        /// mediaSetId and the result so far is returned, so matches made before the failure still
        /// count.
        /// </summary>
        private bool FindAndLinkFiles(string baseFileName, int mediaSetId)
        {
            var addedOne = false;
            try
            {
                //clean out any invalid file name chars.
                baseFileName = GlobalFunctions.RemoveInvalidFileNameChars(baseFileName);

                foreach (var strSuffix in _fileSuffixes)
                {
                    // Keys in _files have no extension, so the suffix is part of the name: base
                    // ABC with a suffix such as _thumb looks up abc_thumb, which matches
                    // ABC_Thumb.jpg in any subfolder.
                    var fileToLookFor = string.Format("{0}{1}", baseFileName, strSuffix).ToLower();

                    if (_files.Contains(fileToLookFor))
                    {
                        // The cleaned base name, not the key with its suffix, is what gets stored
                        // with each file.
                        AddItemFiles(baseFileName, mediaSetId, (List<string>) _files[fileToLookFor], ref addedOne);
                    }                    
                }

            }
            catch (Exception e)
            {
                LogError(mediaSetId, e.Message);
            }
            return addedOne;
        }

        /// <summary>
        /// Returns false when any single copy failed; a failure of the cutoff query, the select,
        /// the update or the delete is logged and rethrown.
        /// </summary>
        public bool StageFile()
        {
            var bResult = true;
            try
            {
                var cmd = new SqlCommand("CatalogMediaQueueCutoff", _connection) {CommandType = CommandType.StoredProcedure};
                // Reading the cutoff once bounds all three statements to the same queue rows; rows
                // with a higher CatalogMediaQueueID are left untouched.
                var queueCutoff = GlobalFunctions.GetSqlQueryInt(cmd);

                var sql = new StringBuilder();
                sql.Append("select sf.MediaId, sf.OriginalFilePath, sf.DestinationFilePath ")
                    .Append("from VW_Media_StageFile sf ")
                    .Append("inner join CatalogMediaQueue q on sf.MediaId = q.MediaId ")
                    .AppendFormat("where q.CatalogMediaQueueID <= {0}", queueCutoff);

                var filePathes = GlobalFunctions.RetrieveQuery(_connection, sql.ToString()).Select(a => new StagingFilePath
                {
                    Destination = a["DestinationFilePath"].ToString(),
                    Original = a["OriginalFilePath"].ToString(),
                    MediaId = Convert.ToInt32(a["MediaId"])
                }).ToList();
                var failedMediaIds = new List<int>();

                
                foreach (var local in filePathes)                
                {
                    try
                    {
                        // Throwing here sends a missing source through the same catch as a failed
                        // copy, so it is logged and its media id excluded.
                        if (!File.Exists(local.Original))
                        {
                            throw new Exception(string.Format("File {0} does not exist",local.Original));
                        }
                        // Overwrites any existing file at the destination.
                        File.Copy(local.Original, local.Destination, true);
                    }
                    catch (Exception ex)
                    {
                        LogError(0, ex.Message);
                        bResult = false;
                        failedMediaIds.Add(local.MediaId);
                    }
                }

                //now update the db
                sql = new StringBuilder();
                sql.Append("update Media set WebFileName = sf.NewWebFileName ")
                   .Append("from VW_Media_StageFile sf ")
                   .Append("inner join CatalogMediaQueue q on q.MediaId = sf.MediaId ")
                   .Append("where Media.MediaId = q.MediaId ")
                   .AppendFormat("and q.CatalogMediaQueueID <= {0}", queueCutoff);
                // A media whose copy failed stays queued and unstaged, so the next run tries it again.
                var failedList = string.Join(",", failedMediaIds.Select((id, i) => "@Failed" + i).ToArray());
                // Each failed id becomes a parameter @Failed0, @Failed1 and so on. The function
                // builds a fresh array for each command because a SqlParameter cannot sit in two
                // commands' parameter collections at once.
                Func<SqlParameter[]> failedParameters = () => failedMediaIds.Select((id, i) => new SqlParameter("@Failed" + i, id)).ToArray();
                // With no failures the clause is omitted, since not in () is invalid SQL, and the
                // empty parameter array adds nothing.
                if (failedMediaIds.Count > 0)
                    sql.AppendFormat(" and q.MediaId not in ({0})", failedList);

                var cmdUpdate = new SqlCommand
                {
                    CommandText = sql.ToString(),
                    Connection = _connection,
                    CommandType = CommandType.Text
                };
                cmdUpdate.Parameters.AddRange(failedParameters());

                // The update must run before the delete, because it finds its rows through the
                // join on CatalogMediaQueue.
                cmdUpdate.ExecuteNonQuery();

                //cleanup
                sql = new StringBuilder();
                sql.AppendFormat("delete from CatalogMediaQueue where CatalogMediaQueueID <= {0}", queueCutoff);
                if (failedMediaIds.Count > 0)
                    sql.AppendFormat(" and MediaId not in ({0})", failedList);
                cmdUpdate = new SqlCommand
                {
                    CommandText = sql.ToString(),
                    Connection = _connection,
                    CommandType = CommandType.Text
                };
                cmdUpdate.Parameters.AddRange(failedParameters());

                cmdUpdate.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                LogError(0, e.Message);
                // Unlike LinkMedia, the error is rethrown after logging, so the caller sees it.
                throw;
            }

            return bResult;
        }
        #region Sql Search Procedures
        /// <summary>
        /// Each list is loaded only while it is still null, in catalog, product family, item order;
        /// families and items are never loaded for catalogId 0.
        /// </summary>
        private void Fill(int catalogId, int catalogProductFamilyId, int catalogItemId)
        {
            FillCatalog(catalogId);
            FillProductFamily(catalogId, catalogProductFamilyId);
            FillItem(catalogId, catalogProductFamilyId, catalogItemId);
        }

        private void FillCatalog(int catalogId)
        {
            if (_catalogs != null) return;

            var sql = new StringBuilder();
            sql.Append("select CatalogId, MediaSetId, BaseFileName, ContinueOnSuccess ")
                .Append("from MediaBaseFileNameCatalog_vw ");

            if (catalogId != 0)
                sql.AppendFormat("where CatalogId = {0} ", catalogId);

            // SortOrder fixes the order in which AddItemMedia tries entries, and so which entry
            // can stop a group.
            sql.Append("order by SortOrder");

            _catalogs = GlobalFunctions.RetrieveQuery(_connection, sql.ToString()).Select(a => new SearchTarget
                                                                                                   {
                                                                                                       MediaSetId = Convert.ToInt32(a["MediaSetId"]),
                                                                                                       Id = Convert.ToInt32(a["CatalogId"]),
                                                                                                       ParentId = -1,
                                                                                                       BaseFileName = a["BaseFileName"].ToString(),
                                                                                                       ContinueOnSuccess = Convert.ToBoolean(a["ContinueOnSuccess"])
                                                                                                   }).ToList();
        }

        private void FillProductFamily(int catalogId, int catalogProductFamilyId)
        {
            if (catalogId == 0 || _prodFamiles != null) return;

            var sql = new StringBuilder();
            sql.Append("select CatalogProductFamilyId, MediaSetId, BaseFileName, ContinueOnSuccess ")
                .Append("from MediaBaseFileNameCatalogProductFamily_vw where ");

            // A nonzero product family id takes precedence, and the catalog filter is then
            // dropped.
            if (catalogProductFamilyId != 0)
            {
                sql.AppendFormat(" CatalogProductFamilyId = {0} ", catalogProductFamilyId);
            }
            else
            {
                sql.AppendFormat(" CatalogId = {0} ", catalogId);
            }

            sql.Append("order by SortOrder");

            _prodFamiles = GlobalFunctions.RetrieveQuery(_connection, sql.ToString()).Select(a => new SearchTarget
                                                                                               {
                                                                                                   MediaSetId = Convert.ToInt32(a["MediaSetId"]),
                                                                                                   Id = Convert.ToInt32(a["CatalogProductFamilyId"]),
                                                                                                   ParentId = catalogId,
                                                                                                   BaseFileName = a["BaseFileName"].ToString(),
                                                                                                   ContinueOnSuccess = Convert.ToBoolean(a["ContinueOnSuccess"])
                                                                                               }).ToList();
        }

        private void FillItem(int catalogId, int catalogProductFamilyId, int catalogItemId)
        {
            if (catalogId == 0 || _items != null) return;

            var sql = new StringBuilder();
            sql.Append("select CatalogItemId, CatalogProductFamilyId, MediaSetId, BaseFileName, ContinueOnSuccess ")
                .Append("from MediaBaseFileNameCatalogItem_vw where ");

            // Filter precedence is item, then product family, then catalog: with item 42 and
            // family 9, only item 42's rows are read.
            if (catalogItemId != 0)
            {
                sql.AppendFormat(" CatalogItemId = {0} ", catalogItemId);
            }
            else if (catalogProductFamilyId != 0)
            {
                sql.AppendFormat(" CatalogProductFamilyId = {0} ", catalogProductFamilyId);
            }
            else
            {
                sql.AppendFormat(" CatalogId = {0} ", catalogId);
            }

            sql.Append("order by SortOrder");

            _items = GlobalFunctions.RetrieveQuery(_connection, sql.ToString()).Select(a => new SearchTarget
                                                                                             {
                                                                                                 MediaSetId = Convert.ToInt32(a["MediaSetId"]),
                                                                                                 Id = Convert.ToInt32(a["CatalogItemId"]),
                                                                                                 ParentId = Convert.ToInt32(a["CatalogProductFamilyId"]),
                                                                                                 BaseFileName = a["BaseFileName"].ToString(),
                                                                                                 ContinueOnSuccess = Convert.ToBoolean(a["ContinueOnSuccess"])
                                                                                             }).ToList();
        }
        #endregion

        #region Techy Stuff
        private void AddProductFamilies()
        {
            // Grouping by Id keeps the stop-after-match rule of AddItemMedia within one product
            // family rather than across all of them; AddItems does the same for items.
            var prodFamiles = _prodFamiles.GroupBy(a => a.Id);
            foreach (var prodFamily in prodFamiles)
            {
                AddItemMedia(prodFamily);
            }
        }

        private void AddItems()
        {
            var items = _items.GroupBy(a => a.Id);
            foreach (var item in items)
            {
                AddItemMedia(item);
            }
        }

        /// <summary>
        /// Tries entries in list order. For entries A, B and C where A links a file with
        /// ContinueOnSuccess false, B and C are never searched; were A's flag true, B would be
        /// tried next.
        /// </summary>
        private void AddItemMedia(IEnumerable<SearchTarget> itemMedia)
        {
            // stop searching within the same context after a positive result.
            foreach (var entry in itemMedia)
            {
                var foundAFile = FindAndLinkFiles(entry.BaseFileName, entry.MediaSetId);
                if (foundAFile && !entry.ContinueOnSuccess ) break;
            }
        }

        /// <summary>
        /// Registers every path in the list and sets foundAFile for each one; an empty list leaves
        /// it unchanged.
        /// </summary>
        private void AddItemFiles(string baseFileName, int mediaSetId, IEnumerable<string> fileList, ref bool foundAFile)
        {
            foreach (var strSkuImageFileName in fileList)
            {
                // Paths under the base folder are stored relative to it, matched without regard to
                // case: with base folder D:\Media, D:\Media\Shoes\a.jpg becomes \Shoes\a.jpg,
                // keeping the leading separator.
                var displayTypeFilePath = strSkuImageFileName.StartsWith(BaseFolder, StringComparison.CurrentCultureIgnoreCase)
                                              ? strSkuImageFileName.Substring(BaseFolder.Length)
                                              : strSkuImageFileName;

                // call the sproc to add the file
                var strSprocAddFile = new SqlCommand("P_Media_AddFile", _connection) { CommandType = CommandType.StoredProcedure };
                strSprocAddFile.Parameters.Add(new SqlParameter("@MediaSetID", mediaSetId));
                strSprocAddFile.Parameters.Add(new SqlParameter("@BaseFileName", baseFileName));
                strSprocAddFile.Parameters.Add(new SqlParameter("@Path", displayTypeFilePath));
                strSprocAddFile.ExecuteNonQuery();
                foundAFile = true;
            }
        }
        #endregion
    }
}
