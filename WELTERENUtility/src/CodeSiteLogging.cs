/*
 * Exposes CodeSite logging to .NET and COM callers as one class whose many overloads each forward
 * to a CodeSiteLogger. Once per process, the static constructor reads a key under HKLM and
 * configures the global CodeSiteManager: its Enabled flag always, and the viewer, file, HTTP and
 * TCP destinations when that flag is on. Each instance owns its own CodeSiteLogger for ordinary
 * messages, and most methods return early unless both that logger's Enabled flag and
 * CodeSiteManager.Enabled are true. Errors and exceptions instead go through one static logger,
 * with the global flag forced on for the call and then put back. Category names become a
 * background colour by hashing, and black or white text is chosen by perceived brightness.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Raize.CodeSiteLogging;
using System.Diagnostics;
using Microsoft.Win32;


namespace WELTEREN.Utility
{
    /// <summary>
    /// CodeSiteLogging class wraps all Raize CodeSite logging functions. Most log
    /// methods in CodeSite are overloaded and expect parameters of different types.
    /// Ordinary log calls are only forwarded when both this logger and the CodeSiteManager
    /// are enabled; errors and exceptions are always logged.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    [Guid("BD859D09-AEBA-4A90-9B17-CC30DF0F2DB4")]
    [ProgId("WELTEREN.Utility.CodeSiteLogging")]
    public class CodeSiteLogging : ICodeSiteLogging
    {
        /// <summary>
        /// Per-instance logger behind every gated call. The public properties read and write its
        /// Enabled, Category, colours, DateTimeFormat and Destination, so two instances can carry
        /// different categories and on/off states.
        /// </summary>
        private CodeSiteLogger fLogger = new CodeSiteLogger();

        /// <summary>
        /// Shared by every instance and used only by SendError and SendException.
        /// InitCodesiteManager sets its Enabled to true, and nothing in this class turns it off
        /// again, so errors bypass the per-instance Enabled flag.
        /// </summary>
        static private CodeSiteLogger fExceptionLogger;

        #region "CodeSiteLogging"

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used. The
        /// exception logger must exist before InitCodesiteManager runs, because that method sets
        /// its Enabled flag. In the reverse order, setting fExceptionLogger.Enabled would throw
        /// NullReferenceException, and the catch would report an initialization failure.
        /// </summary>
        static CodeSiteLogging()
        {
            fExceptionLogger = new CodeSiteLogger();
            InitCodesiteManager();
        }

        /// <summary>
        /// InitCodesiteManager() function is called by static constructor of CodeSiteLogging and it checks the
        /// registry to read the current CodeSite settings.  It must be called before any logging is performed.
        /// 
        ///The registry settings are read from the
        ///HKLM\Software\Valvitec Book Company\WPPOSReg\Config\CodeSite key.
        ///If the key is not found, CodeSite logging is disabled.
        ///
        ///The following values can be used to tune CodeSite between debug and production:
        ///Enabled = false -- globally on or off of the CodeSite Logging
        ///Viewer.Active = true -- if viewer logging is desired or not
        ///File.Active = true -- if log to file is desired or not
        ///File.Path  -- the path to log file
        ///File.Name  -- the name of the log file
        ///File.MaxSize -- the max size of the log file (in KB)
        ///File.MaxParts -- the max number of log file segments (for storing logs bigger than MaxSize)
        ///HTTP.Active = false -- if HTTP connection is desired or not
        ///HTTP.URL  --  the URL for HTTP connection
        ///TCP.Active = false -- if TCP connection is desired or not
        ///TCP.Host --  the host name for TCP connection 
        ///TCP.Port -- the port # for TCP connection
        ///TCP.RemoteDestination -- the remote destination for TCP connection
        ///TraceListenerEnabled = true -- if the trace listener is enabled or not
        ///
        ///By modifying the above registry value you can quickly enabled/disable the CodeSite logging and log
        ///destination setting to debug or distribute the application.
        /// </summary>
        public static void InitCodesiteManager()
        {
            //by default disable all CodeSite logging

            bool vEnabled = false;
            // Registry access and every cast in the value reads sit inside one try. A missing
            // permission or a value of the wrong registry type stops configuration at that point
            // and is reported. It is not thrown out of the static constructor, where it would
            // become a TypeInitializationException and leave the class unusable for the rest of
            // the process.
            try
            {

                RegistryKey settings;

                // OpenSubKey with only a name opens the key read-only and returns null when the
                // key does not exist.
                settings = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Valvitec Book Company\WPPOSReg\Config\CodeSite");

                // With no key, vEnabled stays false and the destination block below is skipped,
                // which also keeps the null key from being read.
                if (settings != null)
                {
                    vEnabled = GetBooleanRegValue(settings, "Enabled", false);
                }

                // The exception logger is switched on whatever the registry says, so SendError and
                // SendException still produce output on a machine where logging is disabled.
                fExceptionLogger.Enabled = true;
                // This global flag is what every gated method checks. It is assigned before the
                // destination block, so a failure while reading a later value leaves logging
                // enabled with only the destinations read so far applied.
                CodeSiteManager.Enabled = vEnabled;

                //if codesite is asked to be enabled (through registry)
                if (vEnabled)
                {
                    // settings is non-null here, because vEnabled can only be true after the key
                    // opened. Each Active flag has its own default, so a key holding only
                    // Enabled=1 logs to the viewer and to the file but not over HTTP or TCP.
                    CodeSiteManager.DefaultDestination.Viewer.Active = GetBooleanRegValue(settings, "Viewer.Active", true);
                    //Log to file is more useful when viewer is not active.
                    CodeSiteManager.DefaultDestination.LogFile.Active = GetBooleanRegValue(settings, "File.Active", true);
                    // String values fall back to the given default when the value name is absent.
                    // The cast needs a string-typed registry value; a value of another type throws
                    // InvalidCastException into the catch.
                    CodeSiteManager.DefaultDestination.LogFile.FilePath = (string)settings.GetValue("File.Path", @"c:\windows\temp");
                    CodeSiteManager.DefaultDestination.LogFile.FileName = (string)settings.GetValue("File.Name", "WELTERENWinPrism.csl");
                    // MaxSize and MaxParts need DWORD values, which GetValue returns as int. A
                    // value stored as a string or a QWORD (returned as long) makes the cast throw.
                    CodeSiteManager.DefaultDestination.LogFile.MaxSize = (int)settings.GetValue("File.MaxSize", 5120); //default 5MB
                    CodeSiteManager.DefaultDestination.LogFile.MaxParts = (int)settings.GetValue("File.MaxParts", 20);

                    CodeSiteManager.DefaultDestination.HTTP.Active = GetBooleanRegValue(settings, "HTTP.Active", false);
                    CodeSiteManager.DefaultDestination.HTTP.URL = (string)settings.GetValue("HTTP.URL", "");

                    CodeSiteManager.DefaultDestination.TCP.Active = GetBooleanRegValue(settings, "TCP.Active", false);
                    CodeSiteManager.DefaultDestination.TCP.Host = (string)settings.GetValue("TCP.Host", "");
                    // TCP settings are read even when TCP.Active is false, so each value that is
                    // present must still have the right registry type or the whole configuration
                    // stops here.
                    CodeSiteManager.DefaultDestination.TCP.Port = (int)settings.GetValue("TCP.Port", 0);
                    CodeSiteManager.DefaultDestination.TCP.RemoteDestinationString = (string)settings.GetValue("TCP.RemoteDestination", "");

                    //turn off UDP because its clashing with dialog boxes
                    CodeSiteManager.DefaultDestination.UDP.Active = false;

                    // Defaults to true, so with logging enabled and no explicit value the trace
                    // listener is turned on.
                    CodeSiteManager.TraceListenerEnabled = GetBooleanRegValue(settings, "TraceListenerEnabled", true);
                    // Runs once per process, at the end of configuration, so each process's output
                    // in the configured destinations starts after a separator line.
                    CodeSite.AddResetSeparator();
                }
                // Sent whether or not logging was enabled, with the destination settings as the
                // object payload. CodeSite.Send is the library's static logger, not
                // fExceptionLogger or an instance logger.
                CodeSite.Send("CodeSiteManager.DefaultDestination",
                              CodeSiteManager.DefaultDestination);
            }
            catch (Exception e)
            {
                // Only e.Message is recorded, not the stack trace or any inner exception.
                CodeSite.LogError("CodeSite failed to initialize properly: " + e.Message);

            }
        }


        /// <summary>
        /// Reads a registry value as a boolean, where only the integer 1 counts as true: a DWORD of
        /// 0, 2 or -1 gives false. A missing value gives the default, because 1 or 0 is passed as
        /// the GetValue fallback. A string value such as "true" is not converted; the cast to int
        /// throws InvalidCastException, which the caller's catch reports. regKey must be non-null.
        /// </summary>
        private static bool GetBooleanRegValue(RegistryKey regKey, string Value, bool Default)
        {
            int iDefault = Default ? 1 : 0;
            return ((int)regKey.GetValue(Value, iDefault) == 1);
        }

        #endregion

        #region Methods

        #region SendMsgDetails
        /// <summary>
        /// Like most public methods below, this starts with the two-flag gate. The call is dropped
        /// unless this instance's Enabled and the global CodeSiteManager.Enabled are both true, so
        /// turning either one off silences the instance without changing its settings.
        /// </summary>
        public void SendMsgDetails(int msgContent, string msg, System.Text.StringBuilder details,
            string typeName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendMsgDetails(msgContent, msg, details, typeName);
        }
        /// <summary>
        /// msgType and msgContent are passed through as plain integers, with no range check in this
        /// class.
        /// </summary>
        public void SendMsgDetails(int msgType, int msgContent, string msg, System.Text.StringBuilder details,
            string typeName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendMsgDetails(msgType, msgContent, msg, details, typeName);
        }

        #endregion

        #region Send
        /// <summary>
        /// Overloads without a msgType argument send as CodeSiteMsgType.Info; the int overloads
        /// that follow let the caller pick the type.
        /// </summary>
        public void Send(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg);
        }

        /// <summary>
        /// Format and arguments are handed on unformatted, so when the gate drops the call no
        /// formatting work is done. A call with one extra argument, such as Send("x={0}", 5), binds
        /// to Send(string, int) instead of this overload, because a normal-form match wins over a
        /// params expansion. Only calls with two or more arguments, or an explicit object array,
        /// reach this form.
        /// </summary>
        public void Send(string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(fmt, args);
        }

        /// <summary>
        /// msgType is a plain int and is forwarded without any check in this class.
        /// </summary>
        public void Send(int msgType, string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg);
        }

        public void Send(int msgType, string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, fmt, args);
        }
        #endregion

        /// <summary>
        /// SendMsg function is used for VB interop code because CodeSite protocol
        /// sends unmanaged memory for strings.  Marshalling is convirted from 
        /// RC3 to RC 4 causes problems in CodeSite protocol when sending strings.
        /// </summary>
        public void SendMsg(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg);
        }

        /// <summary>
        /// Calls the same logger method with the same arguments as Send(int, string), so the two
        /// produce the same message.
        /// </summary>
        public void SendMsg(int msgType, string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg);
        }

        /// <summary>
        /// Unlike Send(string, params object[]), this calls the logger's SendFmtMsg rather than its
        /// Send.
        /// </summary>
        public void SendFmtMsg(string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendFmtMsg(fmt, args);
        }

        public void SendFmtMsg(int msgType, string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendFmtMsg(msgType, fmt, args);
        }

        #region SendNote
        /// <summary>
        /// Notes, warnings and reminders pass through the same gate as Send; only the error and
        /// exception methods skip it.
        /// </summary>
        public void SendNote(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendNote(msg);
        }

        /// <summary>
        /// SendNote("x", "y") still reaches this params form, because there is no SendNote overload
        /// taking two strings.
        /// </summary>
        public void SendNote(string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendNote(fmt, args);
        }
        #endregion

        #region SendError
        /// <summary>
        /// Errors bypass both flags. The global CodeSiteManager.Enabled is saved, forced to true
        /// while the static exception logger sends, and then set back to the saved value. A process
        /// with logging disabled still records errors, and after a normal return the global flag is
        /// as it was.
        /// </summary>
        public void SendError(string msg)
        {
            bool e = CodeSiteManager.Enabled;
            CodeSiteManager.Enabled = true;
            fExceptionLogger.SendError(msg);
            CodeSiteManager.Enabled = e;
        }

        /// <summary>
        /// Same save, force and restore sequence as SendError(string); the format arguments go to
        /// the exception logger unformatted.
        /// </summary>
        public void SendError(string fmt, params object[] args)
        {
            bool e = CodeSiteManager.Enabled;
            CodeSiteManager.Enabled = true;
            fExceptionLogger.SendError(fmt, args);
            CodeSiteManager.Enabled = e;
        }
        #endregion

        #region SendWarning
        public void SendWarning(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendWarning(msg);
        }

        public void SendWarning(string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendWarning(fmt, args);
        }
        #endregion

        #region SendReminder
        public void SendReminder(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendReminder(msg);
        }

        public void SendReminder(string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendReminder(fmt, args);
        }
        #endregion

        #region Send
        /// <summary>
        /// Send("a", "b") resolves to this msg/value overload rather than Send(string, params
        /// object[]), because C# prefers an overload that applies in normal form over a params
        /// expansion.
        /// </summary>
        public void Send(string msg, string value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(int msgType, string msg, string value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }


        /// <summary>
        /// The object is passed to the logger as is; how it is rendered is left to CodeSiteLogger.
        /// </summary>
        public void Send(string msg, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, obj);
        }

        /// <summary>
        /// Overloads are chosen by static type, so an int held in an object-typed variable comes
        /// here, not to Send(int, string, int).
        /// </summary>
        public void Send(int msgType, string msg, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, obj);
        }


        public void Send(string msg, int value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(int msgType, string msg, int value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(string msg, uint value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(string msg, uint value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value, asHex);
        }

        public void Send(int msgType, string msg, uint value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(int msgType, string msg, uint value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value, asHex);
        }


        public void Send(string msg, long value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(int msgType, string msg, long value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(string msg, ulong value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        /// <summary>
        /// In this class, only the unsigned integer overloads (uint and ulong) take an asHex flag;
        /// int and long have no hex variant.
        /// </summary>
        public void Send(string msg, ulong value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;
            fLogger.Send(CodeSiteMsgType.Info, msg, value, asHex);
        }

        public void Send(int msgType, string msg, ulong value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(int msgType, string msg, ulong value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;
            fLogger.Send(msgType, msg, value, asHex);
        }

        /// <summary>
        /// float and double each have a form with an extra precision int, which is forwarded
        /// unchanged.
        /// </summary>
        public void Send(string msg, float value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(string msg, float value, int precision)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value, precision);
        }

        public void Send(int msgType, string msg, float value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(int msgType, string msg, float value, int precision)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value, precision);
        }

        public void Send(string msg, double value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(string msg, double value, int precision)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value, precision);
        }

        public void Send(int msgType, string msg, double value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(int msgType, string msg, double value, int precision)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value, precision);
        }

        public void Send(string msg, decimal value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        /// <summary>
        /// asCurrency is forwarded to the logger; nothing in this class formats the decimal.
        /// </summary>
        public void Send(string msg, decimal value, bool asCurrency)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value, asCurrency);
        }

        public void Send(int msgType, string msg, decimal value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(int msgType, string msg, decimal value, bool asCurrency)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value, asCurrency);
        }

        /// <summary>
        /// Sends the bool as a value of its own. Conditional sending is SendIf, not this overload.
        /// </summary>
        public void Send(string msg, bool expression)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, expression);
        }

        public void Send(int msgType, string msg, bool expression)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, expression);
        }

        public void SendAssigned(string msg, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendAssigned(CodeSiteMsgType.Info, msg, obj);
        }

        public void SendAssigned(int msgType, string msg, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendAssigned(msgType, msg, obj);
        }


        /// <summary>
        /// The Color overloads pass no Info type, and neither do the list, collection and image
        /// ones below. The message type is whatever the matching CodeSiteLogger overload chooses.
        /// </summary>
        public void Send(string msg, Color value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msg, value);
        }

        public void Send(int msgType, string msg, Color value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }
        #endregion

        #region SendDateTime
        /// <summary>
        /// Without fmt, this instance's DateTimeFormat is read at call time, so changing that
        /// property affects every later SendDateTime call that omits fmt.
        /// </summary>
        public void SendDateTime(string msg, System.DateTime value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendDateTime(CodeSiteMsgType.Info, msg, value, fLogger.DateTimeFormat);
        }

        public void SendDateTime(string msg, System.DateTime value, string fmt)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendDateTime(CodeSiteMsgType.Info, msg, value, fmt);
        }

        public void SendDateTime(int msgType, string msg, System.DateTime value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendDateTime(msgType, msg, value, fLogger.DateTimeFormat);
        }

        public void SendDateTime(int msgType, string msg, System.DateTime value, string fmt)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendDateTime(msgType, msg, value, fmt);
        }
        #endregion

        /// <summary>
        /// Point, Size and Rectangle values without a msgType are sent as Info.
        /// </summary>
        public void Send(string msg, Point value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(int msgType, string msg, Point value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(string msg, Size value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(int msgType, string msg, Size value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        public void Send(string msg, Rectangle value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Info, msg, value);
        }

        public void Send(int msgType, string msg, Rectangle value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, value);
        }

        #region SendList/Array
        public void Send(string msg, System.Collections.IEnumerable list)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msg, list);
        }

        public void Send(int msgType, string msg, System.Collections.IEnumerable list)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msg, list);
        }

        /// <summary>
        /// Takes the same IEnumerable as Send(string, IEnumerable) but calls the logger's
        /// SendCollection method instead.
        /// </summary>
        public void SendCollection(string msg, IEnumerable collection)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendCollection(msg, collection);
        }

        public void SendCollection(int msgType, string msg, IEnumerable collection)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendCollection(msgType, msg, collection);
        }
        #endregion

        /// <summary>
        /// Nothing in this class disposes the bitmap, icon or image passed in, so the caller keeps
        /// ownership of it.
        /// </summary>
        public void Send(string msg, Bitmap bmp)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msg, bmp);
        }

        public void Send(int msgType, string msg, Bitmap bmp)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, bmp);
        }

        public void Send(string msg, Icon ico)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msg, ico);
        }

        public void Send(int msgType, string msg, Icon ico)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, ico);
        }

        public void Send(string msg, System.Drawing.Image img)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msg, img);
        }

        public void Send(int msgType, string msg, System.Drawing.Image img)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(msgType, msg, img);
        }

        public void SendScreenShot(string msg, IntPtr handle)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendScreenShot(msg, handle);
        }

        public void SendScreenShot(int msgType, string msg, IntPtr handle)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendScreenShot(msgType, msg, handle);
        }

        /// <summary>
        /// Takes no payload. Because the gate returns first, the logger is not called and no memory
        /// or system information is gathered while logging is off.
        /// </summary>
        public void SendMemoryStatus()
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendMemoryStatus();
        }
        public void SendMemoryStatus(int msgType)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendMemoryStatus(msgType);
        }

        public void SendSystemInfo()
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendSystemInfo();
        }
        public void SendSystemInfo(int msgType)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendSystemInfo(msgType);
        }
        /// <summary>
        /// handle is not validated here; IntPtr.Zero goes to the logger unchanged.
        /// </summary>
        public void SendWindowHandle(string msg, IntPtr handle)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendWindowHandle(msg, handle);
        }

        public void SendWindowHandle(int msgType, string msg, IntPtr handle)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendWindowHandle(msgType, msg, handle);
        }

        /// <summary>
        /// fileName goes straight to the logger. This class does not check that the file exists;
        /// opening and reading the file happen in the logger call.
        /// </summary>
        public void SendTextFile(string msg, string fileName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendTextFile(msg, fileName);
        }

        public void SendTextFile(int msgType, string msg, string fileName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendTextFile(msgType, msg, fileName);
        }

        /// <summary>
        /// The stream is handed over without being rewound or closed by this class, so its position
        /// and lifetime stay with the caller here.
        /// </summary>
        public void SendStreamAsText(string msg, System.IO.Stream strm)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendStreamAsText(msg, strm);
        }

        public void SendStreamAsText(int msgType, string msg, System.IO.Stream strm)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendStreamAsText(msgType, msg, strm);
        }

        public void SendStreamAsHex(string msg, System.IO.Stream strm)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendStreamAsHex(msg, strm);
        }

        public void SendStreamAsHex(int msgType, string msg, System.IO.Stream strm)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendStreamAsHex(msgType, msg, strm);
        }

        /// <summary>
        /// SendFileAsHex, like SendTextFile and SendXmlFile, takes a path and leaves opening and
        /// reading the file to the logger.
        /// </summary>
        public void SendFileAsHex(string msg, string fileName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendFileAsHex(msg, fileName);
        }

        public void SendFileAsHex(int msgType, string msg, string fileName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendFileAsHex(msgType, msg, fileName);
        }

        public void SendXmlFile(string msg, string fileName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendXmlFile(msg, fileName);
        }

        public void SendXmlFile(int msgType, string msg, string fileName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendXmlFile(msgType, msg, fileName);
        }

        /// <summary>
        /// xmlData is a string forwarded as is; SendXmlFile is the path-based counterpart.
        /// </summary>
        public void SendXmlData(string msg, string xmlData)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendXmlData(msg, xmlData);
        }

        public void SendXmlData(int msgType, string msg, string xmlData)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendXmlData(msgType, msg, xmlData);
        }

        public void SendControls(string msg, System.Windows.Forms.Control ctrl)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendControls(msg, ctrl);
        }

        public void SendControls(int msgType, string msg, System.Windows.Forms.Control ctrl)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendControls(msgType, msg, ctrl);
        }

        public void SendParents(string msg, System.Windows.Forms.Control ctrl)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendParents(msg, ctrl);
        }

        public void SendParents(int msgType, string msg, System.Windows.Forms.Control ctrl)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendParents(msgType, msg, ctrl);
        }

        #region  Tracing utilities: TraceMethod, EnterMethod, etc
        /// <summary>
        /// Log a message using CodeSiteMsgType.Note as the message type, passing in the method 
        /// name.  
        /// </summary>
        /// <param name="methodName"></param>
        public void TraceMethod(string methodName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Send(CodeSiteMsgType.Note, methodName);
        }

        /// <summary>
        /// EnterMethod and the ExitMethod overloads are gated separately. If either flag changes
        /// between the two calls, the log can show an entry without its exit, or an exit without
        /// its entry.
        /// </summary>
        public void EnterMethod(string methodName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.EnterMethod(methodName);
        }

        public void EnterMethod(object obj, string methodName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.EnterMethod(obj, methodName);
        }

        public void ExitMethod(string methodName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.ExitMethod(methodName);
        }

        public void ExitMethod(object obj, string methodName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.ExitMethod(obj, methodName);
        }

        /// <summary>
        /// result is forwarded untouched, to be logged with the exit.
        /// </summary>
        public void ExitMethod(object obj, string methodName, object result)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.ExitMethod(obj, methodName, result);
        }

        public void ExitMethodCollapse(string methodName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.ExitMethodCollapse(methodName);
        }

        public void ExitMethodCollapse(object obj, string methodName)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.ExitMethodCollapse(obj, methodName);
        }

        public void ExitMethodCollapse(object obj, string methodName, object result)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.ExitMethodCollapse(obj, methodName, result);
        }
        #endregion

        /// <summary>
        /// Because the gate returns first, the logger is never asked for a stack trace while
        /// logging is off.
        /// </summary>
        public void SendStackTrace(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendStackTrace(msg);
        }

        public void SendCustomData(string msg, Raize.CodeSiteLogging.ICodeSiteCustomData customData)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendCustomData(msg, customData);
        }

        public void SendCustomData(int msgType, string msg, Raize.CodeSiteLogging.ICodeSiteCustomData customData)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendCustomData(msgType, msg, customData);
        }

        /// <summary>
        /// Assert is gated too, so a false expression goes unreported while either flag is off.
        /// This method adds no throw of its own.
        /// </summary>
        public void Assert(bool expression, string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Assert(expression, msg);
        }

        // Log Exceptions
        public void SendException(String msg)
        {
            // Sends msg as an Exception-type message through the static exception logger, with the
            // same save, force and restore of the global flag as SendError.
            bool e = CodeSiteManager.Enabled;
            CodeSiteManager.Enabled = true;
            fExceptionLogger.Send(CodeSiteMsgType.Exception, msg);
            CodeSiteManager.Enabled = e;
        }

        public void SendException(System.Exception e)
        {
            // The local is named enabled here because e is the exception parameter.
            bool enabled = CodeSiteManager.Enabled;
            CodeSiteManager.Enabled = true;
            fExceptionLogger.SendException(e);
            CodeSiteManager.Enabled = enabled;
        }

        /// <summary>
        /// The message and the exception reach the exception logger in one call, with the same
        /// global-flag handling.
        /// </summary>
        public void SendException(String msg, System.Exception e)
        {
            bool enabled = CodeSiteManager.Enabled;
            CodeSiteManager.Enabled = true;
            fExceptionLogger.SendException(msg, e);
            CodeSiteManager.Enabled = enabled;
        }

        #region SendIf
        /// <summary>
        /// Two conditions apply: first the gate, then the logger's own test of expression. The
        /// caller evaluates expression before this method runs, so any work spent computing it is
        /// done even when nothing is sent.
        /// </summary>
        public void SendIf(bool expression, string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msg);
        }

        public void SendIf(bool expression, string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, fmt, args);
        }

        public void SendIf(bool expression, int msgType, string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msgType, msg);
        }

        public void SendIf(bool expression, int msgType, string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msgType, fmt, args);
        }

        public void SendIf(bool expression, string msg, string value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msg, value);
        }

        public void SendIf(bool expression, int msgType, string msg, string value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msgType, msg, value);
        }

        public void SendIf(bool expression, string msg, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msg, obj);
        }

        public void SendIf(bool expression, int msgType, string msg, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msgType, msg, obj);
        }

        public void SendIf(bool expression, string msg, int value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msg, value);
        }

        public void SendIf(bool expression, int msgType, string msg, int value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msgType, msg, value);
        }

        /// <summary>
        /// The list form of SendIf has no msgType variant in this class, unlike the string, object,
        /// int and DateTime forms.
        /// </summary>
        public void SendIf(bool expression, string msg, System.Collections.IEnumerable list)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msg, list);
        }

        public void SendIf(bool expression, string msg, System.DateTime value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msg, value);
        }

        public void SendIf(bool expression, int msgType, string msg, System.DateTime value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.SendIf(expression, msgType, msg, value);
        }

        #endregion

        #region Separator, CheckPoint
        /// <summary>
        /// Add line with current CheckPoint counter
        /// </summary>
        public void AddCheckPoint()
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.AddCheckPoint();
        }

        /// <summary>
        /// Add line with current CheckPoint counter and sets it to 0 (zero)
        /// </summary>
        public void ResetCheckPoint()
        {
            // Not gated: the call always reaches the logger, whatever the two flags are.
            fLogger.ResetCheckPoint();
        }

        /// <summary>
        /// Add separator line
        /// </summary>
        public void AddSeparator()
        {
            // A separator requested while the gate is closed is dropped here, not held until
            // logging is turned on.
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.AddSeparator();
        }

        /// <summary>
        /// Add separator line and sets CheckPoint counter to 0 (zero)
        /// </summary>
        public void AddResetSeparator()
        {
            // Gated, unlike ResetCheckPoint, so while logging is off this call does not reach the
            // logger at all.
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.AddResetSeparator();
        }
        #endregion

        #region Write  --   Write a name/value/expression pair
        /// <summary>
        /// Each Write overload passes lineID first and keeps its other arguments in the same order.
        /// The CodeSiteLogger.Write overload is picked by the static types at the call site, so a
        /// boxed int reaches this object form.
        /// </summary>
        public void Write(string lineID, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, obj);
        }


        public void Write(string lineID, string msg, object obj)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, obj);
        }

        public void Write(string lineID, string value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, string value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        /// <summary>
        /// Write(id, "a", "b") binds to Write(string, string, string) rather than here, because the
        /// normal form beats the params expansion. Write(id, "a") likewise goes to Write(string,
        /// string).
        /// </summary>
        public void Write(string lineID, string fmt, params object[] args)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, fmt, args);
        }

        public void Write(string lineID, string msg, int value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, int value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, uint value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, uint value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, uint value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value, asHex);
        }

        public void Write(string lineID, uint value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value, asHex);
        }

        public void Write(string lineID, string msg, long value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, long value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, ulong value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, ulong value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }
        public void Write(string lineID, string msg, ulong value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value, asHex);
        }

        public void Write(string lineID, ulong value, bool asHex)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value, asHex);
        }

        public void Write(string lineID, string msg, double value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, double value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, decimal value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, decimal value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }
        public void Write(string lineID, string msg, decimal value, bool asCurrency)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value, asCurrency);
        }

        public void Write(string lineID, decimal value, bool asCurrency)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value, asCurrency);
        }

        public void Write(string lineID, string msg, bool value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, bool value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, Color value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }


        public void Write(string lineID, Color value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, DateTime value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, DateTime value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        public void Write(string lineID, string msg, Point value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, Point value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }


        public void Write(string lineID, string msg, Size value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, Size value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }


        public void Write(string lineID, string msg, Rectangle value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, msg, value);
        }

        public void Write(string lineID, Rectangle value)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Write(lineID, value);
        }

        #endregion

        #region Log To Windows EventLog
        /// <summary>
        /// The event-log methods are gated like the rest, so with logging disabled nothing reaches
        /// the event log through them.
        /// </summary>
        public void LogEvent(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogEvent(msg);
        }

        /// <summary>
        /// eventId and category are forwarded unchanged. category is a short, so an int variable
        /// needs an explicit cast at the call site.
        /// </summary>
        public void LogEvent(string msg, int eventId)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogEvent(msg, eventId);
        }

        public void LogEvent(string msg, int eventId, short category)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogEvent(msg, eventId, category);
        }

        public void LogWarning(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogWarning(msg);
        }

        public void LogWarning(string msg, int eventId)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogWarning(msg, eventId);
        }

        public void LogWarning(string msg, int eventId, short category)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogWarning(msg, eventId, category);
        }

        /// <summary>
        /// This LogError is gated, unlike SendError. Errors that must appear whatever the flags are
        /// go through SendError or SendException instead.
        /// </summary>
        public void LogError(string msg)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogError(msg);
        }

        public void LogError(string msg, int eventId)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogError(msg, eventId);
        }

        public void LogError(string msg, int eventId, short category)
        {
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.LogError(msg, eventId, category);
        }
        #endregion

        // Connect to CodeSite using the specified destination.
        public void ConnectUsingCopyData()
        {
            // The connection methods are not gated and act only on this instance's logger; the
            // static exception logger is not affected by them.
            this.fLogger.ConnectUsingCopyData();
        }

        /// <summary>
        /// ConnectUsingTcp has three forms (host and port, host only, neither), and the values not
        /// given are left to the logger.
        /// </summary>
        public void ConnectUsingTcp(string host, int port)
        {
            this.fLogger.ConnectUsingTcp(host, port);
        }

        public void ConnectUsingTcp(string host)
        {
            this.fLogger.ConnectUsingTcp(host);
        }

        public void ConnectUsingTcp()
        {
            this.fLogger.ConnectUsingTcp();
        }

        public void UseCodeSiteManagerConnection()
        {
            this.fLogger.UseCodeSiteManagerConnection();
        }

        // Check if destination was installed properly.
        public bool Installed()
        {
            // Not gated, so it returns the logger's answer even while logging is off.
            return fLogger.Installed();
        }

        // Close the dispatcher.
        public void CloseDispatcher()
        {
            // Not gated; it closes only what this instance's logger controls.
            fLogger.CloseDispatcher();
        }

        // Clear the current buffer of the Log Viewer.	
        public void Clear()
        {
            // Clear is gated, so a disabled instance cannot clear the viewer's buffer.
            if (!this.Enabled || !CodeSiteManager.Enabled)
                return;

            fLogger.Clear();
        }

        #endregion

        #region Properties
        public string Category
        {
            get { return fLogger.Category; }
            // Colours are recomputed only when the name actually changes, so setting the same
            // category again keeps colours assigned through CategoryBackColor or
            // CategoryForeColor. value must be non-null when it differs from the current category,
            // because GetColorCode calls GetHashCode on it, and by then Category has already been
            // assigned.
            set
            {
                if (fLogger.Category != value)
                {
                    fLogger.Category = value;
                    fLogger.CategoryBackColor = GetColorCode(value);
                    // The fore colour is derived from the back colour just set, so these two steps
                    // must stay in this order.
                    fLogger.CategoryForeColor = ContrastColor(fLogger.CategoryBackColor);
                }
            }
        }

        /// <summary>
        /// Setting this directly does not update CategoryForeColor, and a later change of Category
        /// overwrites both colours.
        /// </summary>
        public Color CategoryBackColor
        {
            get { return fLogger.CategoryBackColor; }
            set { fLogger.CategoryBackColor = value; }
        }

        public Color CategoryForeColor
        {
            get { return fLogger.CategoryForeColor; }
            set { fLogger.CategoryForeColor = value; }
        }

        /// <summary>
        /// Keeps the low 24 bits of the string hash and reads them as a Win32 colour laid out as
        /// 0x00BBGGRR, with red in the lowest byte. A hash of 0x12345678 becomes 0x345678, which is
        /// R 0x78 (120), G 0x56 (86), B 0x34 (52). String.GetHashCode is not guaranteed to be the
        /// same across runtimes or processes, so one category name can get different colours in
        /// different runs.
        /// </summary>
        private Color GetColorCode(String value)
        {
            int intcolor = value.GetHashCode() & 0x00FFFFFF;
            return System.Drawing.ColorTranslator.FromWin32(intcolor);
        }

        /// <summary>
        /// The threshold is 130 on a 0 to 255 brightness scale. The example colour (120, 86, 52)
        /// has brightness 93 and gets white text; pure yellow (255, 255, 0) gives about 246 and
        /// gets black.
        /// </summary>
        private Color ContrastColor(Color color)
        {
            if (Brightness(color) < 130)
                return Color.White;
            else
                return Color.Black;
        }
        /// <summary>
        /// Perceived brightness: the square root of the squared channels weighted 0.241, 0.691 and
        /// 0.068. The weights add up to 1, so the result runs from 0 for black to 255 for white,
        /// and green counts most. For (120, 86, 52) the terms are 3470.4 + 5110.6 + 183.9 = 8764.9,
        /// whose root 93.6 truncates to 93.
        /// </summary>
        private int Brightness(Color c)
        {
            return (int)Math.Sqrt(c.R * c.R * .241 + c.G * c.G * .691 + c.B * c.B * .068);
        }




        /// <summary>
        /// Read-only. It reflects this instance's logger, not the static exception logger or the
        /// static CodeSite used during initialization.
        /// </summary>
        public int CheckPointCounter
        {
            get { return fLogger.CheckPointCounter; }
        }

        public string DateTimeFormat
        {
            get { return fLogger.DateTimeFormat; }
            set { fLogger.DateTimeFormat = value; }
        }

        /// <summary>
        /// Changes only this instance's destination. Errors and exceptions go through the static
        /// exception logger, which this setter does not touch.
        /// </summary>
        public CodeSiteDestination Destination
        {
            get { return fLogger.Destination; }
            set { fLogger.Destination = value; }
        }

        /// <summary>
        /// Instance half of the gate. It does not touch CodeSiteManager.Enabled, so setting it to
        /// true cannot turn logging on while that global flag is false.
        /// </summary>
        public bool Enabled
        {
            get { return fLogger.Enabled; }
            set { fLogger.Enabled = value; }
        }

        /// <summary>
        /// Integer form of the two-flag gate. Reading gives 1 only when both flags are true.
        /// Writing sets only this instance's flag, with any non-zero value meaning true, so writing
        /// 5 and reading back gives 0 if CodeSiteManager.Enabled is false.
        /// </summary>
        public int IsEnabled
        {
            get { return this.Enabled && CodeSiteManager.Enabled ? 1 : 0; }
            set { this.Enabled = (value == 0 ? false : true); }
        }

        /// <summary>
        /// Handlers are attached to this instance's logger only, not to the static exception logger
        /// used by SendError and SendException.
        /// </summary>
        public event Raize.CodeSiteLogging.CodeSiteSendingEventHandler Sending
        {
            add { fLogger.Sending += value; }
            remove { fLogger.Sending -= value; }
        }

        #endregion
    }
}
