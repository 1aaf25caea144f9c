/*
 * Holds one named digital instruction text for a manufacturer, with its type, unique id, delete
 * flag and dates, and owns the Pos_Update rows linked to it.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderAgreementDigitalInstructionsVW
    {
        public ThunderAgreementDigitalInstructionsVW()
        {
            // Starts empty so the collection is never null on a new instance.
            Pos_Update = new HashSet<Pos_Update>();
        }
        #region Properties

        public System.DateTime CreateDate { get; set; }
        public int DigitalInstrId { get; set; }
        public byte IsDelete { get; set; }
        public System.DateTime ModifyDate { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string Type { get; set; }
        public string UniqueId { get; set; }
        public int ManufacturerId { get; set; }

        #endregion
        public virtual ICollection<Pos_Update> Pos_Update { get; set; }

    }
}
