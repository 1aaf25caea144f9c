/*
 * Imports sale and customer records from XML export files in the configured import directory,
 * oldest write time first. Each file is deserialized into ThunderImportTemplate, its transport
 * version is stored, and its sales and customers go to ThunderImportSales and
 * ThunderImportCustomer through ImportSale and ImportCustomer. A file whose sales carry exactly
 * one POS id is imported whole. Any other file is split into one new file per POS id and per
 * customer number, and each new file goes to backup or error on its own before the original does.
 * Files whose POS is closed or has no open history stay in the directory for a later run.
 */
using WELTEREN.Utility;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Thunder interface Import routine
    /// </summary>
    public class ThunderImport
    {
        # region Private Fields

        /// <summary>
        /// Supplies the import directory, the POS list, the log and the SQL connection used by
        /// every step.
        /// </summary>
        protected ThunderConfig Config;
        /// <summary>
        /// Reset to zero for each file that holds records, and raised once per failed part. After
        /// the loop it therefore describes only the last such file, and Execute returns true only
        /// when it is zero.
        /// </summary>
        private Int32 _errorCount = 0;
        /// <summary>
        /// Optional. When set, it receives the file name and the sales or customers just before
        /// each import call, and it is passed on to both importers.
        /// ThunderImportCustomer.ApplyImportTable skips the database when its CheckPoint is "Code".
        /// </summary>
        private readonly ThunderImportExport.FitData _fitData;

        #endregion

        #region Constructors

        /// <summary>
        /// CLR method
        /// </summary>
        /// <param name="config">Config Class </param> an object with named properties
        /// <param name="fitData">FitData object to direct one part of exe only</param>
        /// <history>
        /// ENTERPRISE-2589 - added fitData
        ///
        /// </history>
        public ThunderImport(ThunderConfig config, ThunderImportExport.FitData fitData = null)
        {
            Config = config;

            _fitData = fitData;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns true at once when no matching file exists; otherwise the result is whether
        /// _errorCount is zero after the last file. A file that cannot be read or deserialized is
        /// logged and skipped, without being moved or counted.
        /// </summary>
        public Boolean Execute()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(Config.ImportDirectory);

            FileSystemInfo[] xSaleFiles = directoryInfo.GetFileSystemInfos("*ExportPos*.xml");
            if (xSaleFiles.Length == 0)
            {
                return true;
            }
            // Sorts ascending by LastWriteTime so older exports are imported first; for example,
            // files written at 09:00 and 08:00 are taken in the order 08:00, then 09:00.
            Array.Sort(xSaleFiles,
                       delegate(FileSystemInfo f1, FileSystemInfo f2)
                       {
                           return f1.LastWriteTime.CompareTo(f2.LastWriteTime);
                       });

            // One filer serves every file of the run. Each handled file goes through
            // AddFileToBackup or AddFileToError and then RemoveFile.
            ThunderFile backup = new ThunderFile(Config);
            
            foreach (FileSystemInfo fsiSaleImport in xSaleFiles)
            {
                FileInfo saleFileInfo = new FileInfo(fsiSaleImport.FullName);

                XmlSerializer serializer = new XmlSerializer(typeof(ThunderImportTemplate));
                StreamReader reader = null;
                ThunderImportTemplate xml;

                try
                {
                    reader = new StreamReader(saleFileInfo.FullName);
                    xml = (ThunderImportTemplate)serializer.Deserialize(reader);
                }
                catch (Exception e)
                {
                    // The finally block closes the reader before the continue moves on, and the
                    // unreadable file stays in the import directory.
                    Config.Log.LogException(e);
                    continue;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                // Sales and Customers may each be null after deserializing; a missing one is read
                // as empty.
                if ((xml.Sales != null && xml.Sales.Any()) || (xml.Customers != null && xml.Customers.Any()))
                {
                    //pull all the POS ids in file into a list.
                    List<Int32> saleFilePosIds =
                        (xml.Sales ?? Enumerable.Empty<ImportSale>()).Select(saleRow => saleRow.PosId)
                            .Distinct()
                            .ToList();
                    //pull all the Customer ids in file into a list.
                    List<String> customerFileNumbers =
                        (xml.Customers ?? Enumerable.Empty<ImportCustomer>()).Select(customer => customer.Number)
                            .Distinct()
                            .ToList();

                    // The version is written before any POS check or import, so it is stored even
                    // when the rest of this file fails.
                    ImportVersion(xml.TransportVersion);
                    // Reset here so only this file's failures decide its filing. The branch below
                    // takes files whose sales carry exactly one POS id. Files with no sales
                    // (customers only) or with several POS ids go to the splitting branch.
                    _errorCount = 0;

                    //Import the file
                    if (saleFilePosIds.Count == 1) //only one pos id in file.
                    {
                        // A single-POS file is imported in place: first the POS checks, then its
                        // sales, then its customers. The first failure sends the whole file to
                        // error and skips the rest.
                        if (saleFilePosIds.Any()) //the single ID is a sale id.
                        {
                            // A POS missing from Config.PosList is a hard failure, so the file is
                            // moved to error and counted.
                            if (!PosIsInConfig(saleFilePosIds[0], saleFileInfo.FullName))//Is the POS Id in thunder import file in this db.
                            {
                                backup.AddFileToError(saleFileInfo);
                                backup.RemoveFile(saleFileInfo);
                                _errorCount++;
                                continue;
                            }
                            // This is not treated as an error. The file is left unmoved and
                            // uncounted, so a later run retries it.
                            if (!PosIsOpen(saleFilePosIds[0], saleFileInfo.FullName))//pos is closed or doesn't exist.
                            {
                                continue;
                            }
                            if (_fitData != null)
                            {
                                _fitData.FileName = saleFileInfo.FullName;
                                _fitData.Sales = xml.Sales;
                            }

                            // On failure the customers in this file are not imported, since
                            // continue skips to the next file.
                            if (!ImportSale(saleFileInfo.FullName, xml.Sales))
                            {
                                backup.AddFileToError(saleFileInfo);
                                backup.RemoveFile(saleFileInfo);
                                _errorCount++;
                                continue;
                            }
                        }

                        // Customers are reached only after the file's sales succeeded, and
                        // ImportCustomer receives the unsplit list.
                        if (customerFileNumbers.Any())
                        {
                            if (_fitData != null)
                            {
                                _fitData.FileName = saleFileInfo.FullName;
                                _fitData.Customers = xml.Customers;
                            }

                            if (!ImportCustomer(saleFileInfo.FullName, xml.Customers))
                            {
                                backup.AddFileToError(saleFileInfo);
                                backup.RemoveFile(saleFileInfo);
                                _errorCount++;
                                continue;
                            }
                        }
                        // Reached only when every step for this file succeeded.
                        backup.AddFileToBackup(saleFileInfo);
                        backup.RemoveFile(saleFileInfo);
                    }
                    else
                    {
                        // For example, sales for POS 3 and 7 plus customers "A" and "B" yield four
                        // new files: one per POS id and one per customer number, each filed on its
                        // own.
                        if (saleFilePosIds.Any())
                        {
                            foreach (Int32 posId in saleFilePosIds)
                            {
                                //pull all the Sales that have the POS ID above.
                                List<ImportSale> fileSalesList = xml.Sales.Where(sale => sale.PosId == posId)
                                    .ToList();
                                //make file for above Sales
                                FileInfo fileIndividualSale =
                                    new FileInfo(Path.Combine(Config.ImportDirectory,
                                                              String.Format("ExportPOS.{0}.xml",
                                                                            Guid.NewGuid())));

                                // The split file is written first so the POS checks and the
                                // importer report this file's name. If writing fails, the name is
                                // still passed to error filing and counted.
                                if (!MakeSaleFile(fileIndividualSale.FullName,
                                                  xml.TransportVersion, fileSalesList))
                                {
                                    backup.AddFileToError(fileIndividualSale);
                                    backup.RemoveFile(fileIndividualSale);
                                    _errorCount++;
                                    continue;
                                }

                                // An unknown POS sends only this split file to error, but the
                                // raised count later sends the original to error as well.
                                if (!PosIsInConfig(posId, fileIndividualSale.FullName))//Is the POS Id in thunder import file in this db.
                                {
                                    backup.AddFileToError(fileIndividualSale);
                                    backup.RemoveFile(fileIndividualSale);
                                    _errorCount++;
                                    continue;
                                }

                                // For a closed POS the split file stays in the import directory
                                // and no error is counted, so the original can still go to backup.
                                // The split name ExportPOS.{guid}.xml fits the search pattern when
                                // name matching ignores case, which lets a later run retry just
                                // these sales.
                                if (!PosIsOpen(posId, fileIndividualSale.FullName))//Is the POS Id in thunder import file and open in this db.
                                {
                                    continue;//do nothing with sales from a closed pos.
                                }

                                if (_fitData != null)
                                {
                                    _fitData.FileName = fileIndividualSale.FullName;
                                    _fitData.Sales = fileSalesList;
                                }

                                // This is the last step of the loop body, so no continue is needed
                                // after a failure.
                                if (!ImportSale(fileIndividualSale.FullName, fileSalesList))
                                {
                                    backup.AddFileToError(fileIndividualSale);
                                    backup.RemoveFile(fileIndividualSale);
                                    _errorCount++;
                                }
                                else
                                {
                                    backup.AddFileToBackup(fileIndividualSale);
                                    backup.RemoveFile(fileIndividualSale);
                                }
                            }


                        }

                        //create a file for each customer
                        if (customerFileNumbers.Any())
                        {
                            // Customers are grouped by Number, so every customer sharing a number
                            // goes into the same new file.
                            foreach (
                                string number in customerFileNumbers)
                            {
                                //pull all the Customers that have the Customer number above.
                                List<ImportCustomer> fileCustomersList = xml.Customers.Where(cust => cust.Number == number)
                                    .ToList();
                                //make file for above Customers
                                FileInfo fileIndividualCustomer =
                                    new FileInfo(Path.Combine(Config.ImportDirectory,
                                                              String.Format("ExportPOS.{0}.xml",
                                                                            Guid.NewGuid())));

                                // Customer files need no POS checks. A failed write is filed to
                                // error and counted like a failed import.
                                if (!MakeCustomerFile(fileIndividualCustomer.FullName,
                                                  xml.TransportVersion, fileCustomersList))
                                {
                                    backup.AddFileToError(fileIndividualCustomer);
                                    backup.RemoveFile(fileIndividualCustomer);
                                    _errorCount++;
                                    continue;
                                }


                                if (_fitData != null)
                                {
                                    _fitData.FileName = fileIndividualCustomer.FullName;
                                    _fitData.Customers = fileCustomersList;
                                }

                                if (!ImportCustomer(fileIndividualCustomer.FullName, fileCustomersList))
                                {
                                    backup.AddFileToError(fileIndividualCustomer);
                                    backup.RemoveFile(fileIndividualCustomer);
                                    _errorCount++;
                                }
                                else
                                {
                                    backup.AddFileToBackup(fileIndividualCustomer);
                                    backup.RemoveFile(fileIndividualCustomer);
                                }
                            }
                        }


                        // The original goes to backup only when every split part was imported or
                        // skipped for a closed POS; any failed part sends it to error instead.
                        // Parts already filed to backup are not undone.
                        if (_errorCount == 0)
                        {
                            backup.AddFileToBackup(saleFileInfo);
                        }
                        else
                        {
                            backup.AddFileToError(saleFileInfo);
                            Config.Log.LogError(saleFileInfo.FullName);
                            Config.Log.LogError("File did not import successfully");
                        }

                        // The original is removed whether it went to backup or to error.
                        backup.RemoveFile(saleFileInfo);
                    }
                }
            }

            // Since _errorCount is reset only for files with records, this reflects the failures
            // counted since the last such file.
            return (_errorCount == 0);
        }

        /// <summary>
        /// Check Import File for "known" POS Id
        /// Is the POS selected in thunderConfig, during 
        /// Phoenix System Parameter Settings
        /// </summary>
        /// <param name="posid"></param>
        /// <param name="fileName"></param>
        private Boolean PosIsInConfig(Int32 posid, String fileName)
        {
            try
            {
                // All is true for an empty PosList, so an empty list rejects every POS id. For
                // example, PosList {1, 2} with posid 5 also makes All true, and the rejection is
                // logged.
                if (Config.PosList.All(posRow => posRow.PosId != posid))
                {
                    Config.Log.LogError(fileName);
                    Config.Log.LogError(String.Format("-Contains sales for PosId {0}", posid));
                    Config.Log.LogError(
                        String.Format("-PosId {0} is not in Thunder System Parameter \"PosId\"", posid));
                    Config.Log.LogError("-File cannot be processed");
                    return false;
                }
                
                return true;
            }
            catch (Exception e)
            {
                // Any exception, such as one from reading PosList, is logged and treated as not
                // configured.
                Config.Log.LogError(e);
                return false;
            }

        }

        /// <summary>
        /// Check Phoenix (StarPOS) for open Pos ID
        /// Is the POS selected in thunderConfig, open during 
        /// Phoenix System Parameter Settings
        /// </summary>
        /// <param name="posid"></param>
        /// <param name="fileName"></param>
        private Boolean PosIsOpen(Int32 posid, String fileName)
        {
            /*
             * Pos open is USD.POS_Open_History CloseDate is null
             * Phoenix only supports ONE POS open by ID at a time  Date=getDate()
             */
            String selectText =
                String.Format(
                    "select case when exists(select * from POS_Open_History where POSID = {0}) then 1 else 0 end",
                    posid);
            // The first query returns 1 when POS_Open_History holds any row for the POS and 0
            // otherwise. Exceptions from either query are not caught here and leave Execute.
            SqlCommand cmd1 = new SqlCommand(selectText, Config.GetSqlConnection())
                                  {
                                      CommandType = System.Data.CommandType.Text
                                  };
            // A POS with no history logs a hint and returns false. Execute handles this like a
            // closed POS and leaves the file in place.
            if (cmd1.ExecuteScalar().ToString() == "0")
            {
                Config.Log.LogError(fileName);
                Config.Log.LogError(String.Format("-Contains sales for PosId {0}", posid));
                Config.Log.LogError(String.Format("-PosId {0} not found in POS_Open_History", posid));
                Config.Log.LogError(
                    String.Format(
                        "-Is PosId {0} a new Pos ? If it is, we need to add a row in POS_Open_History for it.", posid));
                return false;
            }
            // The latest row by POSHistoryID decides. For example, rows 10 (closed) and 11
            // (CloseDate null) give 1, meaning open; if row 11 had a CloseDate the result would be
            // 0, meaning closed.
            selectText =
                string.Format(
                    "select top 1 case when CloseDate is null then 1 else 0 end from POS_Open_History where POSID = {0} order by POSHistoryID desc",
                    posid);
            cmd1 = new SqlCommand(selectText, Config.GetSqlConnection())
            {
                CommandType = System.Data.CommandType.Text
            };
            if (cmd1.ExecuteScalar().ToString() == "0")
            {
                Config.Log.LogError(fileName);
                Config.Log.LogError(String.Format("-Contains sales for PosId {0}", posid));
                Config.Log.LogError(String.Format("-PosId {0} is currently closed", posid));
                Config.Log.LogError(String.Format("-When PosId {0} opens, file will be processed", posid));
                return false;
            }

            return true;
        }

        /// <summary>
        /// set the version in the database coming from the file.
        /// </summary>
        /// <history>Enterprise-2498</history>
        /// <param name="versionTransport"></param>
        private void ImportVersion(string versionTransport)
        {
            try
            {
                // A null or empty version is logged and nothing is written. Every exception is
                // logged inside this method, so version problems never stop an import.
                if (String.IsNullOrEmpty(versionTransport))
                {
                    Config.Log.LogError(
                        "ThunderImport: ImportVersionInformation: File contains null or empty File Transport Version");
                    return;
                }

                // This only updates an existing SystemParameters row; when no row matches, nothing
                // is inserted.
                String updateCommand =
                    "update SystemParameters set ParamValue = @ParamValue where LocationId = 0 and ParamType = 9260";
                SqlCommand command = new SqlCommand(updateCommand, Config.GetSqlConnection())
                                         {
                                             CommandType = System.Data.CommandType.Text
                                         };
                command.Parameters.AddWithValue("@ParamValue", versionTransport);
                command.ExecuteNonQuery();

                // In distributed mode the same value is also written to the SystemParameters
                // reached through the WPICS.Prism.dbo. prefix.
                if (IsDistributedDb())
                {
                    updateCommand = String.Format(
                        "update {0}SystemParameters set ParamValue = @ParamValue where LocationId = 0 and ParamType = 9260",
                        (IsDistributedDb() ? "WPICS.Prism.dbo." : ""));
                    command = new SqlCommand(updateCommand, Config.GetSqlConnection())
                                  {
                                      CommandType = System.Data.CommandType.Text
                                  };
                    command.Parameters.AddWithValue("@ParamValue", versionTransport);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Config.Log.LogError(e);
            }
        }

        private static readonly XmlSerializer ThunderImportTemplateXmlSerializer = new XmlSerializer(typeof(ThunderImportTemplate));

        /// <summary>
        /// Writes a template holding only the given sales as indented UTF-8 XML, with Customers
        /// keeping its empty initial list. Any file of that name is replaced. On any exception it
        /// logs and returns false.
        /// </summary>
        private bool MakeSaleFile(string fileName, String versionTransport, List<ImportSale> sales)
        {
            try
            {
                ThunderImportTemplate ipos = new ThunderImportTemplate {TransportVersion = versionTransport, Sales = sales};

                FileStream fileNew = new FileStream(fileName, FileMode.Create);
                XmlWriter xmlFileNew = XmlWriter.Create(fileNew,
                                                        new XmlWriterSettings
                                                            {
                                                                Indent = true,
                                                                NewLineOnAttributes = true,
                                                                Encoding = System.Text.Encoding.UTF8
                                                            });
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ThunderImportTemplate));
                xmlSerializer.Serialize(xmlFileNew, ipos);
                fileNew.Close();
                return true;
            }
            catch (Exception e)
            {
                
                Config.Log.LogError(fileName + "Thunder Import Exception in MakeSaleFile()");
                Config.Log.LogError(e);
                Config.Log.LogError(fileName);
                Config.Log.LogError("File may not have been created");
                return false;
            }
        }

        /// <summary>
        /// Works like MakeSaleFile but holds only the given customers, with Sales keeping its empty
        /// initial list.
        /// </summary>
        private bool MakeCustomerFile(string fileName, String versionTransport, List<ImportCustomer> customers)
        {
            try
            {
                ThunderImportTemplate ipos = new ThunderImportTemplate() {TransportVersion = versionTransport, Customers = customers};

                FileStream fileNew = new FileStream(fileName, FileMode.Create);
                XmlWriter xmlFileNew = XmlWriter.Create(fileNew,
                                                        new XmlWriterSettings
                                                        {
                                                            Indent = true,
                                                            NewLineOnAttributes = true,
                                                            Encoding = System.Text.Encoding.UTF8
                                                        });
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ThunderImportTemplate));
                xmlSerializer.Serialize(xmlFileNew, ipos);
                fileNew.Close();
                return true;
            }
            catch (Exception e)
            {
                
                Config.Log.LogError(fileName + "Thunder Import Exception in MakeCustomerFile()");
                Config.Log.LogError(e);
                Config.Log.LogError(fileName);
                Config.Log.LogError("File may not have been created");
                return false;
            }
        }

        /// <summary>
        /// Runs the sales importer for one list. Success needs both a true result and an ErrorCount
        /// of zero, so counted problems that do not stop the importer still fail the file.
        /// Exceptions, including ones from the importer's constructor, are logged and give false.
        /// </summary>
        private Boolean ImportSale(string fileName, List<ImportSale> sales)
        {
            try
            {
                ThunderImportSales xThunderImport = new ThunderImportSales(Config, fileName, _fitData) { Sales = sales };
                bool status = xThunderImport.Execute();
                if (!status || xThunderImport.ErrorCount != 0)
                {
                    Config.Log.LogError(fileName);
                    Config.Log.LogError("File did not import successfully");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                
                Config.Log.LogError(fileName + "Thunder Import Exception in Execute()");
                Config.Log.LogError(e);
                Config.Log.LogError(fileName);
                Config.Log.LogError("File did not import successfully");
                return false;
            }
        }

        /// <summary>
        /// Applies the same success rule with ThunderImportCustomer. Its Execute returns true after
        /// logging duplicates but still raises ErrorCount, so duplicates send the file to error.
        /// </summary>
        private Boolean ImportCustomer(string fileName, List<ImportCustomer> customers)
        {
            try
            {
                ThunderImportCustomer thunderImportCustomer = new ThunderImportCustomer(Config, fileName, _fitData) { Customers = customers };
                bool status = thunderImportCustomer.Execute();
                if (!status || thunderImportCustomer.ErrorCount != 0)
                {
                    Config.Log.LogError(fileName);
                    Config.Log.LogError("File did not import successfully");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                
                Config.Log.LogError(fileName + "Thunder Import Exception in Execute()");
                Config.Log.LogError(e);
                Config.Log.LogError(fileName);
                Config.Log.LogError("File did not import successfully");
                return false;
            }
        }
        /// <summary>
        /// Validate if db is in Distributed mode
        /// </summary>
        /// <history>Enterprise-2498</history>
        /// <returns></returns>
        private bool IsDistributedDb()
        {
            // Runs stored procedure P_IsDistributedDB and treats a scalar result of 1 as
            // distributed and any other number as not. Only ImportVersion calls it.
            SqlCommand command = new SqlCommand("P_IsDistributedDB", Config.GetSqlConnection())
                {
                    CommandType = System.Data.CommandType.StoredProcedure
                };

            return Convert.ToInt32(command.ExecuteScalar().ToString()) == 1;
        }
        #endregion
    }
}
