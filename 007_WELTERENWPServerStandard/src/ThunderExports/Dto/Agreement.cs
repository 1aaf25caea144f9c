using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// An agreement text. UniqueId is a string here, while Item.AgreementUniqueId is a nullable
    /// int.
    /// </summary>
    public class Agreement
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ModifyDate { get; set; }
        public string UniqueId { get; set; }
        public int? ManufacturerId { get; set; }
        public int AgreementType { get; set; }
        public bool IsDelete { get; set; }
    }
}
