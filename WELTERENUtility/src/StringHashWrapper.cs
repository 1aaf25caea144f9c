/*
 * COM-creatable class that forwards hashing and verification to one StringHash created in the
 * constructor. SetHashSHA256 and UseStaticSalt therefore change the same instance that later
 * ComputeHash and VerifyHash calls use.
 */
using System;
using System.Web.SessionState;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ProgId("WELTERENUtility.StringHash")]
    [Guid("C3FE4A64-3A98-4980-8046-D8CEF5E73E85")]
    [ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class StringHashWrapper : IStringHash
	{
        private StringHash _StringHash;

		public StringHashWrapper()
		{
            _StringHash = new StringHash();
		}

		public string ComputeHash(string strPlainText)
		{
            return _StringHash.ComputeHash(strPlainText);
		}

        public bool VerifyHash(string strPlainText, string strHashValue)
        {
            return _StringHash.VerifyHash(strPlainText, strHashValue);
        }

        public void SetHashSHA256()
        {
            _StringHash.SetHashSHA256();
        }

        public void UseStaticSalt(bool bVal)
        {
            _StringHash.UseStaticSalt = bVal;
        }

        public string HubComputeHashSHA256(string strPlainText)
        {
            // Bypasses _StringHash and builds a new AES256 object on each call, so SetHashSHA256
            // and UseStaticSalt do not affect this result.
            CampusHub.WebPrism.Cryptography.AES256 oAES256 = new CampusHub.WebPrism.Cryptography.AES256();
            string sha256 = oAES256.SHA256(strPlainText);

            return sha256;
        }
	}
}
