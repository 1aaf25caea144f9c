/*
 * Keeps a string value in a custom, persisted property named KEYBLOB on a named key in the
 * Microsoft software key storage provider, and can read that value back or delete the key. A
 * caller sets keyname (and keyvalue before creating) on a CNGAccess instance, then calls
 * create_key_value, fetch_key_value (which fills keyvalue) or delete_key_value. The public fields
 * are the only state these methods share. create_key_value reuses an existing key of that name or
 * else makes a new ECDSA P-384 key. A separate class asks the SQL Server it runs inside, over the
 * context connection, for its instance name.
 */
using System;
using System.Text;
using System.Runtime.InteropServices; //DllImport

using System.Security; //AllowPartiallyTrustedCallers, SecureString
using System.Security.Permissions;

using System.Security.AccessControl;  //FileSystemAccessRule
using System.Security.Principal;      //SecurityIdentifier, WellKnownSidType


using System.IO;
using Microsoft.Win32;

using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using System.Net.Security;
using System.Net.Mail;

using Microsoft.SqlServer.Server;

namespace SelvaNix
{
    using System;
    using System.Security.Cryptography;

    ///
    /// Stores a named value as a custom property of a CNG key 
    /// in the software key storage provider. 
    ///
    /// A new key is created as an ECDSA P-384 key pair. 
    /// 

    public class CNGAccess
    {
        /// <summary>
        /// Name of the key in the software provider; every method opens, creates or deletes by this
        /// name, so it must be set first.
        /// </summary>
        public string keyname = "";
        public string domain = "";
        /// <summary>
        /// UTF-8 text kept in the KEYBLOB property: create_key_value reads it and fetch_key_value
        /// overwrites it.
        /// </summary>
        public string keyvalue = "";


        public CNGAccess()
        {

        }

        public void delete_key_value()
        {

            CngProvider SoftwareKSP = CngProvider.MicrosoftSoftwareKeyStorageProvider;
            using (CngKey key = CngKey.Open(keyname, SoftwareKSP))
            {
                // Delete removes the key from the provider's storage, so a later fetch_key_value
                // with this name throws "Key not found".
                key.Delete();
            }

        }

        public void fetch_key_value()
        {

            CngProvider SoftwareKSP = CngProvider.MicrosoftSoftwareKeyStorageProvider;

            bool exists = CngKey.Exists(keyname, SoftwareKSP);

            if (exists == true)
            {
                using (CngKey key = CngKey.Open(keyname, SoftwareKSP))
                {
                    // Reads back the property create_key_value wrote; the name and the
                    // CustomProperty option must match those used when it was set.
                    CngProperty pp = key.GetProperty("KEYBLOB", CngPropertyOptions.CustomProperty);

                    byte[] bytes = pp.GetValue();

                    // Decoded as UTF-8 to match the encoding in create_key_value, so the text
                    // round-trips unchanged.
                    keyvalue = System.Text.Encoding.UTF8.GetString(bytes);
                }

            }
            else
            {
                throw new Exception("Key not found");
            }

        }


        public void create_key_value()
        {

            // Declared outside try so the finally block can dispose whichever key, opened or
            // created, was obtained.
            CngKey key = null;

            try
            {

                CngProvider SoftwareKSP = CngProvider.MicrosoftSoftwareKeyStorageProvider;
                bool exists = CngKey.Exists(keyname, SoftwareKSP);

                if (exists == true)
                {
                    // There's an existing key with this name under this provider, open it.
                    key = CngKey.Open(keyname,SoftwareKSP);
                }
                else
                {
                    CngKeyCreationParameters keyCreationParameters = new CngKeyCreationParameters();

                    // Make the key exportable
                    keyCreationParameters.ExportPolicy = CngExportPolicies.AllowPlaintextExport;

                    keyCreationParameters.Provider = CngProvider.MicrosoftSoftwareKeyStorageProvider;

                    keyCreationParameters.KeyCreationOptions = CngKeyCreationOptions.None;

                    // Create stores the key under keyname, so later Exists and Open calls find it.
                    key = CngKey.Create(CngAlgorithm.ECDsaP384, keyname, keyCreationParameters);
                }

                // Persist stores the property with the key rather than only on this handle, which
                // fetch_key_value relies on after reopening.
                CngProperty prop = new CngProperty("KEYBLOB", System.Text.Encoding.UTF8.GetBytes(keyvalue), CngPropertyOptions.CustomProperty|CngPropertyOptions.Persist);

                key.SetProperty(prop);

            }
            finally
            {
                // Dispose the key safely
                if (key != null)
                    key.Dispose();
            }


        }

    }


}

namespace WELTEREN.SqlExtendedStoredProc
{
	public class GetInstance
	{

		///<summary>
		/// returns the SQL Server instance name, or an empty string for the default instance
		/// </summary>
		public static string GetSQLInstance()
		{
			string SqlInstance;
			
			using (SqlConnection conn = new SqlConnection())
			{
				// The context connection uses the calling SQL Server session, so this works only
				// when the code runs inside SQL Server.
				conn.ConnectionString = "Context Connection=true";
				conn.Open();
				
				// SERVERPROPERTY('InstanceName') is NULL for a default instance; ISNULL turns that
				// into an empty string.
				SqlInstance = SelvaNix.GlobalFunctions.GetSqlQueryString(conn, "SELECT ISNULL(SERVERPROPERTY('InstanceName'), '')");
			}

			return SqlInstance;
		}

	}


}
