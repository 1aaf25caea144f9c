/*
 * Calls Windows Terminal Services and account lookup functions to list running processes with
 * their owning accounts and to read the current session's client name. GetAllAccountProcesses
 * walks the native process array and resolves each user SID through InfoFromSID. It then stores
 * the list in a static cache, which the RetrieveProcessInfo overloads fill on first use and then
 * search. Later lookups see that snapshot until GetAllAccountProcesses runs again. The search key
 * reaches the Find predicates through static fields set just before each search.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace WELTEREN.Utility
{
    public static class WTSWrappter
    {
        /// <summary>
        /// Values follow the Windows SID_NAME_USE numbering, which starts at 1. InfoFromSID's
        /// result is stored in ProcessInfo by member name.
        /// </summary>
        internal enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup = 2,
            SidTypeDomain = 3,
            SidTypeAlias = 4,
            SidTypeWellKnownGroup = 5,
            SidTypeDeletedAccount = 6,
            SidTypeInvalid = 7,
            SidTypeUnknown = 8,
            SidTypeComputer = 9
        }

        /// <summary>
        /// Member order gives the numeric info class passed to WTSQuerySessionInformation, for
        /// example WTSClientName is 10, so members must not be reordered.
        /// </summary>
        internal enum WTS_INFO_CLASS
        {
            WTSInitialProgram,
            WTSApplicationName,
            WTSWorkingDirectory,
            WTSOEMId,
            WTSSessionId,
            WTSUserName,
            WTSWinStationName,
            WTSDomainName,
            WTSConnectState,
            WTSClientBuildNumber,
            WTSClientName,
            WTSClientDirectory,
            WTSClientProductId,
            WTSClientHardwareId,
            WTSClientAddress,
            WTSClientDisplay,
            WTSClientProtocolType,
            WTSIdleTime,
            WTSLogonTime,
            WTSIncomingBytes,
            WTSOutgoingBytes,
            WTSIncomingFrames,
            WTSOutgoingFrames
        }

        /// <summary>
        /// Structure representing process information
        /// </summary>
        private struct WTS_PROCESS_INFO
        {
            /// <summary>
            /// Field order and sizes mirror the native structure read by Marshal.PtrToStructure,
            /// and its size is the stride used to step through the returned array.
            /// </summary>
            public int SessionId;
            public int ProcessId;
            public System.IntPtr pProcessName;
            public System.IntPtr pUserSid;
        }

        #region Constants
        /// <summary>
        /// A server handle of zero selects the local server, which the calls below express as
        /// IntPtr.Zero.
        /// </summary>
        private const int WTS_CURRENT_SERVER_HANDLE = 0;
        /// <summary>
        /// -1 as a session id selects the session of the calling process.
        /// </summary>
        private const int WTS_CURRENT_SESSION = -1;
        #endregion

        #region WTS API Declaration
        [DllImport("wtsapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool WTSEnumerateProcesses(System.IntPtr hServer,
                                                            int Reserved,
                                                            int Version,
                                                            ref System.IntPtr ppProcessInfo,
                                                            ref int pCount);

        [DllImport("wtsapi32.dll", SetLastError=true)]
        private static extern void WTSFreeMemory(System.IntPtr pMemory);

        [DllImport("wtsapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool WTSQuerySessionInformation(System.IntPtr hServer, int nSessionId, int nWTSInfoClass, 
                                                            ref System.IntPtr ppBuffer, ref int nCount);
        #endregion

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupAccountSid(string lpSystemName, System.IntPtr lpSid,
                                        System.Text.StringBuilder lpName, ref int cchName,
                                        System.Text.StringBuilder lpReferencedDomainName,
                                        ref int cchReferencedDomainName,
                                        out SID_NAME_USE peUse);

        private static List<ProcessInfo> _ProcessInfoCollection = new List<ProcessInfo>();
        /// <summary>
        /// Set after the first enumeration; RetrieveProcessInfo enumerates only while it is false.
        /// </summary>
        private static bool _HasGettedProcesses = false;
        /// <summary>
        /// Search keys for the Find predicates, which take only the list element as a parameter.
        /// </summary>
        private static string _MatchProcessName;
        private static int _MatchProcessID;

        public static string GetAllAccountClientNames()
        {
            string strClientName = string.Empty;
            System.IntPtr m_Client = System.IntPtr.Zero;
            int nClientCount = -1;

            // The native call allocates the buffer whose address m_Client receives.
            bool bSuccess = WTSQuerySessionInformation(
                                    System.IntPtr.Zero,
                                    WTS_CURRENT_SESSION,
                                    (int)WTS_INFO_CLASS.WTSClientName,
                                    ref m_Client,
                                    ref nClientCount);
            if (bSuccess)
            {
                strClientName = Marshal.PtrToStringAuto(m_Client);
            }

            // Frees the buffer after the string has been copied out of it.
            WTSFreeMemory(m_Client);

            return strClientName;
        }
        
        public static ProcessInfo[] GetAllAccountProcesses()
        {
            List<ProcessInfo> ProcessInfoCollction = new List<ProcessInfo>();
            System.IntPtr m_WtsPp = System.IntPtr.Zero;
            int nProcessCount = -1;

            // The API requires Reserved 0 and Version 1. On success, m_WtsPp points to
            // nProcessCount contiguous structures.
            bool bSuccess = WTSEnumerateProcesses(System.IntPtr.Zero, 0, 1, ref m_WtsPp, ref nProcessCount);
            // The start address is kept because m_WtsPp advances in the loop, and WTSFreeMemory
            // must receive the pointer the API returned.
            System.IntPtr m_WtsStart = m_WtsPp;
            if (bSuccess)
            {
                // Each pass copies one structure out of native memory. For example, at 24 bytes
                // per structure in a 64-bit process, the third entry is read at start + 48.
                for (int i = 0; i < nProcessCount; i++)
                {
                    WTS_PROCESS_INFO wtspi = new WTS_PROCESS_INFO();
                    wtspi = (WTS_PROCESS_INFO)Marshal.PtrToStructure(
                                        m_WtsPp, typeof(WTS_PROCESS_INFO));

                    int pid = wtspi.ProcessId;
                    int sid = wtspi.SessionId;
                    string account = "";
                    string domain = "";
                    SID_NAME_USE category = (SID_NAME_USE)0;
                    string pName = System.Runtime.InteropServices.Marshal.PtrToStringAuto(wtspi.pProcessName);
                    // The SID pointer lies inside the native buffer, so it is resolved here before
                    // that buffer is freed.
                    InfoFromSID(wtspi.pUserSid, out account, out domain, out category);
                    ProcessInfoCollction.Add(new ProcessInfo(pid, sid, pName, account, domain, category.ToString()));
                    
                    // Goto next pProcessInfo
                    m_WtsPp = (System.IntPtr)((Int64)m_WtsPp + Marshal.SizeOf(
                                                            typeof(WTS_PROCESS_INFO)));
                }
            }

            // Free memory
            WTSFreeMemory(m_WtsStart);

            // Replaces the whole cache, so each call refreshes what RetrieveProcessInfo searches.
            _ProcessInfoCollection = ProcessInfoCollction;
            _HasGettedProcesses = true;

            return ProcessInfoCollction.ToArray();
        }

        public static ProcessInfo RetrieveProcessInfo(string processname)
        {
            if (!_HasGettedProcesses)
                GetAllAccountProcesses();

            _MatchProcessName = processname;
            // Returns the first cached process whose name matches exactly and case-sensitively, or
            // null.
            return _ProcessInfoCollection.Find(MatchInfoFromProcessName);
        }

        public static ProcessInfo RetrieveProcessInfo(int pid)
        {
            if (!_HasGettedProcesses)
                GetAllAccountProcesses();

            _MatchProcessID = pid;
            // Returns null when the pid is absent from the cached snapshot, including processes
            // started after it was taken.
            return _ProcessInfoCollection.Find(MatchInfoFromPID);
        }

        private static bool MatchInfoFromProcessName(ProcessInfo pi)
        {
            if (pi.ProcessName.Equals(_MatchProcessName))
                return true;
            return false;
        }

        private static bool MatchInfoFromPID(ProcessInfo pi)
        {
            if (pi.Pid.Equals(_MatchProcessID))
                return true;
            return false;
        }

        private static void InfoFromSID(IntPtr SID, out string account, out string domain, out SID_NAME_USE category)
        {
            StringBuilder strAccountName = new StringBuilder();
            StringBuilder strDomainName = new StringBuilder();
            int nAccountLen = 0;
            int nDomainLen = 0;
            SID_NAME_USE sidType;

            // This first call passes zero lengths so the API writes the required buffer sizes into
            // nAccountLen and nDomainLen.
            LookupAccountSid(null, SID, strAccountName, ref nAccountLen, strDomainName,
                                ref nDomainLen, out sidType);

            // Buffers are recreated with the reported capacities, and the second call fills them.
            strAccountName = new StringBuilder(nAccountLen);
            strDomainName = new StringBuilder(nDomainLen);

            LookupAccountSid(null, SID, strAccountName, ref nAccountLen, strDomainName,
                            ref nDomainLen, out sidType);

            account = strAccountName.ToString();
            domain = strDomainName.ToString();
            category = sidType;
        }
    }
}
