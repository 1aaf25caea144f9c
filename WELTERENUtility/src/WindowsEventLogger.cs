/*
 * Writes messages to the Windows event log under a source name kept in the instance between calls.
 * InitLogger sets that source to a fixed default or to a given name.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace WELTEREN.Utility
{
    [ProgId("WELTEREN.Utility.WindowsEventLogger")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AB44B2DA-0700-4743-8DF9-1B546A9AF8DB")]
    [ComVisible(true)]
    public class WindowsEventLogger : IWindowsEventLogger
    {
        private string _source;

        public void InitLogger()
        {
            _source = "WinPrism";
        }

        public void InitLogger(string source, string log)
        {
            _source = source;
        }

        public void LogEvent(string message)
        {
            // A new EventLog is created for each message, and _source stays null until InitLogger
            // or the two-argument LogEvent sets it.
            EventLog eventLog = new EventLog();
            eventLog.Source = _source;
            eventLog.WriteEntry(message);
        }

        public void LogEvent(string source, string message)
        {
            // The source is stored rather than used once, so later single-argument calls keep it.
            _source = source;
            LogEvent(message);
        }
    }
}
