/*
 * Checks the add-in's encryption, hashing and report user-function classes by round trips.
 * Whatever one call encrypts or hashes, the matching call must give back or verify, and a wrong
 * pass phrase or wrong text must not.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using CRUFL_WELTEREN_Addin;
using WELTEREN.Utility;
using Xunit;

namespace WELTEREN.Tests
{
    public class CryptoJobsTests
    {
        /// <summary>
        /// Reads a BSTR returned by a wrapper's Decrypt method, then zeroes and frees it, so each
        /// returned string is released exactly once.
        /// </summary>
        static string FromBstr(IntPtr bstr)
        {
            try { return Marshal.PtrToStringBSTR(bstr); }
            finally { Marshal.ZeroFreeBSTR(bstr); }
        }

        [Fact]
        public void U7_AesWrapperRoundTripsAndKeyMustMatch()
        {
            var aes = new AESRijndealWrapper();
            string cipher = aes.Encrypt("store pass phrase", "", "4111111111111111", true);
            Assert.NotEqual("4111111111111111", cipher);
            Assert.Equal("4111111111111111", FromBstr(aes.Decrypt("store pass phrase", "", cipher, true)));
            // A different pass phrase must fail rather than give other text; ThrowsAny accepts any
            // exception type.
            Assert.ThrowsAny<Exception>(() => FromBstr(aes.Decrypt("another phrase", "", cipher, true)));

            string salted = aes.EncryptWithInitSalt("store pass phrase", "secret", -1, false, "store salt value");
            Assert.Equal("secret", FromBstr(aes.DecryptWithInitSalt("store pass phrase", salted, -1, false, "store salt value")));
        }

        [Fact]
        public void U7_HubStringsAndFilesRoundTripThroughAes256()
        {
            var aes = new AESRijndealWrapper();
            string cipher = aes.HUBEncrypt("hub data", "pw");
            Assert.Equal("hub data", aes.HUBDecrypt(cipher, "pw"));

            string plain = Path.GetTempFileName(), enc = plain + ".enc", dec = plain + ".dec";
            File.WriteAllText(plain, "line 1\nline 2");
            Assert.True(aes.HUBEncryptFile(plain, enc, "pw"));
            // The wrong password is tried first and must give false, so the later right-password
            // call shows that the same encrypted file still decrypts.
            Assert.False(aes.HUBDecryptFile(enc, dec, "wrong"));
            Assert.True(aes.HUBDecryptFile(enc, dec, "pw"));
            Assert.Equal("line 1\nline 2", File.ReadAllText(dec));
        }

        [Fact]
        public void U9_SaltedHashVerifiesOnlyItsOwnText()
        {
            var hash = new StringHashWrapper();
            string h1 = hash.ComputeHash("password1");
            // Two hashes of the same text differ, so ComputeHash salts each call, yet VerifyHash
            // still accepts h1 for its own text.
            Assert.NotEqual(h1, hash.ComputeHash("password1"));
            Assert.True(hash.VerifyHash("password1", h1));
            Assert.False(hash.VerifyHash("password2", h1));
            // HubComputeHashSHA256 takes no salt, so its output is compared to a fixed digest.
            Assert.Equal("ef90f6610e9617bd78a1839bb56e9a2f48d78f8725b74777fc3b0f0161bcdb9c", hash.HubComputeHashSHA256("password123"));
        }

        [Fact]
        public void C1_C2_CrystalUserFunctionsDecryptAndMask()
        {
            var aes = new AESRijndael { PassPhrase = "report phrase", PCI = true };
            aes.Init();
            var ufl = new WELTERENCrystal_UFL();
            Assert.Equal("4111111111111111", ufl.Decrypt("report phrase", aes.Encrypt("4111111111111111")));
            Assert.Equal("XXXXXXXXXXXX1111", ufl.DecryptMasking("report phrase", aes.Encrypt("4111111111111111")));
            Assert.Equal("XXXXXXXXXXXX1234", ufl.DecryptMasking("report phrase", aes.Encrypt("$1234567")));
            // A value of only three digits comes back trimmed and without X padding.
            Assert.Equal("123", ufl.DecryptMasking("report phrase", aes.Encrypt(" 123 ")));
            Assert.Equal("", ufl.Decrypt("", ""));
        }

        [Fact]
        public void C2_DecryptMaskingPassesAnEmptyFieldThrough()
        {
            // A null encrypted field gives null rather than an empty string or an exception.
            Assert.Null(new WELTERENCrystal_UFL().DecryptMasking("report phrase", null));
        }
    }
}
