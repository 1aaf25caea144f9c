using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Sends text to a printer as raw bytes, past any driver: through lpr where the system has it,
    /// else appended to the file "printer name".prn in the temp folder.
    /// </summary>
    class RawPrinterHelper
    {
        public static void SendStringToPrinter(string szPrinterName, string szString)
        {
            // One byte for each character, as the printer languages expect.
            byte[] bytes = Encoding.GetEncoding(28591).GetBytes(szString);
            Process lpr;
            try
            {
                lpr = Process.Start(new ProcessStartInfo("lpr", String.IsNullOrEmpty(szPrinterName) ? "-l" : "-l -P \"" + szPrinterName + "\"")
                    { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true });
            }
            catch (Win32Exception)
            {
                string file = Path.Combine(Path.GetTempPath(), GlobalFunctions.RemoveInvalidFileNameChars(szPrinterName ?? "") + ".prn");
                using (FileStream spool = new FileStream(file, FileMode.Append))
                    spool.Write(bytes, 0, bytes.Length);
                return;
            }
            using (lpr)
            {
                lpr.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
                lpr.StandardInput.Close();
                string error = lpr.StandardError.ReadToEnd();
                lpr.WaitForExit();
                if (lpr.ExitCode != 0)
                    throw new Exception(error);
            }
        }
    }
}
