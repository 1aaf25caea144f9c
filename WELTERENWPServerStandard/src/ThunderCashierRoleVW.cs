/*
 * Holds one cashier's role group and its permissions, such as editing price, tax or customer
 * details, with register and access ids and a link to its ThunderCashierVW.
 */
using System;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderCashierRoleVW
    {
        #region Properties (13)

        public Guid? Id { get; set; }
        public int GroupID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The permission fields are strings, not booleans, so their stored text decides what they
        /// mean.
        /// </summary>
        public string EditPrice { get; set; }
        public string EditTax { get; set; }
        public int RegAccessId { get; set; }
        public int RegisterId { get; set; }
        public int UserId { get; set; }
        public string EditCustomerName { get; set; }
        public string EditCustomerAddress { get; set; }
        public string InsertCustomer { get; set; }
        public string InsertCustomerAccount { get; set; }
        public string Name { get; set; }

        #endregion
        public virtual ThunderCashierVW ThunderCashierVW { get; set; }
    }
}
