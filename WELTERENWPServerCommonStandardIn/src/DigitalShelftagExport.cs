/*
 * Registers a COM-visible exporter that gives ExportBase its own prefix string and runs only the
 * export step when the base class calls its import/export hook.
 */
using System;
using System.Runtime.InteropServices;
namespace WELTEREN.WPServer.Common.Standard_Interfaces
{
    [ProgId("WELTEREN.Wpserver.DigitalShelftagExport")]
    [Guid("1AB2D8C9-057C-47D8-BA24-00FD45E6AB8D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DigitalShelftagExport : ExportBase
    {
        protected override string Prefix
        {
            get
            {
                return "digital_shelftag_exp_";
            }
        }

        /// <summary>
        /// The override makes a single Export call, so this class adds no import work of its own.
        /// </summary>
        protected override void ImportExport()
        {
            Export();
        }
    }
}
