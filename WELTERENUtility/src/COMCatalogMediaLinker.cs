/*
 * Exposes catalog media linking to COM callers. SetConnection stores a DSN and credentials, and
 * each LinkMedia call builds a connection string from them, opens a new SQL connection, hands it
 * to a CatalogMediaLinker and disposes it afterwards. SetConnection must be called first, because
 * LinkMedia uses whatever values the fields hold at that moment.
 */
using System;
using System.Data.SqlClient;
using SelvaNix;
using System.Runtime.InteropServices;


namespace WELTEREN.Utility
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Utility.CatalogMediaLinker")]
    [ComVisible(true)]
    [Guid("CED28B03-04F9-4012-B2D2-7ED9713AEEEF")]
    public class COMCatalogMediaLinker : ICatalogMediaLinker
    {
        private string m_strDsn;
        private string m_user;
        private string m_password;

        public void SetConnection(string strDsn, string user, string password)
        {
            m_strDsn = strDsn;
            m_user = user;
            m_password = password;
        }

        public void LinkMedia(int nCatalogId, int nCatalogProductFamilyId, int nCatalogItemId)
        {
            // The connection is closed when the using block ends, even if linking throws.
            using (SqlConnection conn = new SqlConnection(
                GlobalFunctions.CreateConnectionFromDSN(m_strDsn, m_user, m_password)))
            {
                conn.Open();
                CatalogMediaLinker ml = new CatalogMediaLinker();
                ml.SetConnection(conn);
                ml.LinkMedia(nCatalogId, nCatalogProductFamilyId, nCatalogItemId);
            }
        }
    }
}
