/*
 * COM-visible address record exposing seven string fields. The public parameterless constructor
 * lets COM clients create an empty instance. The internal constructor copies each field from a
 * wholesale service Address.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using WELTEREN.WPServer.Standard.nbcservices.WholesaleServices;
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Standard.TelrolixRental
{
    [ProgId("WELTEREN.Wpserver.AddressData")]
    [Guid("8BC85C4B-A18C-4AB0-BDB8-76339C71D50F"), ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AddressData : IAddressData
    {
        public AddressData()
            : base()
        {

        }

        /// <summary>
        /// Reads every field from addr, so passing null throws a NullReferenceException at the
        /// first assignment.
        /// </summary>
        internal AddressData(WELTEREN.WPServer.Standard.nbcservices.WholesaleServices.Address addr)
        {
            this.Address1 = addr.Address1;
            this.Address2 = addr.Address2;
            this.City = addr.City;
            this.Country = addr.Country;
            this.Name = addr.Name;
            this.Postal = addr.Postal;
            this.State = addr.State;
        }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Name { get; set; }
        public string Postal { get; set; }
        public string State { get; set; }
    }
}
