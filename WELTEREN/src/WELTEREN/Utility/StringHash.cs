/*
 * Makes and checks salted hashes of strings. The stored form is Base64 of the digest followed by
 * the salt bytes. VerifyHash splits off the salt using the digest size of the algorithm now
 * selected and recomputes. The selected algorithm is the only state that both methods share, so a
 * value must be verified with the same SetHash call that was in effect when it was made.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Data.SqlClient;

namespace WELTEREN.Utility
{
    class StringHash
    {
        private enum eHashType
        {
            SHA1,
            SHA256,
            SHA384,
            SHA512,
            MD5
        }

        private eHashType _eHashType;
        /// <summary>
        /// The salt length in static mode. Setting StaticSaltSize also turns UseStaticSalt on.
        /// </summary>
        private int _StaticSaltSize = 4;

        public StringHash()
        {
            // SHA256 is used until one of the SetHash methods is called.
            _eHashType = eHashType.SHA256; 
            this.UseStaticSalt = false;
        }

        public bool UseStaticSalt { get; set; }

        public int StaticSaltSize
        {
            get
            {
                return _StaticSaltSize;
            }
            set
            {
                _StaticSaltSize = value;
                this.UseStaticSalt = true;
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

        public string ComputeHash(string strPlainText)
        {                       
            return ComputeHash(strPlainText, null);
        }

        public bool VerifyHash(string strPlainText, string strHashValue)
        {
            // FromBase64String throws FormatException when the stored value is not valid Base64.
            byte[] HashInBytes = System.Convert.FromBase64String(strHashValue);
            // GetHashSize gives bits. For SHA256, 256 / 8 = 32 bytes, so a 38-byte decoded value
            // leaves 6 salt bytes.
            int HashSizeInBytes = GetHashSize(_eHashType) / 8;
          
            // A value shorter than one digest cannot hold a digest, so it fails at once.
            if (HashInBytes.Length < HashSizeInBytes)          
                return false;
            
            byte[] SaltBytes = new byte[HashInBytes.Length - HashSizeInBytes];
            System.Array.Copy(HashInBytes, HashSizeInBytes, SaltBytes, 0, SaltBytes.Length);
            
            // Hashes the plain text again with the recovered salt and compares the two Base64
            // strings exactly.
            string ExpectedHashString = ComputeHash(strPlainText, SaltBytes);
            return (strHashValue == ExpectedHashString);
        }

        private string ComputeHash(string strPlainText, byte[] SaltBytes)        
        {
            // Only the public ComputeHash passes null, and that is what makes a fresh salt.
            if (SaltBytes == null)          
                GenerateSalt(out SaltBytes);
            
            byte[] PlainTextBytes = System.Text.Encoding.UTF8.GetBytes(strPlainText);
            // The salt is appended after the UTF-8 bytes of the text before hashing.
            byte[] PlainTextWithSaltBytes = new byte[PlainTextBytes.Length + SaltBytes.Length];

            System.Array.Copy(PlainTextBytes, PlainTextWithSaltBytes, PlainTextBytes.Length);
            System.Array.Copy(SaltBytes, 0, PlainTextWithSaltBytes, PlainTextBytes.Length, SaltBytes.Length);
            
            HashAlgorithm hash = AllocateHash(_eHashType);
            byte[] HashBytes = hash.ComputeHash(PlainTextWithSaltBytes);
                        
            // Output layout: the digest first, then the same salt bytes, which is the layout
            // VerifyHash expects.
            byte[] HashWithSaltBytes = new byte[HashBytes.Length + SaltBytes.Length];
            System.Array.Copy(HashBytes, HashWithSaltBytes, HashBytes.Length);
            System.Array.Copy(SaltBytes, 0, HashWithSaltBytes, HashBytes.Length, SaltBytes.Length);
            
            return System.Convert.ToBase64String(HashWithSaltBytes);
        }         
        
        private void GenerateSalt(out byte[] SaltBytes)        
        {   
            // In static mode the Random is seeded with a constant, so every call makes the same
            // salt bytes for a given StaticSaltSize.
            if (this.UseStaticSalt == true)
            {
                SaltBytes = new byte[_StaticSaltSize];
                Random rand = new Random(123);
                rand.NextBytes(SaltBytes);
            }
            else
            {  
                const int MIN_SALT_SIZE = 4;
                const int MAX_SALT_SIZE = 8;
                
                Random rand = new Random();
                // Random.Next excludes its upper bound, so the salt is 4 to 7 bytes long.
                // GetNonZeroBytes then fills it with no zero bytes.
                int SaltSize = rand.Next(MIN_SALT_SIZE, MAX_SALT_SIZE);
                SaltBytes = new byte[SaltSize];
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                rng.GetNonZeroBytes(SaltBytes);
            }
        }
       
        private HashAlgorithm AllocateHash(eHashType eHash)    
        {
            switch (eHash)
            {
                case eHashType.SHA1:
                    return (new SHA1Managed());
                case eHashType.SHA256:
                    return (new SHA256Managed());
                case eHashType.SHA384:
                    return (new SHA384Managed());
                case eHashType.SHA512:
                    return (new SHA512Managed());                    
                // Any other value falls through to MD5, which matches the 128 bits that
                // GetHashSize returns for it.
                default:
                    return (new MD5CryptoServiceProvider());
            }
        }

        private int GetHashSize(eHashType eHash)
        {
            switch (eHash)
            {
                case eHashType.SHA1:
                    return (160);
                case eHashType.SHA256:
                    return (256);
                case eHashType.SHA384:
                    return (384);
                case eHashType.SHA512:
                    return (512);
                default:
                    return (128);
            }
        }
    }
}
