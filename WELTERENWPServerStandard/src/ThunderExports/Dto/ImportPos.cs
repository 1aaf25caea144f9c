/*
 * Defines an XML-serializable message whose elements are written in a fixed order: a nullable
 * table-count value, a database upgrade, then a version.
 */
using System;
using System.Xml.Serialization;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class ImportPos
    {
        [XmlElement(Order = 1)]
        public int? VerifyTableCounts { get; set; }
        [XmlElement(Order = 2)]
        public DataBaseUpgrade DatabaseUpgrade { get; set; }
        [XmlElement(Order = 3)]
        public int Version { get; set; }
    }
}
