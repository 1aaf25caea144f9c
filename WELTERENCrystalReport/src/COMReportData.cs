/*
 * Wraps a Crystal Reports ReportDocument for COM clients. InitReport loads the report file and
 * records the names of its unlinked parameters. SetConnection points every table at a database and
 * then fills parameters from their first discrete default value. Later calls set parameter values
 * by name or index and change the record sort order. Most public methods return quietly when no
 * report is loaded, and they pass exception messages to ReportErrorHandler, which shows or logs
 * them depending on quiet mode. Rows registered with SetCleanupId are deleted by Cleanup, which
 * then closes the report. Set parameters after SetConnection, because its defaults overwrite
 * earlier values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.Shared;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Exposed to COM under a fixed Guid and ProgId; ClassInterfaceType.None means COM clients
    /// reach it only through IReportData.
    /// </summary>
    [Guid("A216A241-90D6-4b29-9968-272BC935691E")]
    [ProgId("WELTEREN.CrystalReport.ReportData")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class COMReportData : IReportData 
    {
        /// <summary>
        /// Filled by SetCleanupId and run in insertion order by Cleanup.
        /// </summary>
        private readonly List<ReportDataCleanup> _cleanupList = new List<ReportDataCleanup>();
        /// <summary>
        /// Used as a set of unlinked parameter names (the value is always true); its key order is
        /// the index space shared by GetParameterCount, GetParameterName(int) and
        /// SetParameterValue(int); rebuilt by each InitReport.
        /// </summary>
        private Dictionary<String, Boolean> _parameterDict;
        private ReportDocument _reportDoc;
        /// <summary>
        /// Stored by SetConnection only when a report is loaded; Cleanup builds its connection
        /// string from these fields.
        /// </summary>
        private String _strServer;
        private String _strDatabase;
        private Boolean _bIntegratedSecurity;
        private String _dbUser;
        private String _dbPassword;

        public String Title { get; set; }

        public ReportDocument ReportDoc
        {
            get { return _reportDoc; }
        }

        public string ServerName
        {
            get { return _strServer; }
        }

        #region IReportData Members

        /// <summary>
        /// Returns true only on success; any load failure is rethrown, so a false result never
        /// occurs.
        /// </summary>
        public Boolean InitReport(String strReportPath, String strTitle)
        {
            try
            {
                _reportDoc = new ReportDocument();

                _reportDoc.Load(strReportPath);

                Title = strTitle;

                _parameterDict = new Dictionary<string, Boolean>();

                FillParameterDictionary();
            }
            catch(Exception e)
            {
                // The error is shown or logged only for a non-empty path, but the exception is
                // rethrown in both cases.
                if (!String.IsNullOrEmpty(strReportPath))
                {
                   ReportErrorHandler.HandleError(e.Message);
                }

                //report path may be null if a default report is going to be used
                throw e;
            }

            return true;
        }

        public void SetConnection(String strServer, String strDatabase, Boolean bIntegratedSecurity, String strUser,
                                  String strPassword)
        {
            try
            {
                // Credentials go to the error handler before the null-report check, so silent-mode
                // logging can connect even when no report is loaded.
                ReportErrorHandler.SetDBCredentials(strUser, strPassword);

                if (_reportDoc == null)
                    return;

                _strServer = strServer;
                _strDatabase = strDatabase;
                _bIntegratedSecurity = bIntegratedSecurity;
                _dbUser = strUser;
                _dbPassword = strPassword;

                var ti = new TableLogOnInfo();

                foreach (CrystalDecisions.CrystalReports.Engine.Table table in _reportDoc.Database.Tables)
                {
                    // Each table gets the database name and security mode; the server name is only
                    // stored, not applied to the tables here.
                    ti = table.LogOnInfo; 
                    ti.ConnectionInfo.DatabaseName = strDatabase;

                    ti.ConnectionInfo.IntegratedSecurity = bIntegratedSecurity;

                    // With integrated security the table's existing user and password are left as
                    // they are.
                    if (!bIntegratedSecurity)
                    {
                        ti.ConnectionInfo.UserID = strUser;
                        ti.ConnectionInfo.Password = strPassword;
                    }
                    table.ApplyLogOnInfo(ti);
                }

                // Runs after the logon is applied and overwrites any parameter values set earlier
                // with their defaults.
                SetDefaultParams();
            }
            catch (Exception e)
            {
                // Failures are reported, not rethrown, so the caller gets no failure signal.
                ReportErrorHandler.HandleError(e.Message);    
            }
        }

        public void SetParameterValue(String strParamName, Object paramVal)
        {
            try
            {
                if (_reportDoc == null)
                    return;

                // The name is resolved through GetParameterName(string), so "X" also matches a
                // report parameter named "@X".
                _reportDoc.SetParameterValue(GetParameterName(strParamName), paramVal);    
            }
            catch(Exception e)
            {
                ReportErrorHandler.HandleError(e.Message);
            }
        }

        public void SetParameterValue(Int32 nParamIdx, Object paramVal)
        {
            try
            {
                if (_reportDoc == null)
                    return;

                // The index follows GetParameterCount and GetParameterName: unlinked parameters only.
                _reportDoc.SetParameterValue(new List<String>(_parameterDict.Keys)[nParamIdx], paramVal);    
            }
            catch (Exception e)
            {
                ReportErrorHandler.HandleError(e.Message);  
            }
        }

        public void RemoveAllSortOrders()
        {
            try
            {
                if (_reportDoc == null)
                    return;

                var clientDoc = _reportDoc.ReportClientDocument;
                var dataDef = clientDoc.DataDefController;
                var sortController = dataDef.SortController;


                // This index only advances past fields that are kept, because each Remove shifts
                // later entries down. For example, with [group, record, record] the group sets the
                // index to 1, then both record fields are removed at index 1.
                var nCount = 0;
                foreach (SortField field in _reportDoc.DataDefinition.SortFields)
                {
                    if (field.SortType == SortFieldType.RecordSortField)
                    {
                        sortController.Remove(nCount);
                    }
                    else
                    {
                        nCount++;
                    }
                }
            }
            catch (Exception e)
            {
                ReportErrorHandler.HandleError(e.Message);  
            }
        }

        public void SetSortOrder(String strColumnName, Boolean bAsc)
        {
            try
            {
                if (_reportDoc == null)
                    return;

                var clientDoc = _reportDoc.ReportClientDocument;
                var dataDef = clientDoc.DataDefController;
                // The existing sort count is the insert position, so the new sort goes after all
                // current sorts.
                var nCount = _reportDoc.DataDefinition.SortFields.Count;

                Sort sortField = new SortClass();

                foreach (ISCRField reportField in dataDef.DataDefinition.ResultFields)
                {
                    // Result fields are searched before formula fields, the first match adds the
                    // sort and ends the search, and an unknown column changes nothing.
                    if (AddToSortController(strColumnName, bAsc, reportField, sortField, dataDef, nCount))
                        return;
                }

                foreach (ISCRField reportField in dataDef.DataDefinition.FormulaFields)
                {
                    if (AddToSortController(strColumnName, bAsc, reportField, sortField, dataDef, nCount))
                        return;
                }
            }
            catch (Exception e)
            {
                ReportErrorHandler.HandleError(e.Message);    
            }
        }

        public String GetSelectionFormula()
        {
            if (_reportDoc == null)
                return "";

            return "";
        }
        
        public void SetSelectionFormula(String strFormula)
        {
            if (_reportDoc == null)
                return;
        }

        public Int32 GetParameterCount()
        {
            // -1 marks "no report loaded", as distinct from a report with 0 unlinked parameters.
            if (_reportDoc == null)
                return -1;

            return _parameterDict.Count;
        }

        public String GetParameterName(Int32 nIdx)
        {
            try
            {
                if (_reportDoc == null)
                    return "";

                return new List<String>(_parameterDict.Keys)[nIdx];
            }
            catch (Exception e)
            {
                ReportErrorHandler.HandleError(e.Message);  
                // Unlike the setters, a bad index is both reported and rethrown.
                throw e;
            }
            
        }


        #endregion

        public void SetCleanupId(CleanupType type, Int32 nId)
        {
            // The factory returns null for an unhandled type, and that type is silently ignored.
            var cleanupCall = ReportDataCleanup.Create(type, nId);

            if (cleanupCall != null)
                _cleanupList.Add(cleanupCall);
        }

        private void SetDefaultParams()
        {
            if (_reportDoc == null)
                return;

            var parameterFields = _reportDoc.DataDefinition.ParameterFields;

            foreach (ParameterFieldDefinition field in parameterFields)
            {
                // Parameters that are linked or have no defaults are left unset; only the first
                // default value is used.
                if (field.DefaultValues.Count != 0 && !field.IsLinked())
                {
                    ParameterValue defValue = field.DefaultValues[0];

                    // A range default is skipped; only a discrete default value is applied.
                    if (!defValue.IsRange)
                    {
                        var staticVal = (ParameterDiscreteValue) defValue;

                        _reportDoc.SetParameterValue(field.Name, staticVal.Value);
                    }
                }
            }
        }

        public void Cleanup()
        {
            try
            {
                // Built from the values stored by SetConnection; if none were stored, the fields
                // are still null.
                var strConnection = GlobalFunctions.GetConnectionString(_strServer, _strDatabase,
                                                              _bIntegratedSecurity, _dbUser, _dbPassword);

                foreach (var cleanup in _cleanupList)
                    cleanup.Cleanup(strConnection);

                // Because of the empty catch below, a failing delete skips the remaining deletes
                // and this Close.
                _reportDoc.Close();
            }
            catch
            {
                //we are cleaning up here, dont need to worry about an exception
            }
        }

        #region Private methods

        private void FillParameterDictionary()
        {
            var parameterFields = _reportDoc.DataDefinition.ParameterFields; 

            foreach(ParameterFieldDefinition field in parameterFields)
            {
                // A name that appears more than once is added only once, so the index positions
                // count each distinct name.
                if (!field.IsLinked() && !_parameterDict.ContainsKey(field.Name))
                {
                    _parameterDict.Add(field.Name, true);
                }
            }
        }

        private String GetParameterName(String strParamName)
        {
            var strName = strParamName;
            
            // Example: "StartDate" is not a key but "@StartDate" is, so "@StartDate" is returned;
            // if neither is a key, the input is returned unchanged.
            if (_parameterDict.ContainsKey(strName))
                return strName;
            
            //Check for ODBC Style Parameters
            strName = strName.Insert(0, "@");
            
            if (_parameterDict.ContainsKey(strName))
                return strName;

            return strParamName;
        }

        private static Boolean AddToSortController(String strColumnName, Boolean bAsc, ISCRField reportField,
               Sort sortField, DataDefController dataDef, Int32 nSortCount)
        {
            // Only database and formula fields can become sort keys; other field kinds never
            // match.
            if (reportField.Kind == CrFieldKindEnum.crFieldKindDBField ||
                reportField.Kind == CrFieldKindEnum.crFieldKindFormulaField)
            {
                // The name comparison ignores case.
                if (String.Compare(reportField.Name, strColumnName, true) == 0)
                {  
                    sortField.SortField = reportField;
                    
                    if (bAsc)
                        sortField.Direction = CrSortDirectionEnum.crAscendingOrder;
                    else
                        sortField.Direction = CrSortDirectionEnum.crDescendingOrder;

                    dataDef.SortController.Add(nSortCount, sortField);

                    return true;
                }
            }

            return false;
        }


        #endregion

        public void SetQuietMode(bool quietMode)
        {
            // The handler's mode is static, so this affects every instance in the process.
            ReportErrorHandler.SetSilentMode(quietMode);
        }
    }
}
