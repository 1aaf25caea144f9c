/*
 * Serializable shape of one department in the export, carrying its name, number, a delete flag and
 * a nested list written as a Classes element of Class items.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELTEREN.WPServer.Standard
{
    // MerchandiseDepartment
    //	* DepartmentId (pkey)
    //	* Name
    //	* Number
    public class ExportDccDepartment
    {
        public String Name { get; set; }
        public Int32 Number { get; set; }
        public Boolean IsDelete { get; set; }
        [XmlArray( ElementName = "Classes", IsNullable = true )]
        [XmlArrayItem( ElementName = "Class", Type = typeof( ExportDccClass ) )]
        public List<ExportDccClass> Classes = new List<ExportDccClass>();
    }
}
