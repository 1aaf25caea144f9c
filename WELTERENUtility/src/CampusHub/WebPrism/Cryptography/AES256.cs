using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace CampusHub.WebPrism.Cryptography
{
    /// <summary>
    /// AES-256 (CBC, PKCS7) keyed by a password, and SHA-256, for the HUB calls of
    /// AESRijndealWrapper and StringHashWrapper. The key comes from the password through
    /// PBKDF2 (Rfc2898DeriveBytes) with a random salt; the salt and IV lead the cipher text.
    /// </summary>
    public class AES256
    {
        const int SaltSize = 16;
        const int Iterations = 10000;

        #region Public methods

        public string AESEncryptString(string strData, string strPassword)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(strData), strPassword));
        }

        public string AESDecryptString(string strData, string strPassword)
        {
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(strData), strPassword));
        }

        /// <summary>
        /// Returns false when the file cannot be read, written or encrypted.
        /// </summary>
        public bool AESEncryptFile(string strInFileName, string strOutFileName, string strPassword)
        {
            try
            {
                File.WriteAllBytes(strOutFileName, Encrypt(File.ReadAllBytes(strInFileName), strPassword));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the file cannot be read or written, or the password is wrong.
        /// </summary>
        public bool AESDecryptFile(string strInFileName, string strOutFileName, string strPassword)
        {
            try
            {
                File.WriteAllBytes(strOutFileName, Decrypt(File.ReadAllBytes(strInFileName), strPassword));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// SHA-256 of the UTF-8 text, as 64 lower-case hex digits.
        /// </summary>
        public string SHA256(string strPlainText)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(strPlainText));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        #endregion

        #region Private methods

        static byte[] Encrypt(byte[] data, string strPassword)
        {
            byte[] salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);

            using (var aes = CreateAes(strPassword, salt))
            {
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    ms.Write(salt, 0, salt.Length);
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        cs.Write(data, 0, data.Length);
                    return ms.ToArray();
                }
            }
        }

        static byte[] Decrypt(byte[] data, string strPassword)
        {
            byte[] salt = new byte[SaltSize];
            Array.Copy(data, salt, SaltSize);

            using (var aes = CreateAes(strPassword, salt))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int start = SaltSize + iv.Length;
                using (var decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(data, start, data.Length - start);
            }
        }

        static Aes CreateAes(string strPassword, byte[] salt)
        {
            var aes = Aes.Create();
            aes.KeySize = 256;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var kdf = new Rfc2898DeriveBytes(strPassword, salt, Iterations))
                aes.Key = kdf.GetBytes(32);
            return aes;
        }

        #endregion
    }
}
