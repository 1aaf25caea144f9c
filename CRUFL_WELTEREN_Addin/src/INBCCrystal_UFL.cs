using System;
using System.Runtime.InteropServices;



namespace CRUFL_WELTEREN_Addin
{
    /// <summary>
    /// The user functions that Crystal Reports calls on WELTERENCrystal_UFL.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("5A1C3E7B-0D2F-4B8E-9C61-7F4A2D9E3B10")]
    public interface INBCCrystal_UFL
    {
        [DispId(1)]
        string Decrypt(string strPassPhrase, string strEncryptedText);

        [DispId(2)]
        string DecryptMasking(string strPassPhrase, string strEncryptedText);
    }
}
