/*
 * Exposes AES encryption and decryption to COM callers as strings, byte arrays or files. Each
 * method builds a new AESRijndael or AES256 object, so no key material or settings carry over
 * between calls. The AESRijndael paths set the passphrase, PCI flag and either an IV or a salt,
 * then call Init before the single encrypt or decrypt step.
 */
using System;
using System.Runtime.InteropServices;

using CampusHub.WebPrism.Cryptography;

namespace WELTEREN.Utility
{

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("WELTERENUtility.AESRijndael")]
	[GuidAttribute("A3177C2A-CFCB-42cc-A630-D74E9105105D")]
	public class AESRijndealWrapper : IAESRijndael
	{
		public string Encrypt(string strKey, string strInitVector, string strPlainText, bool PCI = false)
		{
			// The instance is configured with passphrase, PCI flag and IV before Init, and is then
			// used for just this one Encrypt call.
			var aes = new AESRijndael();
			aes.PassPhrase = strKey;
			aes.PCI = PCI;
			aes.IV = strInitVector;
			aes.Init();
			return aes.Encrypt(strPlainText);
		}

		public IntPtr Decrypt(string strKey, string strInitVector, string strCipherText, bool PCI = false)
		{
			var aes = new AESRijndael();
			aes.PassPhrase = strKey;
			aes.PCI = PCI;
			aes.IV = strInitVector;
			aes.Init();
			// Plaintext leaves as an unmanaged BSTR built from the SecureString. The COM caller
			// owns that memory and must free it, for example with Marshal.ZeroFreeBSTR.
			return Marshal.SecureStringToBSTR(aes.DecryptSS(strCipherText));
		}

		/// <summary>
		/// The HUB methods take only a password: no IV, salt or PCI flag reaches AES256.
		/// </summary>
		public string HUBEncrypt(string strData, string strPassword)
		{
			var aes = new AES256();
			return aes.AESEncryptString(strData, strPassword);
		}
		public string HUBDecrypt(string strData, string strPassword)
		{
			var aes = new AES256();
			return aes.AESDecryptString(strData, strPassword);
		}

		public bool HUBEncryptFile(string strInFileName, string strOutFileName, string strPassword)
		{
			var aes = new AES256();
			return aes.AESEncryptFile(strInFileName, strOutFileName, strPassword);
		}

		public bool HUBDecryptFile(string strInFileName, string strOutFileName, string strPassword)
		{
			var aes = new AES256();
			return aes.AESDecryptFile(strInFileName, strOutFileName, strPassword);
		}
		
		public string EncryptWithInitSalt(string strKey, string strPlainText, int nSalt, bool PCI = false, string strSalt = "")
		{
			var aes = new AESRijndael();
			aes.PassPhrase = strKey;
			// A seed of -1 selects the string salt; any other value becomes SaltSeed and strSalt
			// is ignored. For example, nSalt = 5 sets SaltSeed to 5 and leaves SaltValue unset.
			if (nSalt != -1) {
				aes.SaltSeed = nSalt;
			} else {
				aes.SaltValue = strSalt;
			}
			aes.PCI = PCI;
			aes.Init();
			return aes.Encrypt(strPlainText);
		}

		public IntPtr DecryptWithInitSalt(string strKey, string strCipherText, int nSalt, bool PCI = false, string strSalt = "")
		{
			var aes = new AESRijndael();
			aes.PassPhrase = strKey;
			// Uses the same salt choice as EncryptWithInitSalt, so both sides must pass the same
			// nSalt or strSalt.
			if (nSalt != -1) {
				aes.SaltSeed = nSalt;
			} else {
				aes.SaltValue = strSalt;
			}
			aes.PCI = PCI;
			aes.Init();
			return Marshal.SecureStringToBSTR(aes.DecryptSS(strCipherText));
		}

		public Byte[] ICVServerEncrypt(string strKey, string strIV, Byte[] PlainText, bool PCI = false)
		{
			var aes = new AESRijndael();
			// The byte-array variants turn off GenerateKey and set MaxSaltLen to 0 before Init,
			// unlike the string methods.
			aes.GenerateKey = false;
			aes.PassPhrase = strKey; 
			aes.MaxSaltLen = 0;
			aes.PCI = PCI;
			aes.IV = strIV;
			aes.Init();
			return aes.EncryptToBytes(PlainText);
		}
		public Byte[] ICVServerDecrypt(string strKey, string strIV, Byte[] CipherText, bool PCI = false)
		{
			var aes = new AESRijndael();
			aes.GenerateKey = false;
			aes.PassPhrase = strKey;
			aes.MaxSaltLen = 0;
			aes.PCI = PCI;
			aes.IV = strIV;
			aes.Init();
			return aes.DecryptToBytes(CipherText);
		}

	}
}
