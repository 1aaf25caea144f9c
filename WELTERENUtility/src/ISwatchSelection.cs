using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    /// <summary>
    /// SwatchDialog takes an image file and starting coordinates. GetX and GetY read back the
    /// chosen point afterward, and CleanUp is a separate call.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("26fa1310-e329-4133-8c91-585fc3fd3222")]
    public interface ISwatchSelection
    {
        [DispId(1)]
        void SwatchDialog(string ImageFile, int nX, int nY);

        [DispId(2)]
        int GetX();

        [DispId(3)]
        int GetY();

        [DispId(4)]
        void CleanUp();
    }
}
