/*
 * Derives a repeatable string from two integer seeds: their sum seeds System.Random, which fills
 * 256 bytes that are then cut down to 56 and Base64-encoded. When HashDecryptor is true, as the
 * constructor sets it, that string is passed through StringHash set to SHA-256 before it is
 * returned.
 */
using System;

namespace WELTEREN.Utility
{
    /// <summary>
    /// Retrieves the WELTEREN Decrypter.
    /// Note: This was created from unavoidable circumstances. The class is not commented.
    /// </summary>
    internal class Decryptor63
    {
        public Decryptor63()
        {
            HashDecryptor = true;
        }

        public bool HashDecryptor { get; set; }

        public string GenerateDecryptor(int nSeedA, int nSeedB)
        {
            string strDecryptor;
            int nSeed = nSeedA + nSeedB;
            strDecryptor = CalculateDecryptor(nSeed);
            return HashDecryptor ? HashValue(strDecryptor) : strDecryptor;
        }

        private string CalculateDecryptor(int nSeed)
        {
            int nDropByte;
            var objRNG = new Random(nSeed);
            var abDataArray = new byte[256];

            objRNG.NextBytes(abDataArray);

            do
            {
                // Next(Length - 1) picks an index below the last one; copying the last byte there
                // and then dropping the last slot removes one byte per pass, 200 passes in all.
                nDropByte = objRNG.Next(abDataArray.Length - 1);
                abDataArray[nDropByte] = abDataArray[abDataArray.Length - 1];
                Array.Resize(ref abDataArray, abDataArray.Length - 1);
            } while (abDataArray.Length > 56);

            return Convert.ToBase64String(abDataArray);
        }

        private string HashValue(string strVal)
        {
            var objHasher = new StringHash();

            objHasher.SetHashSHA256();
            return objHasher.ComputeHash(strVal);
        }
    }
}
