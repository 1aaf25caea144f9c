/*
 * Declares a late-bound COM interface with two members: one turns two int seeds and an int mode
 * into a string, and one returns a new int seed.
 */
using System;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("D41EC944-8BAD-4cbc-B482-F3098A4B7808")]
    public interface IDecryptor63
    {
        [DispId(1)]
        string GenerateDecryptor(int nSeedA, int nSeedB, int nMode);

        [DispId(2)]
        int GenerateSeed();
    }
}
