// Stand-in for the Raize CodeSite logging library (Raize.CodeSiteLogging), which cannot be had here.
// Only the members that 004's CodeSiteLogging calls are present. Every message goes to the log file
// of the logger's destination (CodeSiteManager.DefaultDestination unless one is set): one line a
// message, "time<TAB>category<TAB>type<TAB>text". Viewer, HTTP, TCP and UDP destinations keep
// their settings only; there is no viewer here.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;

namespace Raize.CodeSiteLogging
{
    public static class CodeSiteMsgType
    {
        public const int Info = 0;
        public const int Note = 4;
        public const int Exception = 6;
        public const int Warning = 2;
        public const int Error = 3;
        public const int Reminder = 5;
        public const int Separator = 7;
        public const int CheckPoint = 8;
        public const int EnterMethod = 9;
        public const int ExitMethod = 10;
    }

    public interface ICodeSiteCustomData
    {
    }

    public delegate void CodeSiteSendingEventHandler(object sender, EventArgs e);

    public class CodeSiteDestination
    {
        public class Target
        {
            public bool Active { get; set; }
        }

        public class LogFileTarget : Target
        {
            public string FilePath { get; set; }
            public string FileName { get; set; }
            public int MaxSize { get; set; }
            public int MaxParts { get; set; }
        }

        public class HttpTarget : Target
        {
            public string URL { get; set; }
        }

        public class TcpTarget : Target
        {
            public string Host { get; set; }
            public int Port { get; set; }
            public string RemoteDestinationString { get; set; }
        }

        public Target Viewer = new Target();
        public LogFileTarget LogFile = new LogFileTarget();
        public HttpTarget HTTP = new HttpTarget();
        public TcpTarget TCP = new TcpTarget();
        public Target UDP = new Target();

        public override string ToString()
        {
            return LogFile.Active ? Path.Combine(LogFile.FilePath ?? "", LogFile.FileName ?? "") : "(no log file)";
        }
    }

    public static class CodeSiteManager
    {
        public static bool Enabled { get; set; }
        public static bool TraceListenerEnabled { get; set; }
        public static CodeSiteDestination DefaultDestination = new CodeSiteDestination();
    }

    /// <summary>
    /// The process-wide logger, which writes when CodeSiteManager is enabled.
    /// </summary>
    public static class CodeSite
    {
        /// <summary>
        /// The static logger offers only three of the logger's calls here, while the real static
        /// CodeSite exposes the logger's full set of sends.
        /// </summary>
        private static readonly CodeSiteLogger fLogger = new CodeSiteLogger();

        public static void AddResetSeparator() { if (CodeSiteManager.Enabled) fLogger.AddResetSeparator(); }
        public static void Send(string msg, object value) { if (CodeSiteManager.Enabled) fLogger.Send(msg, value); }
        public static void LogError(string msg) { if (CodeSiteManager.Enabled) fLogger.LogError(msg); }
    }

    public class CodeSiteLogger
    {
        private static readonly object fFileLock = new object();

        public bool Enabled { get; set; } = true;
        public string Category { get; set; } = "";
        /// <summary>
        /// The colours are only stored and never reach the log line, while the real logger uses
        /// them to colour the category in its viewer.
        /// </summary>
        public Color CategoryBackColor { get; set; }
        public Color CategoryForeColor { get; set; }
        public int CheckPointCounter { get; private set; }
        public string DateTimeFormat { get; set; } = "yyyy-MM-dd HH:mm:ss.fff";
        public CodeSiteDestination Destination { get; set; }
        public event CodeSiteSendingEventHandler Sending;

        /// <summary>
        /// Appends one line to the destination's log file, starting a new part when the file
        /// passes MaxSize (KB) and keeping at most MaxParts parts.
        /// </summary>
        private void Output(int msgType, string text)
        {
            CodeSiteDestination.LogFileTarget file = (Destination ?? CodeSiteManager.DefaultDestination).LogFile;
            if (!Enabled || !file.Active || string.IsNullOrEmpty(file.FileName))
                return;
            if (Sending != null)
                Sending(this, EventArgs.Empty);
            string name = Path.Combine(file.FilePath ?? "", file.FileName);
            lock (fFileLock)
            {
                if (file.MaxSize > 0 && File.Exists(name) && new FileInfo(name).Length > file.MaxSize * 1024L)
                {
                    for (int i = Math.Max(file.MaxParts, 2) - 1; i > 0; i--)
                    {
                        string from = i == 1 ? name : name + "." + (i - 1);
                        if (File.Exists(name + "." + i)) File.Delete(name + "." + i);
                        if (File.Exists(from)) File.Move(from, name + "." + i);
                    }
                }
                File.AppendAllText(name, string.Format("{0}\t{1}\t{2}\t{3}{4}",
                    DateTime.Now.ToString(DateTimeFormat), Category, msgType, text, Environment.NewLine));
            }
        }

        private static string Text(object value)
        {
            if (value == null) return "(null)";
            if (value is string) return (string)value;
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                var sb = new StringBuilder();
                foreach (object item in list)
                    sb.Append(sb.Length == 0 ? "" : ", ").Append(Text(item));
                return "[" + sb + "]";
            }
            return value.ToString();
        }

        private static string ReadAll(Stream strm)
        {
            using (var ms = new MemoryStream())
            {
                strm.CopyTo(ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static string Hex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", " ");
        }

        public void Send(int msgType, string msg) { Output(msgType, msg); }
        public void Send(string fmt, params object[] args) { Output(CodeSiteMsgType.Info, string.Format(fmt, args)); }
        public void Send(int msgType, string fmt, params object[] args) { Output(msgType, string.Format(fmt, args)); }
        public void Send(string msg, object value) { Output(CodeSiteMsgType.Info, msg + " = " + Text(value)); }
        public void Send(int msgType, string msg, object value) { Output(msgType, msg + " = " + Text(value)); }
        public void Send(int msgType, string msg, uint value, bool asHex) { Output(msgType, msg + " = " + (asHex ? "0x" + value.ToString("X8") : value.ToString())); }
        public void Send(int msgType, string msg, ulong value, bool asHex) { Output(msgType, msg + " = " + (asHex ? "0x" + value.ToString("X16") : value.ToString())); }
        public void Send(int msgType, string msg, double value, int precision) { Output(msgType, msg + " = " + value.ToString("F" + precision)); }
        public void Send(int msgType, string msg, decimal value, bool asCurrency) { Output(msgType, msg + " = " + (asCurrency ? value.ToString("C") : value.ToString())); }
        public void SendAssigned(int msgType, string msg, object obj) { Output(msgType, msg + (obj != null ? " is assigned" : " is not assigned")); }
        public void SendDateTime(int msgType, string msg, DateTime value, string fmt) { Output(msgType, msg + " = " + value.ToString(fmt)); }
        public void SendCollection(string msg, IEnumerable collection) { Send(msg, (object)collection); }
        public void SendCollection(int msgType, string msg, IEnumerable collection) { Send(msgType, msg, (object)collection); }
        public void SendMsgDetails(int msgContent, string msg, StringBuilder details, string typeName) { SendMsgDetails(CodeSiteMsgType.Info, msgContent, msg, details, typeName); }
        public void SendMsgDetails(int msgType, int msgContent, string msg, StringBuilder details, string typeName) { Output(msgType, msg + " (" + typeName + ") " + details); }
        public void SendFmtMsg(string fmt, params object[] args) { Send(fmt, args); }
        public void SendFmtMsg(int msgType, string fmt, params object[] args) { Send(msgType, fmt, args); }
        public void SendNote(string msg) { Output(CodeSiteMsgType.Note, msg); }
        public void SendNote(string fmt, params object[] args) { Output(CodeSiteMsgType.Note, string.Format(fmt, args)); }
        public void SendError(string msg) { Output(CodeSiteMsgType.Error, msg); }
        public void SendError(string fmt, params object[] args) { Output(CodeSiteMsgType.Error, string.Format(fmt, args)); }
        public void SendWarning(string msg) { Output(CodeSiteMsgType.Warning, msg); }
        public void SendWarning(string fmt, params object[] args) { Output(CodeSiteMsgType.Warning, string.Format(fmt, args)); }
        public void SendReminder(string msg) { Output(CodeSiteMsgType.Reminder, msg); }
        public void SendReminder(string fmt, params object[] args) { Output(CodeSiteMsgType.Reminder, string.Format(fmt, args)); }
        public void SendException(Exception e) { Output(CodeSiteMsgType.Exception, e.ToString()); }
        public void SendException(string msg, Exception e) { Output(CodeSiteMsgType.Exception, msg + ": " + e); }
        /// <summary>
        /// The real logger captures an image of the window, while this stub logs only the handle's
        /// number in hexadecimal, for example "0x1A2B".
        /// </summary>
        public void SendScreenShot(string msg, IntPtr handle) { SendWindowHandle(msg, handle); }
        public void SendScreenShot(int msgType, string msg, IntPtr handle) { SendWindowHandle(msgType, msg, handle); }
        public void SendWindowHandle(string msg, IntPtr handle) { Send(msg, (object)("0x" + handle.ToString("X"))); }
        public void SendWindowHandle(int msgType, string msg, IntPtr handle) { Send(msgType, msg, (object)("0x" + handle.ToString("X"))); }
        public void SendMemoryStatus() { SendMemoryStatus(CodeSiteMsgType.Info); }
        public void SendMemoryStatus(int msgType) { Output(msgType, "Memory: working set " + Environment.WorkingSet + ", managed " + GC.GetTotalMemory(false)); }
        public void SendSystemInfo() { SendSystemInfo(CodeSiteMsgType.Info); }
        public void SendSystemInfo(int msgType) { Output(msgType, "System: " + Environment.MachineName + ", " + Environment.OSVersion + ", CLR " + Environment.Version); }
        public void SendTextFile(string msg, string fileName) { SendTextFile(CodeSiteMsgType.Info, msg, fileName); }
        public void SendTextFile(int msgType, string msg, string fileName) { Output(msgType, msg + Environment.NewLine + File.ReadAllText(fileName)); }
        public void SendStreamAsText(string msg, Stream strm) { SendStreamAsText(CodeSiteMsgType.Info, msg, strm); }
        public void SendStreamAsText(int msgType, string msg, Stream strm) { Output(msgType, msg + Environment.NewLine + ReadAll(strm)); }
        public void SendStreamAsHex(string msg, Stream strm) { SendStreamAsHex(CodeSiteMsgType.Info, msg, strm); }
        public void SendStreamAsHex(int msgType, string msg, Stream strm) { Output(msgType, msg + Environment.NewLine + Hex(Encoding.UTF8.GetBytes(ReadAll(strm)))); }
        public void SendFileAsHex(string msg, string fileName) { SendFileAsHex(CodeSiteMsgType.Info, msg, fileName); }
        public void SendFileAsHex(int msgType, string msg, string fileName) { Output(msgType, msg + Environment.NewLine + Hex(File.ReadAllBytes(fileName))); }
        public void SendXmlFile(string msg, string fileName) { SendTextFile(msg, fileName); }
        public void SendXmlFile(int msgType, string msg, string fileName) { SendTextFile(msgType, msg, fileName); }
        public void SendXmlData(string msg, string xmlData) { Output(CodeSiteMsgType.Info, msg + Environment.NewLine + xmlData); }
        public void SendXmlData(int msgType, string msg, string xmlData) { Output(msgType, msg + Environment.NewLine + xmlData); }
        /// <summary>
        /// The real logger sends the control's child controls, while here only the control's
        /// ToString text is logged, in the same way as Send.
        /// </summary>
        public void SendControls(string msg, System.ComponentModel.Component ctrl) { Send(msg, (object)ctrl); }
        public void SendControls(int msgType, string msg, System.ComponentModel.Component ctrl) { Send(msgType, msg, (object)ctrl); }
        public void SendParents(string msg, System.ComponentModel.Component ctrl) { Send(msg, (object)ctrl); }
        public void SendParents(int msgType, string msg, System.ComponentModel.Component ctrl) { Send(msgType, msg, (object)ctrl); }
        public void SendStackTrace(string msg) { Output(CodeSiteMsgType.Info, msg + Environment.NewLine + Environment.StackTrace); }
        public void SendCustomData(string msg, ICodeSiteCustomData customData) { Send(msg, (object)customData); }
        public void SendCustomData(int msgType, string msg, ICodeSiteCustomData customData) { Send(msgType, msg, (object)customData); }
        public void Assert(bool expression, string msg) { if (!expression) Output(CodeSiteMsgType.Error, "Assertion failed: " + msg); }
        public void SendIf(bool expression, string msg) { if (expression) Send(CodeSiteMsgType.Info, msg); }
        public void SendIf(bool expression, string fmt, params object[] args) { if (expression) Send(fmt, args); }
        public void SendIf(bool expression, int msgType, string msg) { if (expression) Send(msgType, msg); }
        public void SendIf(bool expression, int msgType, string fmt, params object[] args) { if (expression) Send(msgType, fmt, args); }
        public void SendIf(bool expression, string msg, object value) { if (expression) Send(msg, value); }
        public void SendIf(bool expression, int msgType, string msg, object value) { if (expression) Send(msgType, msg, value); }
        /// <summary>
        /// The real logger indents the messages that follow until the matching exit, while this
        /// stub writes a single EnterMethod line and tracks no nesting.
        /// </summary>
        public void EnterMethod(string methodName) { Output(CodeSiteMsgType.EnterMethod, methodName); }
        public void EnterMethod(object obj, string methodName) { Output(CodeSiteMsgType.EnterMethod, Text(obj) + "." + methodName); }
        public void ExitMethod(string methodName) { Output(CodeSiteMsgType.ExitMethod, methodName); }
        public void ExitMethod(object obj, string methodName) { Output(CodeSiteMsgType.ExitMethod, Text(obj) + "." + methodName); }
        public void ExitMethod(object obj, string methodName, object result) { Output(CodeSiteMsgType.ExitMethod, Text(obj) + "." + methodName + " = " + Text(result)); }
        /// <summary>
        /// The real logger folds the method's messages together in its viewer, while here this
        /// writes the same line as ExitMethod.
        /// </summary>
        public void ExitMethodCollapse(string methodName) { ExitMethod(methodName); }
        public void ExitMethodCollapse(object obj, string methodName) { ExitMethod(obj, methodName); }
        public void ExitMethodCollapse(object obj, string methodName, object result) { ExitMethod(obj, methodName, result); }
        public void AddCheckPoint() { Output(CodeSiteMsgType.CheckPoint, "Checkpoint #" + (++CheckPointCounter)); }
        public void ResetCheckPoint() { CheckPointCounter = 0; }
        public void AddSeparator() { Output(CodeSiteMsgType.Separator, new string('-', 40)); }
        public void AddResetSeparator() { ResetCheckPoint(); Output(CodeSiteMsgType.Separator, new string('=', 40)); }
        public void Write(string lineID, object value) { Output(CodeSiteMsgType.Info, lineID + ": " + Text(value)); }
        public void Write(string lineID, string msg, object value) { Output(CodeSiteMsgType.Info, lineID + ": " + msg + " = " + Text(value)); }
        public void Write(string lineID, string fmt, params object[] args) { Output(CodeSiteMsgType.Info, lineID + ": " + string.Format(fmt, args)); }
        public void Write(string lineID, string msg, uint value, bool asHex) { Write(lineID, msg, (object)(asHex ? "0x" + value.ToString("X8") : value.ToString())); }
        public void Write(string lineID, uint value, bool asHex) { Write(lineID, (object)(asHex ? "0x" + value.ToString("X8") : value.ToString())); }
        public void Write(string lineID, string msg, ulong value, bool asHex) { Write(lineID, msg, (object)(asHex ? "0x" + value.ToString("X16") : value.ToString())); }
        public void Write(string lineID, ulong value, bool asHex) { Write(lineID, (object)(asHex ? "0x" + value.ToString("X16") : value.ToString())); }
        public void Write(string lineID, string msg, decimal value, bool asCurrency) { Write(lineID, msg, (object)(asCurrency ? value.ToString("C") : value.ToString())); }
        public void Write(string lineID, decimal value, bool asCurrency) { Write(lineID, (object)(asCurrency ? value.ToString("C") : value.ToString())); }
        public void LogEvent(string msg) { Output(CodeSiteMsgType.Info, msg); }
        public void LogEvent(string msg, int eventId) { Output(CodeSiteMsgType.Info, msg + " (event " + eventId + ")"); }
        public void LogEvent(string msg, int eventId, short category) { Output(CodeSiteMsgType.Info, msg + " (event " + eventId + ", category " + category + ")"); }
        public void LogWarning(string msg) { Output(CodeSiteMsgType.Warning, msg); }
        public void LogWarning(string msg, int eventId) { Output(CodeSiteMsgType.Warning, msg + " (event " + eventId + ")"); }
        public void LogWarning(string msg, int eventId, short category) { Output(CodeSiteMsgType.Warning, msg + " (event " + eventId + ", category " + category + ")"); }
        public void LogError(string msg) { Output(CodeSiteMsgType.Error, msg); }
        public void LogError(string msg, int eventId) { Output(CodeSiteMsgType.Error, msg + " (event " + eventId + ")"); }
        public void LogError(string msg, int eventId, short category) { Output(CodeSiteMsgType.Error, msg + " (event " + eventId + ", category " + category + ")"); }

        // Connections to a live viewer: there is none here; messages keep going to the log file.
        public void ConnectUsingCopyData() { }
        public void ConnectUsingTcp() { }
        public void ConnectUsingTcp(string host) { }
        public void ConnectUsingTcp(string host, int port) { }
        public void UseCodeSiteManagerConnection() { }
        public void CloseDispatcher() { }
        /// <summary>
        /// This always gives true here, while the real call reports whether CodeSite is installed
        /// on the machine.
        /// </summary>
        public bool Installed() { return true; }
        /// <summary>
        /// This does nothing here, so lines already in the log file stay, while the real call
        /// clears the viewer's messages.
        /// </summary>
        public void Clear() { }
    }
}
