/*
 * Export for non-merchandise inventory whose GetData builds no data and just returns an empty
 * string.
 */
using System;


namespace WELTEREN.WPServer.Standard
{
    public class ThunderExportInventoryNonMerch : ThunderExportBase
    {
        
        #region Public Constructors (1)

        public ThunderExportInventoryNonMerch(ThunderConfigPos config) : base(config)
        {

        }

        #endregion Public Constructors

        #region Public Methods (1)

        /// <summary>
        /// not implemented. Should never happen.
        /// </summary>
        /// <returns>an empty string</returns>
        public override object GetData()
        {
            try
            {
                // Because this is an empty string rather than null, a caller that tests only for
                // null treats this export as having returned a result.
                return string.Empty;
            }
            catch(Exception e)
            {
                Config.Log.LogError(e);
                ErrorCount++;
                return null;
            }
        }

        #endregion Public Methods

    }
}
