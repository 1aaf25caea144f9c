/*
 * Static error reporting shared by the whole process. In normal mode messages appear in a message
 * box. In silent mode they are written through the SP_SystemLog_Entry_Add stored procedure, and
 * prompts are answered No without being shown. The log connection uses the credentials last passed
 * to SetDBCredentials, which COMReportData.SetConnection supplies; they are null until then.
 * Because all state is static, the mode and credentials are shared by every report object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    public class ReportErrorHandler
    {
        private static String _strUsername;
        private static String _strPassword;
        private static bool _silentMode = false;
        /// <summary>
        /// The fixed DSN name from which LogErrorMessage builds its connection.
        /// </summary>
        private static String _strDSN = "WPServer";

        public static void SetSilentMode(bool silentMode)
        {
            _silentMode = silentMode;
        }

        public static void SetDBCredentials(String strUsername, String strPassword)
        {
            _strUsername = strUsername;
            _strPassword = strPassword;
        }

        public static void HandleError(String errorMsg)
        {
            if (!_silentMode) MessageBox.Show(errorMsg);
            else LogErrorMessage(errorMsg);
        }

        public static void HandleError(String errorMsg, String caption, MessageBoxButtons buttons,
                                       MessageBoxIcon icon)
        {
            if (!_silentMode) MessageBox.Show(errorMsg, caption, buttons, icon);
            else LogErrorMessage(errorMsg);
        }

        /// <summary>
        /// In silent mode this always returns No, so a caller that treats anything but Yes as a
        /// refusal declines automatically, as the export dialog's directory prompt does.
        /// </summary>
        public static DialogResult HandlePrompt(String promptMsg, String caption, MessageBoxButtons buttons,
                                                MessageBoxIcon icon)
        {
            if (!_silentMode)
                return MessageBox.Show(promptMsg, caption, buttons, icon);

            LogErrorMessage("Automated NO was returned to the prompt: " + promptMsg);
            return DialogResult.No;
        }

        /// <summary>
        /// Every failure, including building the connection string, is swallowed, so reporting an
        /// error never throws.
        /// </summary>
        private static void LogErrorMessage(String errorMsg)
        {
            const Int32 reportModuleId = 65421;

            try
            {
                var strConnection = GlobalFunctions.CreateConnectionFromDSN(_strDSN, _strUsername, _strPassword);

                using (
                    var strProcedure = new SqlConnection(strConnection))
                {
                    strProcedure.Open();

                    var command = new SqlCommand("SP_SystemLog_Entry_Add", strProcedure) { CommandType = CommandType.StoredProcedure };

                    // Only the module id and the message text carry data; the other numeric fields
                    // are sent as 0 and the other text fields as empty strings.
                    command.Parameters.Add(new SqlParameter("@locationid", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@transactionid", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@applicationid", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@moduleid", Convert.ToInt32(reportModuleId)));
                    command.Parameters.Add(new SqlParameter("@reasoncodeid", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@typecodeid", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@appcode", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@apptext", Convert.ToString(errorMsg)));
                    command.Parameters.Add(new SqlParameter("@odbctext", Convert.ToString("")));
                    command.Parameters.Add(new SqlParameter("@nativedbcode", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@nativedbtext", Convert.ToString("")));
                    command.Parameters.Add(new SqlParameter("@webtransferid", Convert.ToInt32(0)));
                    command.Parameters.Add(new SqlParameter("@webtransferdtlid", Convert.ToInt32(0)));

                    command.ExecuteNonQuery();
                }
            }

            catch { }
            //good faith effort to file away the error message that was thrown
        }
    }
}
