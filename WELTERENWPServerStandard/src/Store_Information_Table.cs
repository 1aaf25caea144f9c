/*
 * Holds the mailing, shipping and contact details of one store, its accrual and balance dates, and
 * a virtual Location link; Location's collection of these rows is the other end of that link.
 */
using System;

namespace WELTEREN.WPServer.Standard
{
    public class Store_Information_Table
    {
        #region Properties (25)

        /// <summary>
        /// SIUID and LocationID are plain ints that read as 0 when unset, unlike the nullable ids
        /// and dates below.
        /// </summary>
        public int SIUID { get; set; }
        public int? AccrMonth { get; set; }
        public int? CampusLocationID { get; set; }
        public string EMailAddress { get; set; }
        public System.DateTime? BegBalanceDate { get; set; }
        public System.DateTime? LastUpdDate { get; set; }
        public System.DateTime? PenBalanceDate { get; set; }
        public int LocationID { get; set; }
        public string MailAddress { get; set; }
        public string MailCity { get; set; }
        public string MailCountry { get; set; }
        public string MailFaxNumber { get; set; }
        public string MailPhoneNumber { get; set; }
        public string MailPostalCode { get; set; }
        public string MailState { get; set; }
        public string SAN { get; set; }
        public int? ShipLocationID { get; set; }
        public string ShipAddress { get; set; }
        public string ShipCity { get; set; }
        public string ShipCountry { get; set; }
        public string ShipFaxNumber { get; set; }
        public string ShipPhoneNumber { get; set; }
        public string ShipPostalCode { get; set; }
        public string ShipState { get; set; }
        public string URL { get; set; }

        #endregion
        /// <summary>
        /// Links back to the Location whose Store_Information_Table collection holds this row.
        /// </summary>
        public virtual Location Location { get; set; }

    }
}
