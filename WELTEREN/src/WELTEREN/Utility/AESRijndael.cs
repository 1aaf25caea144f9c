/*
 * Encrypts and decrypts bytes and strings with Rijndael, turning the properties the caller sets
 * into a key, an IV and a pair of cipher transforms when Init runs. Init must run after the
 * properties are set and before any Encrypt or Decrypt overload, because both transforms stay null
 * until then. Every string and base64 overload funnels into EncryptToBytes or DecryptToBytes.
 * Encryption prepends a random-length salt whose length is packed into the low bits of its first
 * four bytes, and decryption unpacks that length to strip the salt. In PCI mode a random IV leads
 * each ciphertext, and decryption reads it back and rebuilds the key and decryptor on every call.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Security;   

namespace WELTEREN.Utility
{
    #region Documentation

    /// <summary>
    /// This class uses Rijndael (one of the AES Encryption Standards) to encrypt and decrypt data.
    /// </summary>
    #endregion
    public class AESRijndael
    {
        #region Member Variables

        /// <summary>
        /// Built by Init from the derived key and IV; in PCI mode DecryptToBytes replaces the
        /// decryptor on every call.
        /// </summary>
        private ICryptoTransform _encryptor = null;
        private ICryptoTransform _decryptor = null;

        /// <summary>
        /// -1 means unset. Init raises a minimum below 4 to 4 and turns a maximum outside 0..255
        /// into 8; a maximum of 0, or one below the minimum, turns salting off in both directions.
        /// </summary>
        private int _minSaltLen = -1;
        private int _maxSaltLen = -1;
        /// <summary>
        /// When cleared, Init uses the UTF-8 bytes of PassPhrase as the key itself instead of
        /// deriving one.
        /// </summary>
        private bool _bGenerateKey = true;
        private PaddingMode _padding = PaddingMode.PKCS7;
        /// <summary>
        /// Makes Init use a random IV, makes EncryptToBytes put that IV in front of its output, and
        /// makes DecryptToBytes read the IV back from its input.
        /// </summary>
        private bool _pci = false;

        // Holds Key and IV values
        private byte[] _keyBytes;
        /// <summary>
        /// Kept so EncryptToBytes can prefix the IV in PCI mode; in that mode DecryptToBytes
        /// overwrites it with the IV read from the ciphertext.
        /// </summary>
        private byte[] _initVectorBytes;

        #endregion

        #region Constructor

        /// <summary>
        /// KeySize -1 lets Init choose 256 bits, and SaltSeed 0 makes salts come from the
        /// cryptographic generator.
        /// </summary>
        public AESRijndael()
        {
			// Use defaults
            KeySize = -1;
            HashAlgorithm = DEFAULT_HASH_ALGORITHM;
            // Iteration count given to both key derivation classes; the encrypting and decrypting
            // sides must use the same value or their keys differ.
            PasswordIterations = 1042;
            IV = DefaultIV;
            SaltSeed = 0;
        }

        #endregion

        #region Properties

		/// <summary>
		/// Pass phrase used to generate the key.
		/// </summary>
		public string PassPhrase { get; set; }

		/// <summary>
		/// Initialization vector (IV).
		/// </summary>
		public string IV { get; set; }

		/// <summary>
		/// Seed used to create the salt. 
		/// If set, allows the reproduction of the same salt.
		/// </summary>
		public int SaltSeed { get; set; }

		/// <summary>
		/// Key size in bits. Valid values are 128, 192, and 256. 
		/// Defaults to 256.
		/// </summary>
        public int KeySize { get; set; }

		/// <summary>
		/// Value of min salt length.
		/// </summary>
		public int MinSaltLen
		{
			get { return _minSaltLen; }
			set { _minSaltLen = value; }
		}

		/// <summary>
		/// Value of max salt length.
		/// </summary>
		public int MaxSaltLen
		{
			get { return _maxSaltLen; }
			set { _maxSaltLen = value; }
		}

		/// <summary>
		/// Padding mode.
		/// </summary>
		public PaddingMode Padding
		{
			get { return _padding; }
			set { _padding = value; }
		}

		/// <summary>
		/// Generate Key by default and also allow the Key value to manually set
		/// </summary>
		public bool GenerateKey
		{
			set { _bGenerateKey = value; }
		}

		/// <summary>
		/// PCI compliant functionality if true
		/// </summary>
		public bool PCI
		{
			set { _pci = value; }
		}

		/// <summary>
		/// Only used when the salt is empty and PasswordDeriveBytes is chosen; Init normalizes it,
		/// so "sha-1" becomes "SHA1".
		/// </summary>
		private string HashAlgorithm { get; set; }
		/// <summary>
		/// When set, its ASCII bytes are the derivation salt in Init and in the PCI branch of
		/// DecryptToBytes, replacing the empty or IV-based salt.
		/// </summary>
		public string SaltValue { get; set; }
		private int PasswordIterations { get; set; }

		private static string DefaultIV
		{
			// Comes from an external GetIV helper; its ASCII bytes become the IV in non-PCI mode.
			get { return SelvaNix.GlobalFunctions.GetIV(); }
		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Initializes the cyhpher.
        /// </summary>
		public void Init()
		{
			// Verify min and max salt limits
			if (MinSaltLen < MIN_ALLOWED_SALT_LEN)
				MinSaltLen = DEFAULT_MIN_SALT_LEN;
			// The salt length is stored in eight bits spread over four bytes, so 255 is the
			// largest length that can be read back.
			if (MaxSaltLen < 0 || MaxSaltLen > MAX_ALLOWED_SALT_LEN)
				MaxSaltLen = DEFAULT_MAX_SALT_LEN;

			// Check key size
			if (KeySize <= 0)
				KeySize = DEFAULT_KEY_SIZE;

			// Verify hash algorithm
			if (HashAlgorithm == null)
				HashAlgorithm = DEFAULT_HASH_ALGORITHM;
			else
				HashAlgorithm = HashAlgorithm.ToUpper().Replace("-", "");

			// PCI mode uses 16 random bytes. Otherwise the IV string is read as ASCII, and a null
			// IV gives an empty array, which later selects ECB mode.
			byte[] initVectorBytes = null;
			if (_pci)
			{
				initVectorBytes = GenerateRandomIV();
			}
			else
			{
				if (null == IV)
					initVectorBytes = new byte[] { };
				else
					initVectorBytes = Encoding.ASCII.GetBytes(IV);
			}

			byte[] saltValueBytes = null;
			// In PCI mode with no SaltValue the random IV doubles as the salt, so DecryptToBytes
			// can recompute the same key from the IV at the front of the ciphertext.
			if (String.IsNullOrEmpty(SaltValue))
			{
				if (_pci)
					saltValueBytes = initVectorBytes;
				else
					saltValueBytes = new byte[] { };
			}
			else
			{
				saltValueBytes = Encoding.ASCII.GetBytes(SaltValue);
			}

			// Get key bytes
			byte[] keyBytes = null;
			if (_bGenerateKey)
			{
				// An empty salt goes to PasswordDeriveBytes with the configured hash; any other
				// salt goes to Rfc2898DeriveBytes, which ignores HashAlgorithm. KeySize 256 asks
				// for 32 bytes.
				if (0 == saltValueBytes.Length)
				{
					// Derive the key with PasswordDeriveBytes
					PasswordDeriveBytes rfc = new
						PasswordDeriveBytes(PassPhrase, saltValueBytes, HashAlgorithm, PasswordIterations);
					keyBytes = rfc.GetBytes(KeySize / 8);
				}
				else
				{
					// Create a Rfc2898 password
					Rfc2898DeriveBytes rfc =
						new Rfc2898DeriveBytes(PassPhrase, saltValueBytes, PasswordIterations);
					keyBytes = rfc.GetBytes(KeySize / 8);
				}
			}
			else
			{
				// The pass phrase bytes are used unchanged as the key, so they must be 16, 24 or
				// 32 bytes long for Rijndael to accept them.
				keyBytes = Encoding.UTF8.GetBytes(PassPhrase);
			}

			// Set Rijndael symmetric encryption algorithm
			RijndaelManaged rij = new RijndaelManaged();
			rij.Padding = Padding;
			// ECB needs no IV, so an empty IV array selects it; any non-empty IV selects CBC.
			if (0 == initVectorBytes.Length)
				rij.Mode = CipherMode.ECB;
			else
				rij.Mode = CipherMode.CBC;

			_encryptor = rij.CreateEncryptor(keyBytes, initVectorBytes);
			_decryptor = rij.CreateDecryptor(keyBytes, initVectorBytes);

			_keyBytes = keyBytes;
			_initVectorBytes = initVectorBytes;
		}

		/// <summary>
		/// Sixteen bytes from the cryptographic generator, the size of one 128-bit Rijndael block,
		/// which CBC needs as its IV length.
		/// </summary>
		private byte[] GenerateRandomIV()
		{
			byte[] randomIV = new byte[DEFAULT_IV_BYTE_LEN];
			RNGCryptoServiceProvider rngProvider = new RNGCryptoServiceProvider();
			rngProvider.GetBytes(randomIV);
			return randomIV;
		}

		/// <summary>
		/// Encrypts specified plaintext using Rijndael symmetric key algorithm
		/// and returns a base64-encoded result.
        /// </summary>
        /// <param name="plainText">Plaintext value to be encrypted.</param>
		/// <returns>Cipher text formatted as a base64-encoded string.</returns>
		public string Encrypt(string plainText)
		{
			// Text is encoded as UTF-8 before encryption, matching the UTF-8 decoding in Decrypt
			// and DecryptSS.
			return (Encrypt(Encoding.UTF8.GetBytes(plainText)));
		}

		/// <summary>
		/// Encrypts specified plaintext using Rijndael symmetric key algorithm
		/// and returns a base64-encoded result.
		/// </summary>
		/// <param name="plainTextBytes">Plaintext value to be encrypted.</param>
		/// <returns>Cipher text formatted as a base64-encoded string.</returns>
		public string Encrypt(byte[] plainTextBytes)
		{
			return (Convert.ToBase64String(EncryptToBytes(plainTextBytes)));
		}

		/// <summary>
		/// Encrypts specified plaintext using Rijndael symmetric key algorithm
		/// and returns the encrypted data as a byte array.
		/// </summary>
		/// <param name="plainText">Plaintext value to be encrypted.</param>
		/// <returns>Encrypted bytes.</returns>
		public byte[] EncryptToBytes(string plainText)
		{
			return EncryptToBytes(Encoding.UTF8.GetBytes(plainText));
		}

		/// <summary>
		/// Encrypts specified plaintext using Rijndael symmetric key algorithm
		/// and returns the encrypted data as a byte array.
		/// </summary>
		/// <param name="plainTextBytes">Plaintext value to be encrypted.</param>
		/// <returns>Encrypted bytes.</returns>
		public byte[] EncryptToBytes(byte[] plainTextBytes)
		{
			// The salt goes in front of the plaintext before encryption; DecryptToBytes expects
			// its length bits in the first four decrypted bytes.
			plainTextBytes = AddSalt(plainTextBytes);

			// Create encryption stream
			MemoryStream memStream = new MemoryStream();
			CryptoStream encStream = new CryptoStream(memStream, _encryptor, CryptoStreamMode.Write);

			// Encrypt plain text and write it to memory stream
			encStream.Write(plainTextBytes, 0, plainTextBytes.Length);
			// Pads and writes the final block; without this call the last block would be missing
			// when ToArray runs.
			encStream.FlushFinalBlock();

			// Read encrypted value from memory stream
			byte[] cipherTextBytes = memStream.ToArray();

			// Close both streams
			memStream.Close();
			encStream.Close();

			// Prepend IV bytes if pci == true
			if (_pci)
			{
				// Add the IV bytes to the front of cipherTextBytes array
				Array.Resize<byte>(ref cipherTextBytes, _initVectorBytes.Length + cipherTextBytes.Length);
				// Array.Copy treats overlapping ranges in one array as if it copied through a
				// temporary buffer, so the ciphertext moves right intact. For example, 32 bytes of
				// ciphertext become 48 bytes, with the IV at 0..15 and the ciphertext at 16..47.
				Array.Copy(cipherTextBytes, 0, cipherTextBytes, _initVectorBytes.Length, cipherTextBytes.Length - _initVectorBytes.Length);
				Array.Copy(_initVectorBytes, 0, cipherTextBytes, 0, _initVectorBytes.Length);
			}
			// Return encrypted value	   
			return cipherTextBytes;
		}

		public SecureString DecryptSS(string cipherText)
		{
			return DecryptSS(Convert.FromBase64String(cipherText));
		}

		/// <summary>
		/// Decodes the decrypted bytes as UTF-8 and returns them as a SecureString.
		/// </summary>
		public SecureString DecryptSS(byte[] cipherTextBytes)
		{
			// Decrypt
			char[] chars = Encoding.UTF8.GetChars(DecryptToBytes(cipherTextBytes));

			// Load into SecureString and clear the array
			SecureString ss = new SecureString();
			for (int i = 0; i < chars.Length; i++)
			{
				ss.AppendChar(chars[i]);
				// Each character in the array is overwritten right after it is appended, so the
				// char array does not keep the text.
				chars[i] = '0';
			}

			return ss;
		}

		/// <summary>
		/// Decrypts specified ciphertext using Rijndael symmetric key algorithm.
		/// </summary>
		/// <param name="cipherText">Base64-formatted ciphertext value.</param>
		/// <returns>Decrypted string.</returns>
		public string Decrypt(string cipherText)
		{
			return (Decrypt(Convert.FromBase64String(cipherText)));
		}

		/// <summary>
		/// Decrypts specified ciphertext using Rijndael symmetric key algorithm.
		/// </summary>
		/// <param name="cipherTextBytes">Array of encrypted bytes.</param>
		/// <returns>Decrypted string.</returns>
		public string Decrypt(byte[] cipherTextBytes)
		{
			return Encoding.UTF8.GetString(DecryptToBytes(cipherTextBytes));
		}

		/// <summary>
		/// Decrypts specified ciphertext using Rijndael symmetric key algorithm.
		/// </summary>
		/// <param name="cipherText">Base64-formatted ciphertext.</param>
		/// <returns>Decrypted bytes.</returns>
		public byte[] DecryptToBytes(string cipherText)
		{
			return DecryptToBytes(Convert.FromBase64String(cipherText));
		}

		/// <summary>
		/// Decrypts specified ciphertext using Rijndael symmetric key algorithm.
		/// Bytes are stripped of the prepended salt bytes that were
		/// added during the encryption phase.
		/// </summary>
		/// <param name="cipherTextBytes">Array of encrypted bytes.</param>
		/// <returns>Decrypted bytes.</returns>
		public byte[] DecryptToBytes(byte[] cipherTextBytes)
		{
			// Retrieve and remove IV bytes if PCI is TRUE
			if (_pci)
			{
				// Strip the IV bytes from the front of cipherTextBytes array 
				Array.Resize<byte>(ref _initVectorBytes, DEFAULT_IV_LEN);
				// The input has the layout EncryptToBytes writes: a 16-byte IV, then the
				// ciphertext. A 48-byte input gives a 16-byte IV and 32 bytes of ciphertext; input
				// shorter than 16 bytes makes Array.Copy throw.
				Array.Copy(cipherTextBytes, 0, _initVectorBytes, 0, DEFAULT_IV_LEN);
				Array.Copy(cipherTextBytes, DEFAULT_IV_LEN, cipherTextBytes, 0, cipherTextBytes.Length - DEFAULT_IV_LEN);
				Array.Resize<byte>(ref cipherTextBytes, cipherTextBytes.Length - DEFAULT_IV_LEN);

				// Calculate Key here because we need to change saltValue determined by PCI
				byte[] saltValueBytes = null;
				byte[] keyBytes = null;

				// Mirrors Init: the IV is the salt unless SaltValue is set. Because the salt is
				// never empty here, Rfc2898DeriveBytes is always used, which is the branch Init
				// also took.
				saltValueBytes = _initVectorBytes;
				if (!String.IsNullOrEmpty(SaltValue))
					saltValueBytes = Encoding.ASCII.GetBytes(SaltValue);

				if (_bGenerateKey)
				{
					// Create a Rfc2898 password
					Rfc2898DeriveBytes rfc =
						new Rfc2898DeriveBytes(PassPhrase, saltValueBytes, PasswordIterations);
					keyBytes = rfc.GetBytes(KeySize / 8);
				}
				else
				{
					keyBytes = Encoding.UTF8.GetBytes(PassPhrase);
				}

				// Set Rijndael symmetric encryption algorithm
				RijndaelManaged rij = new RijndaelManaged();
				rij.Padding = Padding;
				// The IV read from the input is always 16 bytes long, so CBC is used without a
				// check.
				rij.Mode = CipherMode.CBC;

				_decryptor = rij.CreateDecryptor(keyBytes, _initVectorBytes);
			}

			// Read encrypted value from the stream
			MemoryStream memStream = new MemoryStream(cipherTextBytes);
			// Decrypted output is never longer than the ciphertext, so a buffer of the same length
			// can hold it; byteCount says how many of those bytes the stream produced.
			byte[] plainTextBytes = new byte[cipherTextBytes.Length];

			// Read encrypted value from memory stream
			CryptoStream encStream = new CryptoStream(memStream, _decryptor, CryptoStreamMode.Read);
			int byteCount = encStream.Read(plainTextBytes, 0, plainTextBytes.Length);

			// Close both streams
			memStream.Close();
			encStream.Close();

			// Extract and strip salt bytes
			int saltLength = 0;

			// Once Init has bounded MaxSaltLen to 0..255, this test is the exact opposite of
			// AddSalt's skip test, so salt is stripped exactly when it was added.
			if ((MaxSaltLen > 0) && (MaxSaltLen >= MinSaltLen))
			{
				// Rebuilds the length from two bits of each of the first four bytes. For a 6-byte
				// salt, byte 0 contributes 2 and byte 1 contributes 4, giving 6.
				saltLength = (plainTextBytes[0] & 0x03) |
							 (plainTextBytes[1] & 0x0C) |
							 (plainTextBytes[2] & 0x30) |
							 (plainTextBytes[3] & 0xC0);
			}

			// Store salt-stripped value in a new array of bytes
			byte[] resultBytes = new byte[byteCount - saltLength];
			// The plaintext starts right after the salt; 14 decrypted bytes with a 6-byte salt
			// give 8 result bytes.
			Array.Copy(plainTextBytes, saltLength, resultBytes, 0, byteCount - saltLength);
			return resultBytes;
		}


		#endregion

		#region Private Methods

		private byte[] AddSalt(byte[] plainTextBytes)
		{
			// There is no salt when the maximum is 0 or below the minimum, and the plaintext is
			// then returned unchanged.
			if ((MaxSaltLen == 0) || (MaxSaltLen < MinSaltLen))
				return plainTextBytes;

			// Generate salt
			byte[] saltBytes = GenerateSalt();

			// Allocate space

			byte[] plainTextBytesWithSalt = new byte[plainTextBytes.Length + saltBytes.Length];

			// Copy salt and plaintext into a new array
			Array.Copy(saltBytes, plainTextBytesWithSalt, saltBytes.Length);
			// The salt comes first, then the plaintext; a 6-byte salt and 10 bytes of text give 16
			// bytes.
			Array.Copy(plainTextBytes, 0, plainTextBytesWithSalt, saltBytes.Length, plainTextBytes.Length);
			return plainTextBytesWithSalt;
		}

		public byte[] GenerateSalt()
		{
			// Get bytes
			int saltLen = 0;
			// Equal limits give a fixed length. Otherwise the length is drawn from MinSaltLen to
			// MaxSaltLen inclusive, which is 4 to 8 with the defaults.
			if (MinSaltLen == MaxSaltLen)
				saltLen = MinSaltLen;
			else
				saltLen = GenerateRandomNumber(MinSaltLen, MaxSaltLen);
			byte[] saltBytes = new byte[saltLen];

			// If seed is defined then use it
			if (0 != SaltSeed)
			{
				// A non-zero SaltSeed seeds a new System.Random on every call, so every salt of
				// the same length has the same bytes. Otherwise the salt is filled with non-zero
				// cryptographic random bytes.
				Random random = new Random(SaltSeed);
				random.NextBytes(saltBytes);
			}
			else
			{
				RNGCryptoServiceProvider rngProvider = new RNGCryptoServiceProvider();
				// Fill the array with a random value
				rngProvider.GetNonZeroBytes(saltBytes);
			}

			// Add the length - Use lower 2-bits of each byte
			saltBytes[0] = (byte)(saltBytes[0] & 0xFC | saltLen & 0x3);
			// Because & binds tighter than |, each of these lines keeps six bits of a byte and
			// writes two bits of the length: byte 0 takes bits 0-1, this byte bits 2-3, then 4-5
			// and 6-7. Length 6 (binary 110) writes 10 into byte 0 and 01 here. This needs at
			// least four salt bytes, which Init ensures by raising MinSaltLen to 4.
			saltBytes[1] = (byte)(saltBytes[1] & 0xF3 | saltLen & 0xC);
			saltBytes[2] = (byte)(saltBytes[2] & 0xCF | saltLen & 0x30);
			saltBytes[3] = (byte)(saltBytes[3] & 0x3F | saltLen & 0xC0);

			// Return the byte array
			return saltBytes;
		}


		#endregion

		#region Public Static Methods

		/// <summary>
		/// This method is available to generate a random number between a min
		/// and max value. Note that the implementation uses a 4-byte random value
		/// for its seed.
		/// </summary>
		/// <param name="minValue">Minimum value</param>
		/// <param name="maxValue">Maximum value</param>
		/// <returns>A random number between two values</returns>
		public static int GenerateRandomNumber(int minValue, int maxValue)
		{
			// Initialize seed value to random int
			byte[] seedBytes = new byte[4];

			RNGCryptoServiceProvider rngProvider = new RNGCryptoServiceProvider();

			// Fill the array with a random value
			rngProvider.GetBytes(seedBytes);

			// Four cryptographic random bytes become the seed; the pair (-1, -1) returns that raw
			// value, which can be any int, including negatives.
			int seed = BitConverter.ToInt32(seedBytes, 0);

			// Check for a range of -1, -1
			if ((minValue == -1) && (maxValue == -1))
				return seed;

			Random random = new Random(seed);
			// Next excludes its upper bound, so maxValue + 1 makes the range inclusive; a maxValue
			// of int.MaxValue wraps to a negative bound and Next throws.
			return random.Next(minValue, maxValue + 1);
		}

		#endregion

		#region Constants

		private static readonly string DEFAULT_HASH_ALGORITHM = "SHA1";
		private static readonly int DEFAULT_KEY_SIZE = 256;
		/// <summary>
		/// This limit comes from the eight-bit salt length field that GenerateSalt writes.
		/// </summary>
		private static readonly int MAX_ALLOWED_SALT_LEN = 255;
		private static readonly int MIN_ALLOWED_SALT_LEN = 4;
		private static readonly int DEFAULT_MIN_SALT_LEN = MIN_ALLOWED_SALT_LEN;
		private static readonly int DEFAULT_MAX_SALT_LEN = 8;
		/// <summary>
		/// Both values equal one 128-bit block. DecryptToBytes splits its input with
		/// DEFAULT_IV_LEN, while GenerateRandomIV creates DEFAULT_IV_BYTE_LEN bytes, so the two
		/// must stay equal.
		/// </summary>
		private static readonly int DEFAULT_IV_LEN = 16;
		private static readonly int DEFAULT_IV_BYTE_LEN = 16;

		#endregion
	}
}
