/*
 * Bridges a native Windows scheduling server into managed code. It declares native routines for
 * strings, ODBC databases, waitable timers, critical sections, the service control manager and the
 * C runtime, plus small helpers that read and write native objects at fixed byte offsets.
 * CreateServerObject picks the kind of server object to build from a routing record, and the
 * periodic helpers decide from stored schedule fields when an object is due. InitInstance exposes
 * a shutdown command over .NET Remoting, and the module-load, domain-unload and exit-list helpers
 * keep shared static counters and encoded pointer lists. Offsets are added to pointers cast to
 * int, so these layouts hold only in a 32-bit process.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the Interlocked.Exchange in DomainUnloadHandler, so the unload body runs at most
    /// once until ResetDomainUnloadEntered clears it. FixedAddressValueType keeps each of these
    /// statics at one fixed address.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainUnloadEntered;
    /// <summary>
    /// Only written here by ResetUninitializeState, which sets it back to state 0.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State uninitializeState;
    /// <summary>
    /// Cleared by ResetInitState; no shown method sets it to true.
    /// </summary>
    [FixedAddressValueType]
    internal static bool initState;
    /// <summary>
    /// Reset to state 0 by ResetCancelUnloadState2.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State cancelUnloadState2;
    /// <summary>
    /// DomainUnloadHandler does nothing while this is 0; ResetModuleInitialized sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int moduleInitialized;
    /// <summary>
    /// Reset to state 0 by ResetCancelUnloadState.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State cancelUnloadState;
    /// <summary>
    /// Reset to state 0 by ResetUninitializeState2.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State uninitializeState2;
    /// <summary>
    /// Capacity of the per-domain exit list in 4-byte slots; _initatexit_app_domain sets it to 32,
    /// matching its 128-byte block.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Start of the per-domain exit list, stored in encoded form from EncodePointer, so it must be
    /// decoded before use.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// End of the filled part of the per-domain exit list, also encoded; it starts equal to the
    /// begin pointer, which means an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// GCHandle value behind GetAssemblyState; while null, GetAssemblyState returns null, and
    /// SetAssemblyState clears it before calling ach.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* assemblyStateHandle;
    /// <summary>
    /// Nesting count of initialization scopes: RegisterInitializationScope raises it and
    /// UnregisterInitializationScope calls acj when it falls back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int initializationScopeCount;

    /// <summary>
    /// Reverses EncodePointer; _atexit_helper decodes the stored exit-list pointers before doing
    /// arithmetic on them.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* DecodePointer(void* Ptr);

    /// <summary>
    /// The exit-list begin and end pointers are stored only in this encoded form, so reading them
    /// without DecodePointer gives an address that cannot be used.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* EncodePointer(void* Ptr);

    /// <summary>
    /// Declared unmanaged with PreserveSig and no DllImport, so the call binds to a native method
    /// in the same image.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [STAThread]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint _mainCRTStartup();
    /// <summary>
    /// ThisCall entries take the native object as their first pointer argument, the way a C++
    /// member call passes this.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* ConstructString(ATL.l* p0);
    /// <summary>
    /// StdCall entry taking the return code, the database object and a third pointer;
    /// ThrowDatabaseError supplies these.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void AfxThrowDBException(short p0, CDatabase* p1, void* p2);
    /// <summary>
    /// Thirteen-argument member call on the syslog object; the ATL.l pointers pass native string
    /// objects.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int WriteSysLogEntry(CG3SysLogDB* p0, int p1, int p2, int p3, int p4, int p5, int p6, ATL.l* p7, ATL.l* p8, int p9, ATL.l* p10, int p11, int p12);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void FreeSysLog(CG3SysLogDB* p0);
    /// <summary>
    /// Member call that returns the syslog object pointer; it takes a CG3Database to write through.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CG3SysLogDB* OpenSysLog(CG3SysLogDB* p0, int p1, int p2, ATL.l* p3, CG3Database* p4);
    /// <summary>
    /// p1 is the destination capacity in bytes, checked by strcpy_s before copying.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
    /// <summary>
    /// p1 is in/out: the buffer size going in, the characters written coming out.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetComputerNameA(sbyte* p0, uint* p1);
    /// <summary>
    /// Cdecl entry taking two ANSI strings and an int.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void WriteToEventLog(sbyte* p0, sbyte* p1, int p2);
    /// <summary>
    /// Cdecl entry reading a registry value into p0 and p1 under the key in p4.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ReadRegistryValue(sbyte* p0, int* p1, int p2, sbyte* p3, HKEY__* p4);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SetDatabaseText(CDatabase* p0, sbyte* p1);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* AssignString(ATL.l* p0, ATL.l* p1);
    /// <summary>
    /// Member call that constructs a CG3Database in memory the caller provides.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CG3Database* ConstructDatabase(CG3Database* p0);
    /// <summary>
    /// Native delete; OperatorDelete, DeleteComService, CreateServerObject and the modem and tree
    /// helpers all free through it.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void delete(void* p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* @new(uint p0);
    /// <summary>
    /// Reads a long field from a CG3Database; the ExceptionOption argument is passed straight
    /// through.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int G3GetFieldLongDB(ATL.l* p0, CG3Database* p1, short p2, ExceptionOption p3);
    /// <summary>
    /// Member call on a native CException.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ReportException(CException* p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    /// <summary>
    /// Member call that closes a native CRecordset.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void CloseRecordset(CRecordset* p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int atoi(sbyte* p0);
    /// <summary>
    /// Fetches the field numbered p1 into the native string p2.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void GetRecordsetFieldValue(CRecordset* p0, short p1, ATL.l* p2);
    /// <summary>
    /// Returns the character buffer of an ATL.r string object.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* GetStringBuffer(ATL.r* p0);
    /// <summary>
    /// Member call reading raw column data into the buffer p2 with capacity p3.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetRecordsetData(CRecordset* p0, uint p1, sbyte* p2, uint p3);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DestroyRecordset(CRecordset* p0);
    /// <summary>
    /// Constructs a recordset over the given CDatabase in memory the caller provides.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CRecordset* ConstructRecordset(CRecordset* p0, CDatabase* p1);
    /// <summary>
    /// Three PrepareString overloads: alone, from another string object, and from an ANSI pointer.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* PrepareString(ATL.l* p0);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* PrepareString(ATL.l* p0, ATL.l* p1);
    /// <summary>
    /// The last argument crosses as a one-byte bool because of MarshalAs U1.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* CombineStrings(ATL.l* p0, ATL.l* p1, ATL.l* p2, ATL.l* p3, ATL.l* p4, [MarshalAs(UnmanagedType.U1)] bool p5);
    /// <summary>
    /// Unmanaged with PreserveSig and no DllImport, like _mainCRTStartup.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe int SQLGetPrivateProfileString(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, int p4, sbyte* p5);
    /// <summary>
    /// Ends direct use of a buffer taken from the string object.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ReleaseStringBuffer(ATL.l* p0);
    /// <summary>
    /// Overload of AssignString taking an ANSI pointer; OpenServerDatabase uses it to keep the
    /// connect string.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* AssignString(ATL.l* p0, sbyte* p1);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* PrepareString(ATL.l* p0, sbyte* p1);
    /// <summary>
    /// Cancels the waitable timer whose handle is passed; CancelTimer calls it with the handle
    /// stored at offset 188.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CancelWaitableTimer(void* p0);
    /// <summary>
    /// The bool returns as a single byte because of the U1 return marshaling.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool GetProcessSuicideFlag(CWebConfigObj* p0);
    /// <summary>
    /// Member call whose bool argument crosses as a single byte.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SetProcessSuicide(CWebConfigObj* p0, [MarshalAs(UnmanagedType.U1)] bool p1);
    /// <summary>
    /// Win32 timer creation; p1 is the manual-reset flag and p2 an optional ANSI name.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* CreateWaitableTimerA(_SECURITY_ATTRIBUTES* p0, int p1, sbyte* p2);
    /// <summary>
    /// Pairs with EnterCriticalSection; LeaveAndReturn, TryTakeModem and ReleaseModem always leave
    /// the section they entered.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// OLE date to UDATE conversion; p1 carries the conversion flags.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int VarUdateFromDate(double p0, uint p1, UDATE* p2);
    /// <summary>
    /// Member call setting a time span value on a native object.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int SetTimeSpanValue(ATL.l* p0, uint p1);
    /// <summary>
    /// Returns a writable buffer of at least p1 characters; ReleaseStringBufferLength must follow
    /// with the final length.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* GetStringBufferSetLength(ATL.r* p0, int p1);
    /// <summary>
    /// C strftime; p1 is the buffer capacity and the result is the count of characters written,
    /// with 0 when they don't fit.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint strftime(sbyte* p0, uint p1, sbyte* p2, tm* p3);
    /// <summary>
    /// Sets the final length of a string after writing into its buffer.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ReleaseStringBufferLength(ATL.r* p0, int p1);
    /// <summary>
    /// Member call reading the token start time from a CWebConfigObj.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetTokenStartTime(CWebConfigObj* p0);
    /// <summary>
    /// Member call reading the run options from a CWebConfigObj.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetRunOptions(CWebConfigObj* p0);
    /// <summary>
    /// AcquireThread and RunCont call this on a server object viewed as a CWebConfigObj.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetThreadCount(CWebConfigObj* p0);
    /// <summary>
    /// Closes a Win32 handle.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CloseHandle(void* p0);
    /// <summary>
    /// Cdecl release of a native object pointer.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ReleaseNativeObject(void* p0);
    /// <summary>
    /// C runtime: fills p0 with the local time for the 64-bit time value in p1, returning 0 on
    /// success.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int _localtime64_s(tm* p0, long* p1);
    /// <summary>
    /// OLE automation conversion from SYSTEMTIME to a variant date, returning nonzero on success.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);
    /// <summary>
    /// Inverse of SystemTimeToVariantTime, also nonzero on success.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);
    /// <summary>
    /// C runtime seconds since the epoch as a 64-bit value, also written to p0 when p0 is not null.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe long _time64(long* p0);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SetProcessTokenExpiration(CWebConfigObj* p0);
    /// <summary>
    /// Member call copying configuration from a routing view set into a CWebConfigObj.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CWebConfigObj* CopyWebConfig(CWebConfigObj* p0, CWebRoutingViewSet* p1);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetStringBufferLength(ATL.r* p0);
    /// <summary>
    /// Member call creating a dispatch object from the name in p1 and reporting failures into the
    /// COleException.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CreateDispatchObject(COleDispatchDriver* p0, sbyte* p1, COleException* p2);
    /// <summary>
    /// ThrowOleError routes its out-of-memory HRESULT here.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void AfxThrowMemoryException();
    /// <summary>
    /// ThrowOleError routes every other HRESULT here.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void AfxThrowOleException(int p0);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DestroyDispatchDriver(COleDispatchDriver* p0);
    /// <summary>
    /// ConstructComService reuses this constructor because the service object is handled as a
    /// dispatch driver at the same address.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe COleDispatchDriver* ConstructDispatchDriver(COleDispatchDriver* p0);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DestroyExecTimeViewSet(CWebRoutingExecTimeViewSet* p0);
    /// <summary>
    /// Constructs an exec-time view set over the given CDatabase.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CWebRoutingExecTimeViewSet* ConstructExecTimeViewSet(CWebRoutingExecTimeViewSet* p0, CDatabase* p1);
    /// <summary>
    /// LoadPeriodicRouting calls this first to load the routing record into the object.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void LoadRoutingSet(CWebConfigObj* p0, CWebRoutingViewSet* p1);
    /// <summary>
    /// Blocks until the calling thread owns the section.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// DestroyModemSingleton and ResetModemInstance remove the section at offset 4 of the modem
    /// singleton with this call.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
    /// <summary>
    /// The three ComModule entries are unmanaged with PreserveSig, bound without DllImport.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe ATL.CAtlComModule* ConstructComModule(ATL.CAtlComModule* p0);
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void DestroyComModule(ATL.CAtlComModule* p0);
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void TermComModule(ATL.CAtlComModule* p0);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* LocalFree(void* p0);
    /// <summary>
    /// Reads up to p2 bytes and returns the count read; SerializeElements treats a short count as
    /// an error.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint ArchiveRead(CArchive* p0, void* p1, uint p2);
    /// <summary>
    /// Writes p2 bytes from p1 to the archive.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ArchiveWrite(CArchive* p0, void* p1, uint p2);
    /// <summary>
    /// Reads an element count; SerializeDatabases uses it when loading.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint ArchiveReadCount(CArchive* p0);
    /// <summary>
    /// Writes an element count; SerializeDatabases uses it when storing.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ArchiveWriteCount(CArchive* p0, uint p1);
    /// <summary>
    /// Thrown by GetDatabaseAt on a bad index and by SerializeElements on a null array with a
    /// nonzero count.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void AfxThrowInvalidArgException();
    /// <summary>
    /// Throws the C++ object p0 described by the throw information in p1.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    /// <summary>
    /// Copies p3 bytes into p0, which has room for p1 bytes.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);
    /// <summary>
    /// Returns the calling thread's last Win32 error code.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint GetLastError();
    /// <summary>
    /// SerializeElements passes cause 3 with a null file name when a read comes up short.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void AfxThrowArchiveException(int p0, sbyte* p1);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void free(void* p0);
    /// <summary>
    /// Unmanaged allocation bound without DllImport.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void* AllocObject(uint p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DeleteBuffer(sbyte* p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DeleteBufferDefault(sbyte* p0);
    /// <summary>
    /// AllocateTreeNodes calls this when the node count would overflow or allocation fails.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ThrowBadAlloc();
    /// <summary>
    /// Cdecl buffer allocation of p0 bytes.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* AllocateBuffer(int p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* AllocateLocalBuffer(int p0);
    /// <summary>
    /// Removes the service whose handle is passed.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int DeleteService(SC_HANDLE__* p0);
    /// <summary>
    /// Opens a service by name under the service control manager handle p0 with the access mask p2.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe SC_HANDLE__* OpenServiceA(SC_HANDLE__* p0, sbyte* p1, uint p2);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CloseServiceHandle(SC_HANDLE__* p0);
    /// <summary>
    /// Creates a service; the uint arguments are access, service type, start type and error
    /// control, as the Win32 API orders them.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe SC_HANDLE__* CreateServiceA(SC_HANDLE__* p0, sbyte* p1, sbyte* p2, uint p3, uint p4, uint p5, uint p6, sbyte* p7, sbyte* p8, uint* p9, sbyte* p10, sbyte* p11, sbyte* p12);
    /// <summary>
    /// Opens the service control manager on the machine p0 and database p1.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe SC_HANDLE__* OpenSCManagerA(sbyte* p0, sbyte* p1, uint p2);
    /// <summary>
    /// Appends p2 to p0, whose capacity is p1 bytes.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int strcat_s(sbyte* p0, uint p1, sbyte* p2);
    /// <summary>
    /// Writes the current directory into p1, whose size is p0 characters.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint GetCurrentDirectoryA(uint p0, sbyte* p1);
    /// <summary>
    /// Changes optional service settings; p1 selects which structure p2 points to.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ChangeServiceConfig2A(SC_HANDLE__* p0, uint p1, void* p2);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();
    /// <summary>
    /// Reports the service status to the control manager.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int SetServiceStatus(SERVICE_STATUS_HANDLE__* p0, _SERVICE_STATUS* p1);
    /// <summary>
    /// Blocks the calling thread until the services in the table stop.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int StartServiceCtrlDispatcherA(_SERVICE_TABLE_ENTRYA* p0);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe HINSTANCE__* GetModuleHandleA(sbyte* p0);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* GetCommandLineA();
    /// <summary>
    /// MFC framework setup taking the instance, the previous instance, the command line and the
    /// show flag.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int AfxWinInit(HINSTANCE__* p0, HINSTANCE__* p1, sbyte* p2, int p3);
    /// <summary>
    /// Parses a decimal string; InitInstance uses it to turn the port text into an int.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int atol(sbyte* p0);
    /// <summary>
    /// Runs the base CWinApp message loop.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int RunAppBase(CWinApp* p0);
    /// <summary>
    /// Cdecl entry with no arguments returning an int.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int G3TurnOffWER();
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DestroyWinApp(CWinApp* p0);
    /// <summary>
    /// Constructs a CWinApp with the application name p1.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CWinApp* ConstructWinApp(CWinApp* p0, sbyte* p1);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CRuntimeClass* GetWinAppRuntimeClass();
    /// <summary>
    /// Destroys a routing view set.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DestroyRoutingViewSet(CWebRoutingViewSet* p0);
    /// <summary>
    /// Reads a string field from a CG3Database into the string object p0.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe ATL.l* G3GetFieldStringDB(ATL.l* p0, ATL.l* p1, CG3Database* p2, short p3, ExceptionOption p4);
    /// <summary>
    /// Constructs a routing view set over the given CDatabase.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe CWebRoutingViewSet* ConstructRoutingViewSet(CWebRoutingViewSet* p0, CDatabase* p1);
    /// <summary>
    /// Returns 258 (WAIT_TIMEOUT) when the wait times out; callers compare against 258.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);
    /// <summary>
    /// Reads a thread's exit code into p1.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int GetExitCodeThread(void* p0, uint* p1);
    /// <summary>
    /// Resumes a suspended thread and returns its previous suspend count.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint ResumeThread(void* p0);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void CoUninitialize();
    /// <summary>
    /// Starts COM on the calling thread with the concurrency flags in p1.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CoInitializeEx(void* p0, uint p1);
    /// <summary>
    /// Suspends the thread for p0 milliseconds.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);
    /// <summary>
    /// Waits on p0 handles; p2 nonzero means all must be signaled.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint WaitForMultipleObjects(uint p0, void** p1, int p2, uint p3);
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int SetEvent(void* p0);
    /// <summary>
    /// Creates an event; p1 is manual reset, p2 the initial state, p3 an optional name.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);
    /// <summary>
    /// OpenServerDatabase calls this after storing the connect string.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int DatabaseOpen(CG3Database* p0, sbyte* p1, uint p2);
    [DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void DatabaseClose(CG3Database* p0);
    /// <summary>
    /// The remaining externs are C runtime startup and exception helpers.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern unsafe void* _getFiberPtrId();
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _amsg_exit(int p0);
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void __security_init_cookie();
    /// <summary>
    /// ExitHandler runs this only while qf is set.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    /// <summary>
    /// Passes the pointer stored at byte offset 96 of the database object as the third argument.
    /// </summary>
    internal static unsafe void ThrowDatabaseError(CDatabase* e, short nRetCode)
    {
        AfxThrowDBException(nRetCode, e, *(void**)((int)e + 96));
    }

    /// <summary>
    /// Does nothing, so a dump of this object writes no output.
    /// </summary>
    internal static unsafe void ObjectDump(CObject* e, CDumpContext* dc)
    {
        return;
    }

    /// <summary>
    /// Performs no checks at all.
    /// </summary>
    internal static unsafe void ObjectAssertValid(CObject* e)
    {
        return;
    }

    /// <summary>
    /// Empty body: this object writes and reads no data when archived.
    /// </summary>
    internal static unsafe void ObjectSerialize(CObject* e, CArchive* ar)
    {
    }

    /// <summary>
    /// CreateAppObject passes this as the delete callback, so a failed construction frees its block
    /// through native delete.
    /// </summary>
    internal static unsafe void OperatorDelete(void* p)
    {
        delete(p);
        return;
    }

    /// <summary>
    /// Does not check for failure; CreateServerObject and CreateAppObject test the result for null
    /// before constructing.
    /// </summary>
    internal static unsafe void* OperatorNew(uint nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Constructs the dispatch driver in place at the same address and returns the same pointer.
    /// </summary>
    internal static unsafe CCOMService* ConstructComService(CCOMService* e)
    {
        ConstructDispatchDriver((COleDispatchDriver*)e);
        return e;
    }

    /// <summary>
    /// Forwards the object as a dispatch driver to aea with the fixed arguments 2, 1 and three
    /// zeros.
    /// </summary>
    internal static unsafe void InvokeComService(CCOMService* e)
    {
        aea((COleDispatchDriver*)e, 2, 1, 0, 0, 0);
        return;
    }

    /// <summary>
    /// Base defaults: no run time and never pending; the periodic object has its own HasRunTime and
    /// SetRunTime, which keep a value at offset 208.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BaseHasRunTime(CServerObjBase* e)
    {
        return false;
    }

    /// <summary>
    /// Ignores nTime.
    /// </summary>
    internal static unsafe void BaseSetRunTime(CServerObjBase* e, int nTime)
    {
        return;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BaseIsPending(CServerObjBase* e)
    {
        return false;
    }

    /// <summary>
    /// Resets nothing.
    /// </summary>
    internal static unsafe void BaseReset(CServerObjBase* e)
    {
        return;
    }

    /// <summary>
    /// Always destroys the dispatch driver; only when bit 0 of A_0 is set is the memory freed as
    /// well. The returned pointer is then freed memory, so callers must not use it in that case.
    /// </summary>
    internal static unsafe void* DeleteComService(CCOMService* e, uint A_0)
    {
        DestroyDispatchDriver((COleDispatchDriver*)e);
        if ((A_0 & 1) != 0)
            delete(e);
        return e;
    }

    /// <summary>
    /// Lets a caller leave the section and return in one expression; a null section is skipped and
    /// bReturn comes back unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LeaveAndReturn(CServerObjBase* e, _RTL_CRITICAL_SECTION* pCriticalSec,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bReturn)
    {
        if (pCriticalSec != null)
            LeaveCriticalSection((_RTL_CRITICAL_SECTION*)pCriticalSec);
        return bReturn;
    }

    /// <summary>
    /// A zero lParam drops the message; otherwise rq gets lParam first, then nMsg and wParam.
    /// </summary>
    internal static unsafe void ForwardMessage(uint nMsg, int wParam, int lParam)
    {
        if (lParam != 0)
            rq(lParam, nMsg, wParam);
        return;
    }

    /// <summary>
    /// No stop work at the base level.
    /// </summary>
    internal static unsafe void BaseOnStop(CServerObjBase* e)
    {
        return;
    }

    /// <summary>
    /// Reads the thread count from the same object viewed as a CWebConfigObj and passes it with 0;
    /// RunCont makes the same call with 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AcquireThread(CServerObjBase* e)
    {
        return qt(sa(e), GetThreadCount((CWebConfigObj*)e), 0);
    }

    /// <summary>
    /// The unit code at offset 48 picks the scale: 2 means a fixed 60,000 ms whatever the count, 1
    /// multiplies the count at offset 32 by 3,600,000, and any other code by 60,000. For example
    /// count 3 with code 1 gives 10,800,000 ms. Multiplication is unchecked int, so 597 or more
    /// with code 1 wraps negative.
    /// </summary>
    internal static unsafe int GetBaseInterval(CServerObjBase* e)
    {
        int result;
        int nTimeUnits = *(int*)((int)e + 48);
        if (nTimeUnits == 2)
        {
            result = 60000;
        }
        else if (nTimeUnits == 1)
        {
            result = *(int*)((int)e + 32) * 3600000;
        }
        else
        {
            result = *(int*)((int)e + 32) * 60000;
        }

        return result;
    }

    /// <summary>
    /// Arms the timer whose handle sits at offset 188 with period 0, no completion routine and no
    /// resume, so it fires once. pDueTime follows SetWaitableTimer: negative values are relative,
    /// in 100 ns units.
    /// </summary>
    internal static unsafe int StartTimer(CServerObjBase* e, _LARGE_INTEGER* pDueTime)
    {
        return SetWaitableTimer(*(void**)((int)e + 188), pDueTime, 0, null, 0, 0);
    }

    /// <summary>
    /// Uses the same handle at offset 188 as StartTimer; the Win32 result is returned unchanged.
    /// </summary>
    internal static unsafe int CancelTimer(CServerObjBase* e)
    {
        return CancelWaitableTimer(*(void**)((int)e + 188));
    }

    /// <summary>
    /// This HRESULT goes to the memory exception path; every other value goes to
    /// AfxThrowOleException unchanged.
    /// </summary>
    internal static void ThrowOleError(int hr)
    {
        if (hr == -2147024882)
            AfxThrowMemoryException();
        AfxThrowOleException(hr);
        return;
    }

    /// <summary>
    /// The byte at offset 208 is zero when the container is ready; GetContPollInterval reads the
    /// same byte, and RunCont and ClearContWaiting clear it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsContReady(CServerObjCont* e)
    {
        int result;
        if (*(sbyte*)((int)e + 208) == 0)
            result = 1;
        else
            result = 0;
        return result != 0;
    }

    /// <summary>
    /// Polls every 2,000 ms while the byte at offset 208 is zero and every 30,000 ms while it is
    /// set.
    /// </summary>
    internal static unsafe int GetContPollInterval(CServerObjCont* e)
    {
        int result;
        if (*(sbyte*)((int)e + 208) == 0)
            result = 2000;
        else
            result = 30000;
        return result;
    }

    /// <summary>
    /// Clears the byte at offset 208 only when it is set, sa returns non-null and qt accepts the
    /// thread count with 1. The &amp;&amp; chain stops early, so qt is never called on a null sa
    /// result. rx runs in every case and its result is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RunCont(CServerObjCont* e)
    {
        if (*(sbyte*)((int)e + 208) != 0 && sa((CServerObjBase*)e) != null && qt(sa((CServerObjBase*)e), GetThreadCount((CWebConfigObj*)e), 1))
            *(sbyte*)((int)e + 208) = 0;
        return rx((CServerObjBase*)e);
    }

    /// <summary>
    /// Clears the byte at offset 208, so IsContReady turns true and the poll interval drops to
    /// 2,000 ms.
    /// </summary>
    internal static unsafe void ClearContWaiting(CServerObjCont* e)
    {
        *(sbyte*)((int)e + 208) = 0;
        return;
    }

    /// <summary>
    /// Adds sr to the exit list through _atexit_m, so it runs during module exit.
    /// </summary>
    internal static unsafe void RegisterContCleanup()
    {
        _atexit_m((delegate*<void>)(&sr));
        return;
    }

    /// <summary>
    /// Keeps only the database pointer in the first field; the factory holds no other state.
    /// </summary>
    internal static unsafe CServerObjFactory* ConstructFactory(CServerObjFactory* e, CG3Database* pDb)
    {
        *(CG3Database**)e = pDb;
        return e;
    }

    /// <summary>
    /// Leaves the stored database pointer alone, so closing the database stays with the caller.
    /// </summary>
    internal static unsafe void DestroyFactory(CServerObjFactory* e)
    {
        return;
    }

    /// <summary>
    /// Picks the object kind from the routing record: an int of 1 at offset 328 gives a 212-byte
    /// container. Otherwise kind 5, or kind 3 when sw accepts the routing id, gives a 272-byte
    /// modem object, and anything else gives a 268-byte periodic object. For example offset 328 =
    /// 0, kind 3 and sw false yields a periodic object.
    /// </summary>
    internal static unsafe CServerObjBase* CreateServerObject(CServerObjFactory* e, CWebRoutingViewSet* pWebRouting)
    {
        if (*(int*)((int)pWebRouting + 328) == 1)
        {
            // A null block skips construction and returns null; if the constructor throws, the
            // block is freed and the exception rethrown, so nothing leaks.
            CServerObjCont* pCont = (CServerObjCont*)@new(212);
            CServerObjCont* pContResult;
            try
            {
                if (pCont != null)
                    pContResult = si(pCont, pWebRouting);
                else
                    pContResult = null;
            }
            catch
            {
                delete(pCont);
                throw;
            }

            return (CServerObjBase*)pContResult;
        }

        // The id only matters for kind 3, where sw decides between modem and periodic.
        int nRoutingId = *(int*)((int)pWebRouting + 280);
        int nRoutingKind = *(int*)((int)pWebRouting + 276);
        if (nRoutingKind == 5 || (nRoutingKind == 3 && sw(e, nRoutingId)))
        {
            // Same allocate, construct, free-on-throw pattern as the container branch.
            CServerObjPeriodicModem* pModem = (CServerObjPeriodicModem*)@new(272);
            CServerObjPeriodicModem* pModemResult;
            try
            {
                if (pModem != null)
                    pModemResult = ug(pModem, pWebRouting);
                else
                    pModemResult = null;
            }
            catch
            {
                delete(pModem);
                throw;
            }

            return (CServerObjBase*)pModemResult;
        }

        // Fallback for every other routing kind, including unknown ones.
        CServerObjPeriodic* pPeriodic = (CServerObjPeriodic*)@new(268);
        CServerObjPeriodic* pPeriodicResult;
        try
        {
            if (pPeriodic != null)
                pPeriodicResult = sz(pPeriodic, pWebRouting);
            else
                pPeriodicResult = null;
        }
        catch
        {
            delete(pPeriodic);
            throw;
        }

        return (CServerObjBase*)pPeriodicResult;
    }

    /// <summary>
    /// Offset 208 holds the run time; zero means none, and IsDueWeekly and IsDueMonthly read it the
    /// same way.
    /// </summary>
    internal static unsafe void SetRunTime(CServerObjPeriodic* e, int nTime)
    {
        *(int*)((int)e + 208) = nTime;
        return;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasRunTime(CServerObjPeriodic* e)
    {
        return *(int*)((int)e + 208) != 0;
    }

    /// <summary>
    /// The routing record is loaded into the object first; then td receives the int at offset 8 of
    /// the view set.
    /// </summary>
    internal static unsafe void LoadPeriodicRouting(CServerObjPeriodic* e, CWebRoutingViewSet* rs)
    {
        LoadRoutingSet((CWebConfigObj*)e, rs);
        td(e, *(int*)((int)rs + 8));
        return;
    }

    /// <summary>
    /// A set byte at 212 defers to GetBaseInterval. Otherwise a zero at 232 gives 60,000 ms, and
    /// the unit at 236 scales the count at 252: 0 by 60,000, 1 by 3,600,000, any other unit gives
    /// 0. For example unit 1 with count 2 gives 7,200,000 ms.
    /// </summary>
    internal static unsafe int GetPeriodicInterval(CServerObjPeriodic* e)
    {
        int result;
        if (*(sbyte*)((int)e + 212) != 0)
        {
            return GetBaseInterval((CServerObjBase*)e);
        }

        result = 0;
        if (*(int*)((int)e + 232) == 0)
        {
            return 60000;
        }

        int nTimeUnit = *(int*)((int)e + 236);
        if (nTimeUnit == 0)
        {
            return *(int*)((int)e + 252) * 60000;
        }

        if (nTimeUnit != 1)
        {
            return result;
        }

        return *(int*)((int)e + 252) * 3600000;
    }

    /// <summary>
    /// Routing type 1 is weekly and 2 monthly; every other value, including 0 and unexpected ones,
    /// falls back to the daily check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDue(CServerObjPeriodic* e)
    {
        int nRoutingType = *(int*)((int)e + 216);
        switch (nRoutingType)
        {
        case 1:
            return IsDueWeekly(e);
        case 2:
            return IsDueMonthly(e);
        }

        return IsDueDaily(e);
    }

    /// <summary>
    /// Passes the date at offset 240 to tg, with a true flag when the int at offset 232 is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDueDaily(CServerObjPeriodic* e)
    {
        byte bNoPeriod = (byte)(*(int*)((int)e + 232) == 0 ? 1 : 0);
        return tg(e, *(ATL.COleDateTime*)((int)e + 240), bNoPeriod != 0);
    }

    /// <summary>
    /// Runs the same tg check as the daily case, then applies the weekday mask only when it passed
    /// and no run time is stored at offset 208. A stored run time therefore skips the weekday test.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDueWeekly(CServerObjPeriodic* e)
    {
        bool result;
        bool bHasRunTime = false;
        if (*(int*)((int)e + 208) == 0)
            bHasRunTime = false;
        else
            bHasRunTime = true;
        byte bNoPeriod = (byte)(*(int*)((int)e + 232) == 0 ? 1 : 0);
        result = tg(e, *(ATL.COleDateTime*)((int)e + 240), bNoPeriod != 0);
        if (result && !bHasRunTime)
            result = IsWeekDaySelected(e);
        return result;
    }

    /// <summary>
    /// Same as the weekly check, with tn taking the place of the weekday mask when no run time is
    /// stored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDueMonthly(CServerObjPeriodic* e)
    {
        bool result;
        bool bHasRunTime = false;
        if (*(int*)((int)e + 208) == 0)
            bHasRunTime = false;
        else
            bHasRunTime = true;
        byte bNoPeriod = (byte)(*(int*)((int)e + 232) == 0 ? 1 : 0);
        result = tg(e, *(ATL.COleDateTime*)((int)e + 240), bNoPeriod != 0);
        if (result && !bHasRunTime)
            result = tn(e);
        return result;
    }

    /// <summary>
    /// ub's result for the date at offset 256, minus one, picks a bit of the mask at offset 220. A
    /// result of 1 maps to bit 6 and 2 through 7 map to bits 0 through 5. For example a result of 1
    /// tests the 64 bit, and anything outside 1 through 7 returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsWeekDaySelected(CServerObjPeriodic* e)
    {
        switch (ub((ATL.COleDateTime*)((int)e + 256)) - 1)
        {
        case 0:
            return ((*(int*)((int)e + 220) >> 6) & 1) != 0;
        case 1:
            return (*(int*)((int)e + 220) & 1) != 0;
        case 2:
            return ((*(int*)((int)e + 220) >> 1) & 1) != 0;
        case 3:
            return ((*(int*)((int)e + 220) >> 2) & 1) != 0;
        case 4:
            return ((*(int*)((int)e + 220) >> 3) & 1) != 0;
        case 5:
            return ((*(int*)((int)e + 220) >> 4) & 1) != 0;
        case 6:
            return ((*(int*)((int)e + 220) >> 5) & 1) != 0;
        default:
            return false;
        }
    }

    /// <summary>
    /// tr and ts return -1 for "no value"; either one being -1 makes the date not due.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMonthPositionDue(CServerObjPeriodic* e)
    {
        int nMonthPos = tr(e);
        int nWeekDay = ts(e);
        if (nMonthPos != -1 && nWeekDay != -1)
            return MatchesMonthPosition(e, nMonthPos, nWeekDay);
        return false;
    }

    /// <summary>
    /// The weekday passes when it equals ub's result, or is 8 (any result), 9 (results 7 or 1) or
    /// 10 (results 2 through 6); other codes fail. Position 4 then goes to tv, and every other
    /// position to tu with the weekday and position. For example weekday 10 with a result of 1
    /// returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MatchesMonthPosition(CServerObjPeriodic* e, int nMonthPos, int nWeekDay)
    {
        int dwDOW = ub((ATL.COleDateTime*)((int)e + 256));
        if (dwDOW != nWeekDay && nWeekDay != 8)
        {
            if (nWeekDay != 9)
            {
                if (nWeekDay != 10 || dwDOW != 2 && dwDOW != 3 && dwDOW != 4 && dwDOW != 5 && dwDOW != 6)
                    return false;
            }
            else if (dwDOW != 7 && dwDOW != 1)
            {
                return false;
            }
        }

        if (nMonthPos != 4)
        {
            if (!tu(e, nWeekDay, nMonthPos))
            {
                return false;
            }

            return true;
        }

        if (!tv(e, nWeekDay))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Operands above the threshold are used as they are; those at or below it are folded as
    /// ceiling minus (value minus ceiling). For example -1.25 has ceiling -1 and becomes -1 -
    /// (-0.25) = -0.75. The span is stored in the first 8 bytes, with status 0 at offset 8, or 1
    /// when the span is outside ±3,615,897.
    /// </summary>
    internal static unsafe ATL.COleDateTimeSpan* SubtractDateTime(ATL.COleDateTime* e, ATL.COleDateTimeSpan* p, ATL.COleDateTime* date)
    {
        double left = *(double*)e;
        double leftValue;
        if (left > -5.787037037037037E-06)
        {
            leftValue = left;
        }
        else
        {
            double leftWhole = Math.Ceiling(left);
            leftValue = leftWhole - (left - leftWhole);
        }

        double right = *(double*)date;
        double rightValue;
        if (right > -5.787037037037037E-06)
        {
            rightValue = right;
        }
        else
        {
            double rightWhole = Math.Ceiling(right);
            rightValue = rightWhole - (right - rightWhole);
        }

        double span = leftValue - rightValue;
        *(double*)p = span;
        *(int*)((int)p + 8) = 0;
        if (span < -3.615897E+06 || span > 3.615897E+06)
            *(int*)((int)p + 8) = 1;
        return p;
    }

    /// <summary>
    /// Deletes only the critical section at offset 4; the flag byte at offset 0 is left as it is.
    /// </summary>
    internal static unsafe void DestroyModemSingleton(CModemSingleton* e)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)((int)e + 4));
        return;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryTakeModem(CModemSingleton* e)
    {
        bool result = false;
        CModemSingleton* pLock = (CModemSingleton*)((int)e + 4);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)pLock);
        if (*(sbyte*)e != 0)
        {
            *(sbyte*)e = 0;
            result = true;
        }

        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)pLock);
        return result;
    }

    /// <summary>
    /// te must pass first, and a te failure returns false without counting. If the modem flag is
    /// already taken, the int at offset 176 goes up by one. A caller that gets true must later call
    /// ReleaseModem.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanRunModem(CServerObjPeriodicModem* e)
    {
        if (!te((CServerObjPeriodic*)e))
        {
            return false;
        }

        CModemSingleton* pModem = *(CModemSingleton**)((int)e + 268);
        if (TryTakeModem(pModem))
        {
            return true;
        }

        *(int*)((int)e + 176) = *(int*)((int)e + 176) + 1;
        return false;
    }

    /// <summary>
    /// Sets the flag back to 1 under the same section, whether or not this object took it.
    /// </summary>
    internal static unsafe void ReleaseModem(CServerObjPeriodicModem* e)
    {
        CModemSingleton* pModem = *(CModemSingleton**)((int)e + 268);
        CModemSingleton* pLock = (CModemSingleton*)((int)pModem + 4);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)pLock);
        *(sbyte*)pModem = 1;
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)pLock);
        return;
    }

    /// <summary>
    /// A null p leaves the current instance in place. Otherwise any old instance has its section
    /// deleted and its memory freed before p is stored.
    /// </summary>
    internal static unsafe void ResetModemInstance(be.InstPtr* e, CModemSingleton* p)
    {
        if (p != null)
        {
            CModemSingleton* pOld = *(CModemSingleton**)e;
            if (pOld != null)
            {
                DeleteCriticalSection((_RTL_CRITICAL_SECTION*)((int)pOld + 4));
                delete(pOld);
            }

            *(CModemSingleton**)e = p;
        }

        return;
    }

    /// <summary>
    /// Two-pointer overload that does nothing with either pointer.
    /// </summary>
    internal static unsafe void delete(void* A_0, void* A_1)
    {
        return;
    }

    /// <summary>
    /// Equal only when both the category pointer at offset 4 and the int value at offset 0 match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorConditionEquals(std.error_condition* e, std.error_condition* _Right)
    {
        int result;
        if (*(int*)((int)e + 4) == *(int*)((int)_Right + 4) && *(int*)e == *(int*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result != 0;
    }

    /// <summary>
    /// Writes the value at offset 0 and the category at offset 4, the same layout
    /// ErrorConditionEquals compares.
    /// </summary>
    internal static unsafe std.error_condition* MakeErrorCondition(std.error_category* e, std.error_condition* p, int _Errval)
    {
        *(int*)p = _Errval;
        *(std.error_category**)((int)p + 4) = e;
        return p;
    }

    /// <summary>
    /// Categories are compared by pointer identity, so two separate category objects never match
    /// even when the values agree.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorCategoryEquivalent(std.error_category* e, std.error_code* _Code, int _Errval)
    {
        int result;
        if (e == *(std.error_category**)((int)_Code + 4) && *(int*)_Code == _Errval)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return result != 0;
    }

    internal static unsafe void ObjectDestroy(CObject* e)
    {
        return;
    }

    /// <summary>
    /// Adds wp to the exit list through _atexit_m.
    /// </summary>
    internal static unsafe void RegisterTypeCleanup()
    {
        _atexit_m((delegate*<void>)(&wp));
        return;
    }

    /// <summary>
    /// Zeroes the ints at offsets 16 and 20 and calls wv before copying. The length comes from
    /// scanning to the terminating zero, for example "abc" gives 3. An empty string gives 0 without
    /// a scan; _Ptr must not be null because its first byte is read.
    /// </summary>
    internal static unsafe std.bk* ConstructStdString(std.bk* e, sbyte* _Ptr)
    {
        *(int*)((int)e + 16) = 0;
        *(int*)((int)e + 20) = 0;
        wv(e, false, 0);
        uint nLength;
        if (*_Ptr == 0)
        {
            nLength = 0;
        }
        else
        {
            sbyte* pEnd = _Ptr;
            do
            {
                pEnd = pEnd + 1;
            }
            while (*pEnd != 0);
            nLength = (uint)((int)pEnd - (int)_Ptr);
        }

        wu(e, _Ptr, nLength);
        return e;
    }

    /// <summary>
    /// Calls wv with true where the constructor passed false.
    /// </summary>
    internal static unsafe void DestroyStdString(std.bk* e)
    {
        wv(e, true, 0);
        return;
    }

    /// <summary>
    /// Allocates 212 bytes and lets xk construct the application. A null block returns null; if
    /// construction throws, ___CxxCallUnwindDelDtor frees the block through OperatorDelete before
    /// the rethrow.
    /// </summary>
    internal static unsafe CObject* CreateAppObject()
    {
        CWPServerApp* pApp = (CWPServerApp*)@new(212);
        try
        {
            if (pApp != null)
            {
                return (CObject*)xk(pApp);
            }

            return null;
        }
        catch
        {
            ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), pApp);
            throw;
        }
    }

    /// <summary>
    /// Reports the base CWinApp runtime class.
    /// </summary>
    internal static unsafe CRuntimeClass* GetAppRuntimeClass()
    {
        return GetWinAppRuntimeClass();
    }

    internal static unsafe int AppDefaultResult(CWPServerApp* e)
    {
        return 1;
    }

    /// <summary>
    /// The command handle slot at offset 208 must be set, or this returns false at once. The
    /// command must be stored with SetCommand before GetCommand can give it a receiver from offset
    /// 204. A TCP channel on the loopback interface is then registered, with the port parsed from
    /// text by atol, and the command type published as a singleton. Any exception is written to the
    /// event log and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InitInstance(CWPServerApp* e)
    {
        if (*(int*)((int)e + 208) == 0)
            return false;
        bool result = true;
        try
        {
            SetCommand(*(dj**)((int)e + 208), new WPSchedulerService.CServiceCommand());
            GetCommand(*(dj**)((int)e + 208)).SetReceiver(*(System.IntPtr*)((int)e + 204));
            string port = "8018";
            string serviceUri = "ShutdownServiceCommand";
            // The channel hashtable holds the atol result; the native ANSI copy is freed right
            // after the channel is built.
            System.IntPtr portText = Marshal.StringToHGlobalAnsi(port);
            sbyte* pszPort = (sbyte*)portText.ToPointer();
            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Tcp.TcpChannel(new System.Collections.Hashtable { { "port", atol(pszPort) }, { "bindTo", "127.0.0.1" } }, null, null), false);
            Marshal.FreeHGlobal((IntPtr)pszPort);
            // Uses the type of the stored command object as the well-known type under the shutdown
            // URI.
            System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(GetCommand(*(dj**)((int)e + 208)).GetType(), serviceUri, System.Runtime.Remoting.WellKnownObjectMode.Singleton);
        }
        catch (System.Exception ex)
        {
            System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog();
            eventLog.Source = "WPServer";
            eventLog.WriteEntry(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its value as a 32-bit uint in the first
    /// field; SetCommand fills the target later and FreeCommandHandle releases it.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe dj* AllocCommandHandle(dj* e)
    {
        IntPtr handle = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(uint*)e = (uint)handle.ToPointer();
        return e;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot; it must run once per AllocCommandHandle, since turning
    /// a zero value back into a GCHandle throws.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeCommandHandle(dj* e)
    {
        IntPtr handlePtr = new IntPtr((void*)(*(uint*)e));
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(uint*)e = 0;
        return;
    }

    /// <summary>
    /// Replaces the target of the existing handle and keeps the object reachable;
    /// AllocCommandHandle must have run first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe dj* SetCommand(dj* e, WPSchedulerService.CServiceCommand t)
    {
        IntPtr handlePtr = new IntPtr((void*)(*(uint*)e));
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Target = t;
        return e;
    }

    /// <summary>
    /// Returns null when SetCommand has not stored an object yet.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe WPSchedulerService.CServiceCommand GetCommand(dj* e)
    {
        IntPtr handlePtr = new IntPtr((void*)(*(uint*)e));
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (WPSchedulerService.CServiceCommand)gcHandle.Target;
    }

    /// <summary>
    /// Fixed 5,000 whatever the object.
    /// </summary>
    internal static unsafe uint GetShutdownTimeout(CWinApp* e)
    {
        return 5000;
    }

    internal static unsafe void* GetPreviousInstanceState(CWinApp* e)
    {
        return null;
    }

    internal static unsafe uint GetWarningState(CWinApp* e)
    {
        return 0;
    }

    /// <summary>
    /// Each of these returns the masked bit of the int at offset 172, not 0 or 1. For example
    /// GetOptionBit5 returns 32 when that bit is set.
    /// </summary>
    internal static unsafe int GetOptionBit5(CWinApp* e)
    {
        return *(int*)((int)e + 172) & 32;
    }

    internal static unsafe int GetOptionBit4(CWinApp* e)
    {
        return *(int*)((int)e + 172) & 16;
    }

    internal static unsafe int GetOptionBit3(CWinApp* e)
    {
        return *(int*)((int)e + 172) & 8;
    }

    internal static unsafe int GetOptionBit2(CWinApp* e)
    {
        return *(int*)((int)e + 172) & 4;
    }

    internal static unsafe int GetOptionBit1(CWinApp* e)
    {
        return *(int*)((int)e + 172) & 2;
    }

    internal static unsafe int GetOptionBit0(CWinApp* e)
    {
        return *(int*)((int)e + 172) & 1;
    }

    /// <summary>
    /// Cancels the object's timer and reports true even when CancelWaitableTimer fails.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StopServerObject(CWPServerController* e, CServerObjBase* pObj)
    {
        CancelTimer(pObj);
        return true;
    }

    /// <summary>
    /// After a 100 ms pause, polls qs every 3 seconds by waiting on lpVoid. Any result other than a
    /// timeout ends the wait with 0 and no signal. Once qs returns non-null, the same handle is
    /// signaled and 1 returned.
    /// </summary>
    internal static unsafe uint WaitForServiceThread(void* lpVoid)
    {
        Sleep(100);
        while (qs(0, 0) == null)
        {
            if (WaitForSingleObject(lpVoid, 3000) != 258)
                return 0;
        }

        SetEvent(lpVoid);
        return 1;
    }

    /// <summary>
    /// Proceeds only if the handle at offset 12 does not time out within 50 ms and the int at
    /// offset 48 is positive; then zg runs with both flags false.
    /// </summary>
    internal static unsafe void QueueRouting(CWPServerController* e, int nRoutingId, int nDbNum)
    {
        if (WaitForSingleObject(*(void**)((int)e + 12), 50) != 258)
        {
            if (*(int*)((int)e + 48) > 0)
            {
                zg(e, nRoutingId, false, false, nDbNum);
            }
        }

        return;
    }

    /// <summary>
    /// Same gate as QueueRouting, but the second flag passed to zg is true.
    /// </summary>
    internal static unsafe void QueueRoutingFlagged(CWPServerController* e, int nRoutingId, int nDbNum)
    {
        if (WaitForSingleObject(*(void**)((int)e + 12), 50) != 258)
        {
            if (*(int*)((int)e + 48) > 0)
            {
                zg(e, nRoutingId, false, true, nDbNum);
            }
        }

        return;
    }

    /// <summary>
    /// Frees the node pointed to by the first field.
    /// </summary>
    internal static unsafe void DeleteTreeHead(std.dw* e)
    {
        delete(*(std.dy**)e);
        return;
    }

    /// <summary>
    /// A nonzero byte at offset 13 marks the node that ends the walk. The pointer at offset 8 is
    /// cleared by recursion and the pointer at offset 0 by the loop, so recursion depth follows
    /// only one side.
    /// </summary>
    internal static unsafe void EraseTree(std.dt* e, std.dy* _Rootnode)
    {
        std.dy* pNode = _Rootnode;
        if (*(sbyte*)((int)_Rootnode + 13) == 0)
        {
            do
            {
                EraseTree(e, *(std.dy**)((int)pNode + 8));
                pNode = *(std.dy**)pNode;
                delete(_Rootnode);
                _Rootnode = pNode;
            }
            while (*(sbyte*)((int)pNode + 13) == 0);
        }

        return;
    }

    /// <summary>
    /// Keeps only the node pointer; _Plist is not stored.
    /// </summary>
    internal static unsafe std.eb* ConstructTreeIterator(std.eb* e, std.dy* _Pnode, std.ea* _Plist)
    {
        *(std.dy**)e = _Pnode;
        return e;
    }

    /// <summary>
    /// Returns the address of slot nIndex in the array at offset 4, after checking it against the
    /// count at offset 8. For example count 3 with index 3 throws.
    /// </summary>
    internal static unsafe CWPServerDatabase** GetDatabaseAt(aw* e, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*)((int)e + 8))
        {
            return (CWPServerDatabase**)(nIndex * 4 + *(int*)((int)e + 4));
        }

        AfxThrowInvalidArgException();
        return null;
    }

    /// <summary>
    /// Bit 0 of the archive's int at offset 24 is clear when storing and set when loading. Loading
    /// reads the count and resizes through zz before the elements come in. The array pointer and
    /// count are read after zz, so elements land in the resized storage.
    /// </summary>
    internal static unsafe void SerializeDatabases(aw* e, CArchive* A_0)
    {
        if ((*(int*)((int)A_0 + 24) & 1) == 0)
        {
            ArchiveWriteCount(A_0, (uint)(*(int*)((int)e + 8)));
        }
        else
        {
            int nCount = (int)ArchiveReadCount(A_0);
            zz(e, nCount, -1);
        }

        SerializeElements(A_0, *(CWPServerDatabase***)((int)e + 4), *(int*)((int)e + 8));
        return;
    }

    /// <summary>
    /// Nodes are 24 bytes each; 178,956,970 is the largest count whose product, 4,294,967,280
    /// bytes, still fits in 32 bits. A count of 0 returns null without allocating.
    /// </summary>
    internal static unsafe std.dy* AllocateTreeNodes(uint _Count, std.dy* __unnamed001)
    {
        void* pv = null;
        if (_Count != 0)
        {
            if (178956970u < _Count)
            {
                ThrowBadAlloc();
                return null;
            }

            pv = @new(_Count * 24);
            if (pv == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }

        return (std.dy*)pv;
    }

    /// <summary>
    /// The raw 4-byte pointer values are written or read, not the objects they point to.
    /// nRemainingBytes counts elements, not bytes. A nonzero count with a null array throws before
    /// any transfer.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, CWPServerDatabase** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        if ((*(int*)((int)ar + 24) & 1) == 0)
        {
            uint nRemainingBytes = (uint)nCount;
            CWPServerDatabase** pObjects = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int nWriteCount;
                    // Caps each chunk at 536,870,911 elements so that chunk times 4 bytes stays
                    // within 32 bits.
                    if (nRemainingBytes >= 536870911)
                    {
                        nWriteCount = 536870911;
                    }
                    else
                    {
                        nWriteCount = (int)nRemainingBytes;
                    }

                    uint nChunk = (uint)nWriteCount;
                    ArchiveWrite(ar, pObjects, nChunk * 4);
                    nRemainingBytes = nRemainingBytes - nChunk;
                    pObjects = (CWPServerDatabase**)((int)(nChunk * 4) + (int)pObjects);
                }
                while (nRemainingBytes > 0);
                return;
            }
        }
        else
        {
            uint nRemainingBytes = (uint)nCount;
            CWPServerDatabase** pObjects = pElements;
            // As a uint this test only catches a count of 0.
            if ((uint)nCount <= 0)
            {
                return;
            }

            do
            {
                int nReadCount;
                if (nRemainingBytes >= 536870911)
                {
                    nReadCount = 536870911;
                }
                else
                {
                    nReadCount = (int)nRemainingBytes;
                }

                uint nChunk = (uint)nReadCount;
                uint nToRead = nChunk * 4;
                // A short read throws an archive exception with cause 3 instead of leaving part of
                // the array filled silently.
                if (ArchiveRead(ar, pObjects, nToRead) != nToRead)
                {
                    AfxThrowArchiveException(3, null);
                    return;
                }

                nRemainingBytes = nRemainingBytes - nChunk;
                pObjects = (CWPServerDatabase**)((int)(nChunk * 4) + (int)pObjects);
            }
            while (nRemainingBytes > 0);
        }

        return;
    }

    /// <summary>
    /// Sets the int at offset 8 to 1 and keeps a copy of the connect string at offset 152 before
    /// opening; the result of DatabaseOpen is returned unchanged.
    /// </summary>
    internal static unsafe int OpenServerDatabase(CWPServerDatabase* e, sbyte* lpszConnectString, uint dwOptions)
    {
        *(int*)((int)e + 8) = 1;
        AssignString((ATL.l*)((int)e + 152), lpszConnectString);
        return DatabaseOpen((CG3Database*)e, lpszConnectString, dwOptions);
    }

    /// <summary>
    /// uint.MaxValue returns true; reasons 0 and 1 return false, and any other reason returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DllMainStub()
    {
        int result;
        if (__native_dllmain_reason == uint.MaxValue)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        if (result == 0)
        {
            return true;
        }

        int isOtherReason;
        if (__native_dllmain_reason == 1)
            isOtherReason = 0;
        else if (__native_dllmain_reason == 0)
            isOtherReason = 0;
        else
            isOtherReason = 1;
        return isOtherReason != 0;
    }

    /// <summary>
    /// Keeps both the first load failure and the failure during cleanup in one exception.
    /// </summary>
    internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Handlers added here are called when the module uninitializes; RegisterUnloadEvents adds
    /// DomainUnloadHandler.
    /// </summary>
    internal static void AddUnloadHandler(System.EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Guid ToManagedGuid(_GUID* guid)
    {
        // Reads the native GUID layout field by field: a uint at offset 0, ushorts at 4 and 6,
        // then eight single bytes at 8 through 15.
        Guid result = new Guid(*(uint*)guid, *(ushort*)((int)guid + 4), *(ushort*)((int)guid + 6), *(byte*)((int)guid + 8), *(byte*)((int)guid + 9), *(byte*)((int)guid + 10), *(byte*)((int)guid + 11), *(byte*)((int)guid + 12), *(byte*)((int)guid + 13), *(byte*)((int)guid + 14), *(byte*)((int)guid + 15));
        return result;
    }

    /// <summary>
    /// Returns 0 for every cookie.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepAliveFilter(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModuleManaged()
    {
        int managed;
        // True when aaz holds and pz is clear, or when aba holds, qb is clear and the native
        // startup state is 0; && binds before ||.
        if (aaz() && !pz || aba() && !qb && (int)__native_startup_state == 0)
            managed = 1;
        else
            managed = 0;
        return managed != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPureClr()
    {
        return qa;
    }

    /// <summary>
    /// The Reset methods below each set one static back to 0, false or state 0.
    /// </summary>
    internal static void ResetModuleInitialized()
    {
        moduleInitialized = 0;
        return;
    }

    internal static void ResetDomainUnloadEntered()
    {
        domainUnloadEntered = 0;
        return;
    }

    internal static void ResetInitState()
    {
        initState = false;
        return;
    }

    internal static void ResetCancelUnloadState()
    {
        cancelUnloadState = (b.Progress.State)(0);
        return;
    }

    internal static void ResetCancelUnloadState2()
    {
        cancelUnloadState2 = (b.Progress.State)(0);
        return;
    }

    internal static void ResetUninitializeState2()
    {
        uninitializeState2 = (b.Progress.State)(0);
        return;
    }

    internal static void ResetUninitializeState()
    {
        uninitializeState = (b.Progress.State)(0);
        return;
    }

    /// <summary>
    /// The message is set before abd runs, so a failure there is reported with this text by
    /// LoadModule's catch.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe void InitializeDefaultDomain(b.LanguageSupport* e)
    {
        SetModuleLoadErrorMessage((eg*)e, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        abd();
        return;
    }

    /// <summary>
    /// Same message-first pattern; it ties DomainUnloadHandler to the uninitializer.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* e)
    {
        SetModuleLoadErrorMessage((eg*)e, "The C++ module failed to load during registration for the unload events.\n");
        AddUnloadHandler(new EventHandler(DomainUnloadHandler));
        return;
    }

    [System.Security.SecurityCritical]
    internal static void UninitializeManagedPart()
    {
        _app_exit_callback();
        return;
    }

    /// <summary>
    /// Runs the exit callbacks and clears pz. The qf flag makes sure _cexit and the startup-state
    /// reset happen at most once. qb is cleared in every case and 0 is returned.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe int ExitHandler(void* cookie)
    {
        _exit_callback();
        pz = false;
        if (qf)
        {
            _cexit();
            __native_startup_state = (__enative_startup_state)(0);
            qf = false;
        }

        qb = false;
        return 0;
    }

    /// <summary>
    /// Runs only for an initialized module, and only for the first caller, because
    /// Interlocked.Exchange returns the old value. The shared count qc is decremented before
    /// uninitializing, and abu runs only when this call took it to zero.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static void DomainUnloadHandler(object source, EventArgs arguments)
    {
        if (moduleInitialized != 0 && Interlocked.Exchange(ref domainUnloadEntered, 1) == 0)
        {
            bool bLastUser = (byte)(Interlocked.Decrement(ref qc) == 0 ? 1 : 0) != 0;
            UninitializeManagedPart();
            if (bLastUser)
            {
                abu();
            }
        }

        return;
    }

    /// <summary>
    /// Undoes the increment made by LoadModule. A failure during this cleanup is rethrown as a
    /// nested load exception that carries the original error.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static unsafe void ExitHandlerOnException(b.LanguageSupport* e, Exception innerException)
    {
        try
        {
            bool bLastUser = (byte)(Interlocked.Decrement(ref qc) == 0 ? 1 : 0) != 0;
            UninitializeManagedPart();
            if (bLastUser)
            {
                abu();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedLoadException(innerException, ex);
        }

        return;
    }

    /// <summary>
    /// Allocates the GCHandle that holds the load error message; DestroyLanguageSupport frees it.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* e)
    {
        InitErrorMessage((eg*)e);
        return e;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* e)
    {
        FreeErrorMessage((eg*)e);
        return;
    }

    /// <summary>
    /// The increment of qc and the flag set happen inside a finally block, so a thread abort cannot
    /// separate them. On failure, the increment is undone only if it happened. The exception text
    /// is whatever message the failing step last set.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void LoadModule(b.LanguageSupport* e)
    {
        bool bIncremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetModuleLoadErrorMessage((eg*)e, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref qc);
                bIncremented = true;
            }

            abr(e);
        }
        catch (Exception ex)
        {
            if (bIncremented)
                ExitHandlerOnException(e, ex);
            ThrowModuleLoadException(GetModuleLoadErrorMessage((eg*)e), ex);
        }
    }

    /// <summary>
    /// Same handle pattern as AllocCommandHandle: a GCHandle with no target stored as a 32-bit
    /// value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe eg* InitErrorMessage(eg* e)
    {
        IntPtr handle = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(uint*)e = (uint)handle.ToPointer();
        return e;
    }

    /// <summary>
    /// Frees the message handle and zeroes the slot; a second call would read a zero handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeErrorMessage(eg* e)
    {
        nint handlePtr = new IntPtr((void*)(*(uint*)e));
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Free();
        *(uint*)e = 0;
        return;
    }

    /// <summary>
    /// Replaces the handle's target string; steps call this before risky work so that failures
    /// report the right text.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe eg* SetModuleLoadErrorMessage(eg* e, string t)
    {
        IntPtr handlePtr = new IntPtr((void*)(*(uint*)e));
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        gcHandle.Target = t;
        return e;
    }

    /// <summary>
    /// Returns null when no message has been set.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe string GetModuleLoadErrorMessage(eg* e)
    {
        IntPtr handlePtr = new IntPtr((void*)(*(uint*)e));
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handlePtr;
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// A null handle returns null; otherwise the GCHandle rebuilt from the stored value is returned
    /// boxed.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetAssemblyState()
    {
        if (assemblyStateHandle != null)
        {
            IntPtr intPtr = new IntPtr(assemblyStateHandle);
            return (System.ValueType)GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    /// <summary>
    /// Clears the stored handle before ach stores the new value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void SetAssemblyState(System.Object value)
    {
        assemblyStateHandle = null;
        ach(value);
        return;
    }

    /// <summary>
    /// Initialized means aci returns a non-null object.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsManagedAssemblyInitialized()
    {
        bool initialized;
        if (aci() == null)
            initialized = false;
        else
            initialized = true;
        return initialized;
    }

    /// <summary>
    /// On the first call, when no state exists, a fresh lock object is stored and the count reset,
    /// so the count is 1 after that call.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void RegisterInitializationScope()
    {
        if (!IsManagedAssemblyInitialized())
        {
            SetAssemblyState(new System.Object());
            initializationScopeCount = 0;
        }
        initializationScopeCount = initializationScopeCount + 1;
        return;
    }

    /// <summary>
    /// acj runs only when the count returns to 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void UnregisterInitializationScope()
    {
        initializationScopeCount = initializationScopeCount - 1;
        if (initializationScopeCount == 0)
        {
            acj();
        }

        return;
    }

    /// <summary>
    /// Monitor.Enter throws on null, so the Try variant below checks for state first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void LockAssemblyInitialization()
    {
        Monitor.Enter(aci());
        return;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void UnlockAssemblyInitialization()
    {
        Monitor.Exit(aci());
        return;
    }

    /// <summary>
    /// Returns whether the lock was taken, so callers unlock only when it was.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryLockAssemblyInitialization()
    {
        bool locked = false;
        if (IsManagedAssemblyInitialized())
        {
            LockAssemblyInitialization();
            locked = true;
        }
        return locked;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryUnlockAssemblyInitialization()
    {
        bool unlocked = false;
        if (IsManagedAssemblyInitialized())
        {
            UnlockAssemblyInitialization();
            unlocked = true;
        }
        return unlocked;
    }

    /// <summary>
    /// Registers a scope and returns whether state now exists; no Monitor is entered here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool RegisterAndLockInitializationScope()
    {
        RegisterInitializationScope();
        return IsManagedAssemblyInitialized();
    }

    /// <summary>
    /// Only unregisters; no Monitor is exited here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void UnlockAndUnregisterInitializationScope()
    {
        UnregisterInitializationScope();
        return;
    }

    /// <summary>
    /// A null func or missing state returns -1 without registering. Under the lock, the encoded
    /// pointers are decoded, the list grows when full, func is appended, and both pointers are
    /// encoded back. The return is 0 only when func was stored.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        delegate*<void> registered = null;
        if (func == null)
        {
            return -1;
        }

        if (TryLockAssemblyInitialization() == true)
        {
            try
            {
                try
                {
                    delegate*<void>* pBegin = (delegate*<void>*)DecodePointer(*(void**)__ponexitbegin_e);
                    delegate*<void>* pEnd = (delegate*<void>*)DecodePointer(*(void**)__ponexitend_e);
                    int nUsedBytes = (int)((nint)pEnd - (nint)pBegin);
                    // Full when the used slots (bytes over 4) reach the capacity. For example
                    // capacity 32 with 128 bytes used compares 31 < 32 and grows.
                    if ((uint)(*(int*)__pexit_list_size - 1) < ((uint)nUsedBytes >> 2))
                    {
                        try
                        {
                            uint nCurrentBytes = (uint)(*(int*)__pexit_list_size * 4);
                            // Grows by the current size up to a 2,048-byte step, so 128 bytes
                            // becomes 256 and the capacity goes from 32 to 64 slots. At 1,024
                            // slots and above it grows 2,048 bytes, which is 512 slots, at a time.
                            uint nGrowBytes = nCurrentBytes < 2048u ? nCurrentBytes : 2048u;
                            IntPtr block = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new IntPtr((void*)pBegin), new IntPtr((int)(nCurrentBytes + nGrowBytes)));
                            pEnd = (delegate*<void>*)((nint)block.ToPointer() + nUsedBytes);
                            pBegin = (delegate*<void>*)block.ToPointer();
                            uint nSize = *__pexit_list_size;
                            *__pexit_list_size = nSize + (512u < nSize ? 512u : nSize);
                        }
                        catch (OutOfMemoryException)
                        {
                            // When the larger block fails, retries with room for just four more
                            // slots, rebasing the end pointer onto the new block.
                            IntPtr block = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new IntPtr((void*)pBegin), new IntPtr(*(int*)__pexit_list_size * 4 + 16));
                            pEnd = (delegate*<void>*)((nint)block.ToPointer() - (nint)pBegin + (nint)pEnd);
                            pBegin = (delegate*<void>*)block.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4;
                        }
                    }

                    *pEnd = func;
                    // Each slot is 4 bytes, matching the 32-bit function pointers stored here.
                    pEnd = (delegate*<void>*)((nint)pEnd + 4);
                    registered = func;
                    *(void**)__ponexitbegin_e = EncodePointer(pBegin);
                    *(void**)__ponexitend_e = EncodePointer(pEnd);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                TryUnlockAssemblyInitialization();
            }

            // An OutOfMemoryException from the fallback reallocation is swallowed, leaves
            // registered null and makes the call return -1.
            if (registered != null)
            {
                return 0;
            }
        }

        return -1;
    }

    /// <summary>
    /// When state exists, allocates 128 bytes, which is 32 slots; the begin and end pointers start
    /// equal and encoded. Returns 1 then and 0 otherwise.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        int initialized = 0;
        if (RegisterAndLockInitializationScope() == true)
        {
            qk = (delegate*<void>*)EncodePointer(System.Runtime.InteropServices.Marshal.AllocHGlobal(128).ToPointer());
            ql = qk;
            qj = 32;
            initialized = 1;
        }
        return initialized;
    }

    /// <summary>
    /// Same setup for the per-domain list, but it returns 1 even when no list was allocated.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (RegisterAndLockInitializationScope() == true)
        {
            void* atexitBeginPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(128).ToPointer();
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(atexitBeginPtr);
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Handle of the module that defines b.ThisModule.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer's value as a metadata token, resolves it as a method of this module and
    /// returns that method's native entry point.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe delegate*<void*> GetFunctionPointerFromToken(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        IntPtr ptr = moduleHandle.ResolveMethodHandle((int)methodToken).GetFunctionPointer();
        return (delegate*<void*>)ptr.ToPointer();
    }
}
