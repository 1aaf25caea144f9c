/*
 * Derives a repeatable 56-byte value from two integer seeds using a seeded System.Random. It
 * returns the value as base64, or, when HashDecryptor is true (the default), as that string hashed
 * through StringHash set to SHA-256.
 */
using System;
using System.Data.SqlClient;

namespace WELTEREN.Utility
{
	internal class Decryptor63
	{
		public bool HashDecryptor { get; set; }

		public Decryptor63()
		{
			HashDecryptor = true;
		}

	    public string GenerateDecryptor(int nSeedA, int nSeedB)
	    {
	        string strKeyShow;
	        // Only the sum of the seeds matters, so seeds 3 and 5 give the same result as 4 and 4.
	        int nKey = nSeedA + nSeedB;

	        strKeyShow = CalculateDecryptor(nKey);

	        if (!HashDecryptor)
	            return (strKeyShow);

	        return (HashValue(strKeyShow));
	    }

        private string CalculateDecryptor(int nSeed)
        {
            int nTemp;

            // Initialize Random number 
            Random random = new Random(nSeed);
            byte[] btRandom = new byte[256];
            random.NextBytes(btRandom);

            // Reduce btRandom down to 56 Bytes
            do
            {
                // Each pass copies the last byte over a random earlier byte and drops the last
                // slot, cutting 256 bytes to 56 in 200 passes; 56 bytes encode to 76 base64
                // characters.
                nTemp = random.Next(btRandom.Length - 1);
                btRandom[nTemp] = btRandom[btRandom.Length - 1];
                Array.Resize(ref btRandom, btRandom.Length - 1);
            } while (btRandom.Length > DECRYPTOR_MAX_LEN);

            // Convert to Base64 String
            return Convert.ToBase64String(btRandom);
        }

        private string HashValue(string strVal)
        {
            StringHash objHash = new StringHash();
            objHash.SetHashSHA256();
            return (objHash.ComputeHash(strVal));
        }

        #region Constants
        private const int DECRYPTOR_MAX_LEN = 56;
        #endregion
	}
}
