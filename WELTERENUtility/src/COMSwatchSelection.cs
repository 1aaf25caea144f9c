/*
 * Shows a formSwatch dialog for an image file at a starting point and lets COM callers read the
 * form's X and Y afterwards. SwatchDialog must run before GetX, GetY or CleanUp, since all three
 * use the form it creates.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    [Guid("74701CE9-3358-4873-A43F-C663891F3F45")]
    [ProgId("WELTEREN.Utility.SwatchSelection")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class COMSwatchSelection : ISwatchSelection
    {
        private formSwatch _formSwatch;
        public void SwatchDialog(string ImageFile, int nX, int nY)
        {
            _formSwatch = new formSwatch();
            _formSwatch.ImageFile(ImageFile);
            _formSwatch.SetXY(nX, nY);
            _formSwatch.ShowDialog();
        }

        public int GetX()
        {
            return _formSwatch.X;
        }

        public int GetY()
        {
            return _formSwatch.Y;
        }

        public void CleanUp()
        {
            _formSwatch.Dispose();
        }
    }
}
