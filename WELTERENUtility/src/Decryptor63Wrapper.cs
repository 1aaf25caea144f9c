/*
 * Exposes Decryptor63 to COM. GenerateDecryptor builds a decryptor string from two seeds, and
 * GenerateSeed supplies a random seed for it.
 */
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
	[ComVisible(true)]
	[ProgId("WELTERENUtility.Decryptor63")]
	[GuidAttribute("70549166-25C2-48a1-A75A-3172ADADFC44")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Decryptor63Wrapper : IDecryptor63
	{

		public string GenerateDecryptor(int nSeedA, int nSeedB, int nMode)
		{
			var dec = new Decryptor63();
			// Mode 1 turns HashDecryptor off; any other mode keeps the Decryptor63 default.
			if (nMode == 1) {
				dec.HashDecryptor = false;
			}
			return dec.GenerateDecryptor(nSeedA, nSeedB);
		}

		public int GenerateSeed()
		{
			return AESRijndael.GenerateRandomNumber(-1, -1);
		}
	}
}
