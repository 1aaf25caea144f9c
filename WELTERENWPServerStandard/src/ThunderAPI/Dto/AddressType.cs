namespace WELTEREN.WPServer.Standard.ThunderAPI.Dto
{
    /// <summary>
    /// Customer_Address.fBillAddr values. Nothing in the code implies their numbers; they take the
    /// first free values in this order.
    /// </summary>
    public enum AddressType
    {
        Billing,
        Shipping
    }
}
