/*
 * Exposes decryption to COM callers. Decrypt hands the pass phrase to an AES helper, initializes
 * it and decrypts; any exception is written to the Windows event log and replaced by a fixed error
 * string. DecryptMasking decrypts through Decrypt, then hides all but four characters.
 */
using System;
using System.Runtime.InteropServices;



namespace CRUFL_WELTEREN_Addin
{
    [ClassInterface(ClassInterfaceType.None), Guid("8CDF4DD4-84BE-418f-BFBB-C113BF2F866F"), ComVisible(true)]
    public class WELTERENCrystal_UFL : INBCCrystal_UFL
    {



        public string Decrypt(string strPassPhrase, string strEncryptedText)
        {
            try
            {

				// Null or empty input is returned as is, so a null ciphertext stays null.
				if( String.IsNullOrEmpty(strPassPhrase) || String.IsNullOrEmpty(strEncryptedText) )
				{
					return strEncryptedText;
				}
				
                WELTEREN.Utility.AESRijndael aes = new WELTEREN.Utility.AESRijndael();
                aes.PassPhrase = strPassPhrase;
                aes.PCI = true;
				
				aes.Init();
				
                return aes.Decrypt(strEncryptedText);

            }
            catch (Exception e)
            {

                System.Diagnostics.EventLog el = new System.Diagnostics.EventLog();
                el.Source = "WELTEREN CR DLL";
                el.WriteEntry(e.Message, System.Diagnostics.EventLogEntryType.Error);
                // Callers get this text instead of an exception, and DecryptMasking masks it too:
                // "Error Decrypting Data" becomes XXXXXXXXXXXXData.
                return "Error Decrypting Data";
                
            }
        }

        public string DecryptMasking(string strPassPhrase, string strEncryptedText)
        {
            string result = Decrypt(strPassPhrase, strEncryptedText);
            if (result == null) return result;
            result = result.Trim();

            if (result.Length <= 4)
            {
                return result;
            }
            else
            {

                // With a leading '$', the four characters after it are kept, so "$1234567" gives
                // XXXXXXXXXXXX1234. Otherwise the last four are kept, so "12345678" gives
                // XXXXXXXXXXXX5678.
                if (result[0] == '$')
                {
                    return string.Format("XXXXXXXXXXXX{0}", result.Substring(1, 4));
                }
                else
                {
                    return string.Format("XXXXXXXXXXXX{0}", result.Substring(result.Length-4));
                }

            }

        }
    }
}
