using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace WELTEREN.Utility
{
    internal class StringHash
    {
        enum eHashType { SHA1, SHA256, SHA384, SHA512, MD5 };

        eHashType _eHashType;
        int _StaticSaltSize = 4;     // min to max

        #region Constructor

        public StringHash()
        {
            _eHashType = eHashType.SHA256;
            UseStaticSalt = false;
        }

        #endregion       

        #region Public methods

        public bool UseStaticSalt
        {
            get;
            set;
        }

        public int StaticSaltSize
        {
            set
            {
                _StaticSaltSize = value;
                UseStaticSalt = true;
            }

            get
            {
                return _StaticSaltSize;
            }
        }

        public void SetHashSHA1()
        {
            _eHashType = eHashType.SHA1;
        }

        public void SetHashSHA256()
        {
            _eHashType = eHashType.SHA256;
        }

        public void SetHashSHA384()
        {
            _eHashType = eHashType.SHA384;
        }

        public void SetHashSHA512()
        {
            _eHashType = eHashType.SHA512;
        }

        public void SetHashMD5()
        {
            _eHashType = eHashType.MD5;
        }

        /// <summary>
        /// compute the has using some salt; returns here a base64 encoded string
        /// some salt bytes are attached at the end of the hash
        /// </summary>
        /// <param name="strPlainText"></param>
        /// <returns></returns>
        public string ComputeHash(string strPlainText)
        {
            return ComputeHash(strPlainText, null);
        }

        /// <summary>
        /// checks whether the given hashoutput generated from plain text can result in the
        /// given hash value
        /// </summary>
        /// <param name="strPlainText"></param>
        /// <param name="strHashValue"></param>
        /// <returns></returns>
        public bool VerifyHash(string strPlainText, string strHashValue)
        {
            // convert the hash string to raw bytes
            Byte[] hashWithSaltBytes = Convert.FromBase64String(strHashValue);

            // extract salt from hash

            int nHashSizeInBits = GetHashSize(_eHashType) / 8;

            // sanity check.
            if (hashWithSaltBytes.Length < nHashSizeInBits)
                return false;

            byte[] SaltBytes = new byte[hashWithSaltBytes.Length - nHashSizeInBits];

            Array.Copy(hashWithSaltBytes, nHashSizeInBits, SaltBytes, 0, SaltBytes.Length);

            // call this function with original salt bytes
            string strGeneratedHash = ComputeHash(strPlainText, SaltBytes);

            return (strHashValue == strGeneratedHash);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// has a given string using a certain hashing method; a random salt value
        /// is used
        /// </summary>
        /// <param name="strPlainText"></param>
        /// <param name="SaltBytes"></param>
        /// <returns></returns>
        string ComputeHash(string strPlainText, Byte[] SaltBytes)
        {
            if (SaltBytes == null)
                GenerateSalt(ref SaltBytes);
            
            // get the raw bytes of the string to hash
            Byte[] plainTextBytes = Encoding.UTF8.GetBytes(strPlainText);

            // add salt to plain text
            Byte[] plainTextWithSaltBytes = new Byte[plainTextBytes.Length + SaltBytes.Length];

            Array.Copy(plainTextBytes, plainTextWithSaltBytes, plainTextBytes.Length);

            Array.Copy(SaltBytes, 0, plainTextWithSaltBytes, plainTextBytes.Length, SaltBytes.Length);

            HashAlgorithm hashclass = AllocateHash(_eHashType);

            Byte[] HashBytes = hashclass.ComputeHash(plainTextWithSaltBytes);

            // generate hash with salt
            Byte[] hashWithSaltBytes = new Byte[HashBytes.Length + SaltBytes.Length];

            // Copy the main hash
            Array.Copy(HashBytes, hashWithSaltBytes, HashBytes.Length);

            // Copy the salt separately
            Array.Copy(SaltBytes, 0, hashWithSaltBytes, HashBytes.Length, SaltBytes.Length);

            // Create a base 64 encoded string to convert it into a string
            return Convert.ToBase64String(hashWithSaltBytes);
        }

        /// <summary>
        /// generates a salt value; unless we use static salt, we use basic, non guessable 
        /// random salt here that is attached to the end of the hash.
        /// </summary>
        void GenerateSalt(ref Byte[] SaltBytes)
        {
            if (UseStaticSalt)
            {
                // static uses fixed seed
                SaltBytes = new Byte[_StaticSaltSize]; // min<=size<=max
                Random rDummy = new Random(123);
                rDummy.NextBytes(SaltBytes);
            }
            else
            {
                // seed varies over time
                int nSaltMin = 4;
                int nSaltMax = 8;
                Random rDummy = new Random();
                int nSaltSize = rDummy.Next(nSaltMin, nSaltMax);
                SaltBytes = new Byte[nSaltSize];
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                rng.GetNonZeroBytes(SaltBytes);
            }
        }

        HashAlgorithm AllocateHash(eHashType eHash)
        {
            switch (eHash)
            {
                case eHashType.SHA1:
                    return new SHA1Managed();
                case eHashType.SHA256:
                    return new SHA256Managed();
                case eHashType.SHA384:
                    return new SHA384Managed();
                case eHashType.SHA512:
                    return new SHA512Managed();
                default:
                    return new MD5CryptoServiceProvider();
            }
        }

        int GetHashSize(eHashType eHash)
        {
            switch (eHash)
            {
                case eHashType.SHA1:
                    return 160;     // 20 bytes = 160 bits
                case eHashType.SHA256:
                    return 256;     // 32 bytes = 256 bits
                case eHashType.SHA384:
                    return 384;     // 48 bytes = 384 bits
                case eHashType.SHA512:
                    return 512;     // 64 bytes = 512 bits
                default:
                    return 128;     // 16 bytes = 128 bits (MD5)
            }
        }
        #endregion
    }
}
