/*
 * Declares the COM contract for a logging facade. It is a late-bound IDispatch interface whose
 * members send text, typed values, images, files, streams, control trees, method entry and exit,
 * checkpoints and event-log entries. It also has methods that pick a connection, and properties
 * for category, colors, date format and enabling. There is no code here; behavior lives in
 * whatever class implements it. Many sending methods come in a plain form and a twin with a
 * leading int msgType. Callers reach every member through its fixed DispId, so the numbers, not
 * the declaration order, are what must stay stable.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.IO;


namespace WELTEREN.Utility
{
    /// <summary>
    /// InterfaceIsIDispatch exposes the members only through IDispatch, so clients bind by name or
    /// DispId at run time. The fixed Guid and DispIds are what existing clients hold on to, so
    /// changing either breaks clients that cached them.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),Guid("8ED7BF13-FC2F-4523-816D-781EF058859E")]
    public interface ICodeSiteLogging
    {
        /// <summary>
        /// The two SendMsgDetails overloads differ only by the leading msgType. Details is passed
        /// as a StringBuilder and typeName as a separate string, so the caller assembles both
        /// before the call.
        /// </summary>
        [DispId(1)]
        void SendMsgDetails(int msgContent, string msg, StringBuilder details, string typeName);
        [DispId(2)]
        void SendMsgDetails(int msgType, int msgContent, string msg, StringBuilder details, string typeName);
        /// <summary>
        /// COM has no overloading, so each Send overload is a separate entry identified by its own
        /// DispId. Send(msg) is 3, and the msgType forms follow at 5 and 6 rather than right after
        /// their plain twins.
        /// </summary>
        [DispId(3)]
        void Send(string msg);
        [DispId(4)]
        void Send(string fmt, params object[] args);
        [DispId(5)]
        void Send(int msgType, string msg);
        [DispId(6)]
        void Send(int msgType, string fmt, params object[] args);
        [DispId(7)]
        void SendMsg(string msg);
        [DispId(8)]
        void SendMsg(int msgType, string msg);
        /// <summary>
        /// SendFmtMsg has the same parameter lists as the format forms of Send at DispIds 4 and 6.
        /// The format arguments arrive as a params object array, which a COM caller passes as one
        /// array.
        /// </summary>
        [DispId(9)]
        void SendFmtMsg(string fmt, params object[] args);
        [DispId(10)]
        void SendFmtMsg(int msgType, string fmt, params object[] args);
        [DispId(11)]
        void SendNote(string msg);
        [DispId(12)]
        void SendNote(string fmt, params object[] args);
        [DispId(13)]
        void SendError(string msg);
        [DispId(14)]
        void SendError(string fmt, params object[] args);
        [DispId(15)]
        void SendWarning(string msg);
        [DispId(16)]
        void SendWarning(string fmt, params object[] args);
        [DispId(17)]
        void SendReminder(string msg);
        [DispId(18)]
        void SendReminder(string fmt, params object[] args);
        [DispId(19)]
        void Send(string msg, string value);
        [DispId(20)]
        void Send(int msgType, string msg, string value);
        [DispId(21)]
        void Send(string msg, object obj);
        [DispId(22)]
        void Send(int msgType, string msg, object obj);
        [DispId(23)]
        void Send(string msg, int value);
        [DispId(24)]
        void Send(int msgType, string msg, int value);
        /// <summary>
        /// The unsigned overloads add a bool asHex form. Uint covers 26 and 28, and ulong covers 32
        /// and 34.
        /// </summary>
        [DispId(25)]
        void Send(string msg, uint value);
        [DispId(26)]
        void Send(string msg, uint value, bool asHex);
        [DispId(27)]
        void Send(int msgType, string msg, uint value);
        [DispId(28)]
        void Send(int msgType, string msg, uint value, bool asHex);
        [DispId(29)]
        void Send(string msg, long value);
        [DispId(30)]
        void Send(int msgType, string msg, long value);
        [DispId(31)]
        void Send(string msg, ulong value);
        [DispId(32)]
        void Send(string msg, ulong value, bool asHex);
        [DispId(33)]
        void Send(int msgType, string msg, ulong value);
        [DispId(34)]
        void Send(int msgType, string msg, ulong value, bool asHex);
        /// <summary>
        /// Float and double each have overloads with an int precision argument, at 36, 38, 40 and
        /// 42, alongside the forms without it.
        /// </summary>
        [DispId(35)]
        void Send(string msg, float value);
        [DispId(36)]
        void Send(string msg, float value, int precision);
        [DispId(37)]
        void Send(int msgType, string msg, float value);
        [DispId(38)]
        void Send(int msgType, string msg, float value, int precision);
        [DispId(39)]
        void Send(string msg, double value);
        [DispId(40)]
        void Send(string msg, double value, int precision);
        [DispId(41)]
        void Send(int msgType, string msg, double value);
        [DispId(42)]
        void Send(int msgType, string msg, double value, int precision);
        /// <summary>
        /// Decimal values have a bool asCurrency form, matching the asHex flag on the unsigned
        /// types.
        /// </summary>
        [DispId(43)]
        void Send(string msg, decimal value);
        [DispId(44)]
        void Send(string msg, decimal value, bool asCurrency);
        [DispId(45)]
        void Send(int msgType, string msg, decimal value);
        [DispId(46)]
        void Send(int msgType, string msg, decimal value, bool asCurrency);
        [DispId(47)]
        void Send(string msg, bool expression);
        [DispId(48)]
        void Send(int msgType, string msg, bool expression);
        [DispId(49)]
        void SendAssigned(string msg, object obj);
        [DispId(50)]
        void SendAssigned(int msgType, string msg, object obj);
        /// <summary>
        /// System.Drawing.Color parameters and properties cross COM as OLE_COLOR values rather than
        /// as the managed struct.
        /// </summary>
        [DispId(51)]
        void Send(string msg, Color value);
        [DispId(52)]
        void Send(int msgType, string msg, Color value);
        /// <summary>
        /// SendDateTime takes an optional per-call fmt string. The DateTimeFormat property at
        /// DispId 184 is a separate, settable value.
        /// </summary>
        [DispId(53)]
        void SendDateTime(string msg, DateTime value);
        [DispId(54)]
        void SendDateTime(string msg, DateTime value, string fmt);
        [DispId(55)]
        void SendDateTime(int msgType, string msg, DateTime value);
        [DispId(56)]
        void SendDateTime(int msgType, string msg, DateTime value, string fmt);
        /// <summary>
        /// DispIds jump here from 56 to 63, so 57 to 62 are not assigned to any member of this
        /// interface.
        /// </summary>
        [DispId(63)]
        void Send(string msg, IEnumerable list);
        [DispId(64)]
        void Send(int msgType, string msg, IEnumerable list);
        [DispId(65)]
        void SendCollection(string msg, IEnumerable collection);
        [DispId(66)]
        void SendCollection(int msgType, string msg, IEnumerable collection);
        [DispId(67)]
        void Send(string msg, Bitmap bmp);
        [DispId(68)]
        void Send(int msgType, string msg, Bitmap bmp);
        [DispId(69)]
        void Send(string msg, Icon ico);
        [DispId(70)]
        void Send(int msgType, string msg, Icon ico);
        [DispId(71)]
        void Send(string msg, Image img);
        [DispId(72)]
        void Send(int msgType, string msg, Image img);
        /// <summary>
        /// Window handles are passed as IntPtr, so a COM caller supplies a pointer-sized integer
        /// handle.
        /// </summary>
        [DispId(73)]
        void SendScreenShot(string msg, IntPtr handle);
        [DispId(74)]
        void SendScreenShot(int msgType, string msg, IntPtr handle);
        [DispId(75)]
        void SendMemoryStatus();
        [DispId(76)]
        void SendMemoryStatus(int msgType);
        [DispId(77)]
        void SendSystemInfo();
        [DispId(78)]
        void SendSystemInfo(int msgType);
        [DispId(79)]
        void SendWindowHandle(string msg, IntPtr handle);
        [DispId(80)]
        void SendWindowHandle(int msgType, string msg, IntPtr handle);
        [DispId(81)]
        void SendTextFile(string msg, string fileName);
        [DispId(82)]
        void SendTextFile(int msgType, string msg, string fileName);
        /// <summary>
        /// The stream overloads take a Stream object rather than a file name. The file-based
        /// counterparts, SendTextFile and SendFileAsHex, take a path string instead.
        /// </summary>
        [DispId(83)]
        void SendStreamAsText(string msg, Stream strm);
        [DispId(84)]
        void SendStreamAsText(int msgType, string msg, Stream strm);
        [DispId(85)]
        void SendStreamAsHex(string msg, Stream strm);
        [DispId(86)]
        void SendStreamAsHex(int msgType, string msg, Stream strm);
        [DispId(87)]
        void SendFileAsHex(string msg, string fileName);
        [DispId(88)]
        void SendFileAsHex(int msgType, string msg, string fileName);
        [DispId(89)]
        void SendXmlFile(string msg, string fileName); 
        [DispId(90)]
        void SendXmlFile(int msgType, string msg, string fileName);
        [DispId(91)]
        void SendXmlData(string msg, string xmlData);
        [DispId(92)]
        void SendXmlData(int msgType, string msg, string xmlData);
        [DispId(93)]
        void SendControls(string msg, Control ctrl);
        [DispId(94)]
        void SendControls(int msgType, string msg, Control ctrl);
        [DispId(95)]
        void SendParents(string msg, Control ctrl);
        [DispId(96)]
        void SendParents(int msgType, string msg, Control ctrl);
        /// <summary>
        /// TraceMethod has DispId 188 even though it sits before EnterMethod at 97. Dispatch goes
        /// by the number, so its position in the source has no effect.
        /// </summary>
        [DispId(188)]
        void TraceMethod(string methodName);
        /// <summary>
        /// EnterMethod and ExitMethod accept the same optional obj and methodName pair. ExitMethod
        /// and ExitMethodCollapse add a third form that also carries an object result.
        /// </summary>
        [DispId(97)]
        void EnterMethod(string methodName);
        [DispId(98)]
        void EnterMethod(object obj, string methodName);
        [DispId(99)]
        void ExitMethod(string methodName);
        [DispId(100)]
        void ExitMethod(object obj, string methodName);
        [DispId(101)]
        void ExitMethod(object obj, string methodName, object result);
        [DispId(102)]
        void ExitMethodCollapse(string methodName);
        [DispId(103)]
        void ExitMethodCollapse(object obj, string methodName);
        [DispId(104)]
        void ExitMethodCollapse(object obj, string methodName, object result);
        [DispId(105)]
        void SendStackTrace(string msg);
        /// <summary>
        /// Assert is 108; 106 and 107 are unused. SendException(string) likewise sits out of
        /// sequence at 189.
        /// </summary>
        [DispId(108)]
        void Assert(bool expression, string msg);
        [DispId(189)]
        void SendException(string msg);
        [DispId(109)]
        void SendException(Exception e);
        [DispId(110)]
        void SendException(string msg, Exception e);
        /// <summary>
        /// Each SendIf overload is a Send signature with a leading bool expression. Only the
        /// string, object, int, IEnumerable and DateTime value forms have SendIf versions.
        /// </summary>
        [DispId(111)]
        void SendIf(bool expression, string msg);
        [DispId(112)]
        void SendIf(bool expression, string fmt, params object[] args);
        [DispId(113)]
        void SendIf(bool expression, int msgType, string msg);
        [DispId(114)]
        void SendIf(bool expression, int msgType, string fmt, params object[] args);
        [DispId(115)]
        void SendIf(bool expression, string msg, string value);
        [DispId(116)]
        void SendIf(bool expression, int msgType, string msg, string value);
        [DispId(117)]
        void SendIf(bool expression, string msg, object obj);
        [DispId(118)]
        void SendIf(bool expression, int msgType, string msg, object obj);
        [DispId(119)]
        void SendIf(bool expression, string msg, int value);
        [DispId(120)]
        void SendIf(bool expression, int msgType, string msg, int value);
        [DispId(121)]
        void SendIf(bool expression, string msg, IEnumerable list);
        [DispId(122)]
        void SendIf(bool expression, string msg, DateTime value);
        [DispId(123)]
        void SendIf(bool expression, int msgType, string msg, DateTime value);
        /// <summary>
        /// AddCheckPoint and ResetCheckPoint return nothing. The read-only CheckPointCounter at
        /// DispId 183 is the only member here that reports the count.
        /// </summary>
        [DispId(124)]
        void AddCheckPoint();
        [DispId(125)]
        void ResetCheckPoint();
        [DispId(126)]
        void AddSeparator();
        [DispId(127)]
        void AddResetSeparator();
        /// <summary>
        /// Write overloads are keyed by a string lineID and have no msgType variant. Each value
        /// type appears with and without a msg string, and the same asHex and asCurrency flags as
        /// Send.
        /// </summary>
        [DispId(128)]
        void Write(string lineID, object obj);
        [DispId(129)]
        void Write(string lineID, string msg, object obj);
        [DispId(130)]
        void Write(string lineID, string value);
        [DispId(131)]
        void Write(string lineID, string msg, string value);
        [DispId(132)]
        void Write(string lineID, string fmt, params object[] args);
        [DispId(133)]
        void Write(string lineID, string msg, int value);
        [DispId(134)]
        void Write(string lineID, int value);
        [DispId(135)]
        void Write(string lineID, string msg, uint value);
        [DispId(136)]
        void Write(string lineID, uint value);
        [DispId(137)]
        void Write(string lineID, string msg, uint value, bool asHex);
        [DispId(138)]
        void Write(string lineID, uint value, bool asHex);
        [DispId(139)]
        void Write(string lineID, string msg, long value);
        [DispId(140)]
        void Write(string lineID, long value);
        [DispId(141)]
        void Write(string lineID, string msg, ulong value);
        [DispId(142)]
        void Write(string lineID, ulong value);
        [DispId(143)]
        void Write(string lineID, string msg, ulong value, bool asHex);
        [DispId(144)]
        void Write(string lineID, ulong value, bool asHex);
        [DispId(145)]
        void Write(string lineID, string msg, double value);
        [DispId(146)]
        void Write(string lineID, double value);
        [DispId(147)]
        void Write(string lineID, string msg, decimal value);
        [DispId(148)]
        void Write(string lineID, decimal value);
        [DispId(149)]
        void Write(string lineID, string msg, decimal value, bool asCurrency);
        [DispId(150)]
        void Write(string lineID, decimal value, bool asCurrency);
        [DispId(151)]
        void Write(string lineID, string msg, bool value);
        [DispId(152)]
        void Write(string lineID, bool value);
        [DispId(153)]
        void Write(string lineID, string msg, Color value);
        [DispId(154)]
        void Write(string lineID, Color value);
        [DispId(155)]
        void Write(string lineID, string msg, DateTime value);
        [DispId(156)]
        void Write(string lineID, DateTime value);
        /// <summary>
        /// LogEvent, LogWarning and LogError each take msg, then optionally an int eventId, then a
        /// short category. The category crosses COM as a 16-bit integer.
        /// </summary>
        [DispId(163)]
        void LogEvent(string msg);
        [DispId(164)]
        void LogEvent(string msg, int eventId);
        [DispId(165)]
        void LogEvent(string msg, int eventId, short category);
        [DispId(166)]
        void LogWarning(string msg);
        [DispId(167)]
        void LogWarning(string msg, int eventId);
        [DispId(168)]
        void LogWarning(string msg, int eventId, short category);
        [DispId(169)]
        void LogError(string msg);
        [DispId(170)]
        void LogError(string msg, int eventId);
        [DispId(171)]
        void LogError(string msg, int eventId, short category);
        /// <summary>
        /// The ConnectUsingTcp overloads drop the port and then the host, so callers can omit
        /// trailing connection details.
        /// </summary>
        [DispId(172)]
        void ConnectUsingCopyData();
        [DispId(173)]
        void ConnectUsingTcp(string host, int port);
        [DispId(174)]
        void ConnectUsingTcp(string host);
        [DispId(175)]
        void ConnectUsingTcp();
        [DispId(176)]
        void UseCodeSiteManagerConnection();
        [DispId(177)]
        bool Installed();
        [DispId(178)]
        void CloseDispatcher();
        [DispId(179)]
        void Clear();
        /// <summary>
        /// Category and the other properties below are COM properties with their own DispIds.
        /// Properties with both get and set produce separate get and put entries under one DispId.
        /// </summary>
        [DispId(180)]
        string Category{get; set;}
        [DispId(181)]
        Color CategoryBackColor {get; set;}
        [DispId(182)]
        Color CategoryForeColor {get; set;}
        [DispId(183)]
        int CheckPointCounter {get;}
        [DispId(184)]
        string DateTimeFormat {get; set;}
        /// <summary>
        /// IsEnabled is declared as int, not bool, so COM clients read and write a number. DispId
        /// 185 is skipped before it.
        /// </summary>
        [DispId(186)]
        int IsEnabled {get; set;}
    };
}
