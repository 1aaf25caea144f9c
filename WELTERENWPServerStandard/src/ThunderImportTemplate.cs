/*
 * Defines the XML shape that ThunderImport reads and writes: an ExportPos root holding a
 * TransportVersion element plus Customers/Customer and Sales/Sale lists. Both lists start empty,
 * yet ThunderImport still checks them for null after reading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Top level template of thunder import.
    /// generic and xml aid
    /// </summary>
    [XmlRoot(ElementName = "ExportPos")]
    public class ThunderImportTemplate
    {
        [XmlElement]
        public String TransportVersion { get; set; }

        [XmlArray(ElementName = "Customers", IsNullable = true)]
        [XmlArrayItem(ElementName = "Customer", Type = typeof(ImportCustomer))]
        public List<ImportCustomer> Customers = new List<ImportCustomer>();

        [XmlArray(ElementName = "Sales", IsNullable = true)]
        [XmlArrayItem(ElementName = "Sale", Type = typeof(ImportSale))]
        public List<ImportSale> Sales = new List<ImportSale>();
    }



}
