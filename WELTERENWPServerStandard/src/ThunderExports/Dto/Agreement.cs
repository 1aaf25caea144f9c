using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// An agreement text. UniqueId is a string here, while Item.AgreementUniqueId is a nullable
    /// int.
    /// </summary>
    public class Agreement
    {
        /// <summary>
        /// Rental agreement (R), sale warranty (S) and digital text instructions (J). Nothing in
        /// the code implies their numbers; they take the first free values in this order.
        /// </summary>
        public enum AgreementTypes
        {
            Warranty,
            Pdw,
            DigitalInstructionText
        }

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
