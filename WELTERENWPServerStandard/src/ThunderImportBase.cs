using System;
using System.Data.SqlClient;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Base for one import pass over a single file: derived types fill DataTables in memory, then
    /// hand them to the database; ErrorCount collects soft failures that still let Execute return
    /// true.
    /// </summary>
    public abstract class ThunderImportBase
    {
        public int ErrorCount;

        public ThunderConfig Config;

        public string FileName;

        protected abstract Boolean ValidateImportTable();

        protected abstract Boolean LoadImportTable();

        protected abstract Boolean CreateImportTable();

        protected abstract Boolean ApplyImportTable();

        /// <summary>
        /// For exception handling,
        /// Add try catch to ALL ThunderImportType constructors
        /// then call Base class constructor
        /// 
        /// Explain,
        /// The only way to trap Base constructor exceptions
        /// Is in the derived class with a try catch
        /// so we can continue processing other files!!
        /// </summary>
        /// <param name="config">Config Class 
        /// an object with named properties</param>
        /// <param name="fileName">FileName for error reporting</param>
        protected ThunderImportBase(ThunderConfig config, string fileName)
        {
            Config = config;

            FileName = fileName;
        }

        #region Methods

        /// <summary>
        /// Steps run in a fixed order and stop at the first false, so a table that was never
        /// created is never loaded, validated or applied.
        /// </summary>
        public virtual Boolean Execute()
        {

            if (!CreateImportTable())
                return false;

            if (!LoadImportTable())
                return false;

            if (!ValidateImportTable())
                return false;

            if (!ApplyImportTable())
                return false;

            return true;
        }

        #endregion
    }
}
