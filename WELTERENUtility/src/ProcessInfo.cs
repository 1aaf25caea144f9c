/*
 * Holds one process's id, session, name, and owning account, domain and SID type. All are set once
 * in the constructor and exposed through read-only properties.
 */
namespace WELTEREN.Utility
{
    public class ProcessInfo
    {
        private int _Pid;
        private int _SessionId;
        private string _ProcessName;
        private string _Account;
        private string _Domain;
        /// <summary>
        /// Account type as text. WTSWrappter fills it with a SID_NAME_USE member name such as
        /// "SidTypeUser".
        /// </summary>
        private string _SIDType;

        public int Pid { get { return _Pid; } }
        public int SessionId { get { return _SessionId; } }
        public string ProcessName { get { return _ProcessName; } }
        public string Account { get { return _Account; } }
        public string Domain { get { return _Domain; } }
        public string SIDType { get { return _SIDType; } }

        public ProcessInfo(int pid, int sessionid, string processname, string account, string domain, string sidtype)
        {
            this._Pid = pid;
            this._SessionId = sessionid;
            this._ProcessName = processname;
            this._Account = account;
            this._Domain = domain;
            this._SIDType = sidtype;
        }
    }
}
