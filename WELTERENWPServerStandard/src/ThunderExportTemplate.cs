/*
 * Defines the XML document root, serialized as ImportPos, that gathers the export sections as
 * lists. Alongside the lists it holds the single RentalSetup and DatabaseUpgrade objects and a
 * Version number. Each list is written as a wrapper element of fixed item elements through
 * XmlArray and XmlArrayItem attributes, and the register, tender, cashier and tax types below nest
 * further lists the same way. IsEmpty tells whether any section carries content. The remaining
 * classes are the plain data shapes for registers, receipts, tenders, cashiers, roles and tax
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// ElementName makes the serialized root element ImportPos instead of the class name, so the
    /// reading side must expect that name.
    /// </summary>
    [XmlRoot( ElementName = "ImportPos" )]
    public sealed class ThunderExportTemplate
    {
        /// <summary>
        /// With IsNullable false, a null list is left out of the output entirely, while an empty
        /// list still writes an empty Registers element. The other sections follow the same rule
        /// except VerifyTableCounts.
        /// </summary>
        [XmlArray( ElementName = "Registers", IsNullable = false )]
        [XmlArrayItem( ElementName = "Register", Type = typeof( ExportRegister ) )]
        public List<ExportRegister> Registers;

        [XmlArray( ElementName = "Tenders", IsNullable = false )]
        [XmlArrayItem( ElementName = "Tender", Type = typeof( ExportTender ) )]
        public List<ExportTender> Tenders;

        [XmlArray( ElementName = "Cashiers", IsNullable = false )]
        [XmlArrayItem( ElementName = "Cashier", Type = typeof( ExportCashier ) )]
        public List<ExportCashier> Cashiers;

        [XmlArray( ElementName = "TaxItems", IsNullable = false )]
        [XmlArrayItem( ElementName = "TaxItem", Type = typeof( ExportTaxItem ) )]
        public List<ExportTaxItem> TaxItems;

        /// <summary>
        /// Items holds the base ExportItem type. The three XmlArrayItem attributes tell
        /// XmlSerializer which element name to use for each derived type, so a GeneralMerchandise,
        /// Book or Package element is read back as the matching class. A new item subclass needs
        /// its own attribute here, or XmlSerializer rejects it as an unexpected type.
        /// </summary>
        [XmlArray( ElementName = "Items", IsNullable = false )]
        [XmlArrayItem( ElementName = "GeneralMerchandise", Type = typeof( ExportItemDetail ) )]
        [XmlArrayItem( ElementName = "Book", Type = typeof( ExportItemBook ) )]
        [XmlArrayItem( ElementName = "Package", Type = typeof( ExportItemDetailPackage ) )]
        public List<ExportItem> Items;

        [XmlArray( ElementName = "Departments", IsNullable = false )]
        [XmlArrayItem( ElementName = "Department", Type = typeof( ExportDccDepartment ) )]
        public List<ExportDccDepartment> Departments;

        [XmlArray( ElementName = "Agreements", IsNullable = false )]
        [XmlArrayItem( ElementName = "Agreement", Type = typeof( ExportAgreement ) )]
        public List<ExportAgreement> Agreements;

        [XmlArray( ElementName = "SalesEvents", IsNullable = false )]
        [XmlArrayItem( ElementName = "SalesEvent", Type = typeof( ExportSalesEvent ) )]
        public List<ExportSalesEvent> SalesEvents;

        [XmlArray( ElementName = "Rentals", IsNullable = false )]
        [XmlArrayItem( ElementName = "Rental", Type = typeof( ExportRental ) )]
        public List<ExportRental> Rentals;

        /// <summary>
        /// Has no array attributes, so it is written as a single RentalSetup element, which is
        /// omitted when null.
        /// </summary>
        public ExportRentalSetup RentalSetup { get; set; }

        [XmlArray( ElementName = "Customers", IsNullable = false )]
        [XmlArrayItem( ElementName = "Customer", Type = typeof( ExportCustomer ) )]
        public List<ExportCustomer> Customers;

        [XmlArray( ElementName = "PosSystems", IsNullable = false )]
        [XmlArrayItem( ElementName = "Pos", Type = typeof( ExportPos ) )]
        public List<ExportPos> Pos;

        [XmlArray( ElementName = "Locations", IsNullable = false )]
        [XmlArrayItem( ElementName = "Location", Type = typeof( ExportLocation ) )]
        public List<ExportLocation> Locations;

        [XmlArray( ElementName = "PosDiscounts", IsNullable = false )]
        [XmlArrayItem( ElementName = "PosDiscount", Type = typeof( ExportPosDiscount ) )]
        public List<ExportPosDiscount> PosDiscounts;

        [XmlArray( ElementName = "Accounts", IsNullable = false )]
        [XmlArrayItem( ElementName = "Account", Type = typeof( ExportAccount ) )]
        public List<ExportAccount> Accounts;

        [XmlArray( ElementName = "GiftCards", IsNullable = false )]
        [XmlArrayItem( ElementName = "GiftCard", Type = typeof( ExportGiftCard ) )]
        public List<ExportGiftCard> GiftCards;

        [XmlArray( ElementName = "Profiles", IsNullable = false )]
        [XmlArrayItem( ElementName = "Profile", Type = typeof( ExportSpecialItemProfile ) )]
        public List<ExportSpecialItemProfile> Profiles;

        [XmlArray( ElementName = "Receipts", IsNullable = false )]
        [XmlArrayItem( ElementName = "Receipt", Type = typeof( ExportReceipt ) )]
        public List<ExportReceipt> Receipts;

        [XmlArray( ElementName = "PosMemberships", IsNullable = false )]
        [XmlArrayItem( ElementName = "PosMembership", Type = typeof( ExportPosMembership ) )]
        public List<ExportPosMembership> PosMemberships;

        [XmlArray( ElementName = "MembershipAccounts", IsNullable = false )]
        [XmlArrayItem( ElementName = "MembershipAccount", Type = typeof( ExportMembershipAccount ) )]
        public List<ExportMembershipAccount> MembershipAccounts;

        [XmlArray( ElementName = "MembershipTiers", IsNullable = false )]
        [XmlArrayItem( ElementName = "MembershipTier", Type = typeof( ExportMembershipTier ) )]
        public List<ExportMembershipTier> MembershipTiers;

        [XmlArray( ElementName = "Serials", IsNullable = false )]
        [XmlArrayItem( ElementName = "Serial", Type = typeof( ExportSerial ) )]
        public List<ExportSerial> Serials;

        [XmlArray( ElementName = "UniqueIdTableUpdates", IsNullable = false )]
        [XmlArrayItem( ElementName = "UniqueIdTableUpdate", Type = typeof( ExportUniqueIdTableUpdate ) )]
        public List<ExportUniqueIdTableUpdate> UniqueIdTableUpdates;

        /// <summary>
        /// The only section marked IsNullable true, so a null RowCounts list is still written, as a
        /// VerifyTableCounts element marked xsi:nil, rather than omitted. Its element name also
        /// differs from the field name.
        /// </summary>
        [XmlArray( ElementName = "VerifyTableCounts", IsNullable = true )]
        [XmlArrayItem( ElementName = "VerifyTableCount", Type = typeof( ExportRowCountDetails ) )]
        public List<ExportRowCountDetails> RowCounts;

        /// <summary>
        /// A single object rather than a list; IsEmpty treats only null as empty.
        /// </summary>
        public ExportDatabaseUpgrade DatabaseUpgrade;

        /// <summary>
        /// Written as a Version element. XmlSerializer also runs the constructor when reading, so a
        /// document with no Version element deserializes with the value 3.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; it sets Version to 3 for
        /// every new template.
        /// </summary>
        public ThunderExportTemplate()
        {
            Version = 3;
        }

        /// <summary>
        /// Returns true only when every list is null or has no elements and both RentalSetup and
        /// DatabaseUpgrade are null. RentalSetup and DatabaseUpgrade count as content whenever they
        /// exist, whatever their fields hold. The nesting is equivalent to one chain of ANDs, so
        /// the order of checks does not change the result. A new section added to the class must
        /// also be checked here, or its content will not stop the template from counting as empty.
        /// </summary>
        public bool IsEmpty()
        {
            if ( Registers == null || Registers.Count == 0 )
            {
                if ( Tenders == null || Tenders.Count == 0 )
                {
                    if( Cashiers == null || Cashiers.Count == 0 )
                    {
                        if( TaxItems == null || TaxItems.Count == 0 )
                        {
                            if( Items == null || Items.Count == 0 )
                            {
                                if( Departments == null || Departments.Count == 0 )
                                {
                                    if( Agreements == null || Agreements.Count == 0 )
                                    {
                                        if( SalesEvents == null || SalesEvents.Count == 0 )
                                        {
                                            if( Rentals == null || Rentals.Count == 0 )
                                            {
                                                if( RentalSetup == null )
                                                {
                                                    if( Customers == null || Customers.Count == 0 )
                                                    {
                                                        if( Pos == null || Pos.Count == 0 )
                                                        {
                                                            if( Locations == null || Locations.Count == 0 )
                                                            {
                                                                if( PosDiscounts == null || PosDiscounts.Count == 0 )
                                                                {
                                                                    if( Accounts == null || Accounts.Count == 0 )
                                                                    {
                                                                        if( GiftCards == null || GiftCards.Count == 0 )
                                                                        {
                                                                            if( Profiles == null || Profiles.Count == 0 )
                                                                            {
                                                                                if( Receipts == null || Receipts.Count == 0 )
                                                                                {
                                                                                    if( PosMemberships == null || PosMemberships.Count == 0 )
                                                                                    {
                                                                                        if( MembershipAccounts == null || MembershipAccounts.Count == 0 )
                                                                                        {
                                                                                            if( MembershipTiers == null || MembershipTiers.Count == 0 )
                                                                                            {
                                                                                                if( UniqueIdTableUpdates == null || UniqueIdTableUpdates.Count == 0 )
                                                                                                {
                                                                                                    if( RowCounts == null || RowCounts.Count == 0 )
                                                                                                    {
                                                                                                        if( Serials == null || Serials.Count == 0 )
                                                                                                        {
                                                                                                            if( DatabaseUpgrade == null )
                                                                                                            {
                                                                                                                return true;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached as soon as any one section has content, since every failed test falls
            // through to here.
            return false;
        }
    }

    //	* RegisterId (pkey)
    //	* Name
    //	* FullName
    //	* IPAddress
    //	* CreditCardTerminalId
    //	* RequireDayEnd
    public class ExportRegister
    {
        public String Name { get; set; }
        public String FullName { get; set; }
        public String CreditCardTerminalId { get; set; }
        public Int32 PosId { get; set; }

        public String UniqueId { get; set; }
        public Boolean IsDisabled { get; set; }

        /// <summary>
        /// Starts as an empty list so entries can be added without a null check. Because IsNullable
        /// is true, a list set to null is written as a nil element instead of being dropped.
        /// </summary>
        [XmlArray( ElementName = "ReceiptTemplates", IsNullable = true )]
        [XmlArrayItem( ElementName = "ReceiptTemplate", Type = typeof( ExportRegisterReceiptTemplate ) )]
        public List<ExportRegisterReceiptTemplate> ReceiptTemplates = new List<ExportRegisterReceiptTemplate>();
    }

    // Raven Keys
    //	* ReceiptId (pkey)
    //	* Name
    // UniqueId (ReceiptIdPrefix2 & ReceiptIdSuffix)
    public class ExportReceipt
    {
        public String Name { get; set; }
        /// <summary>
        /// ReceiptType and ReceiptTemplateType are enums, which XmlSerializer writes by member
        /// name, so renaming an enum member changes the XML.
        /// </summary>
        public ReceiptTypes ReceiptType { get; set; }
        public String UniqueId { get; set; }
        public Boolean IsDelete { get; set; }
        public ReceiptTemplateTypes ReceiptTemplateType { get; set; }

        /// <summary>
        /// Each detail line carries its own type, justification and text, and the lines are written
        /// in list order.
        /// </summary>
        [XmlArray( ElementName = "Details", IsNullable = true )]
        [XmlArrayItem( ElementName = "Detail", Type = typeof( ExportReceiptDetail ) )]
        public List<ExportReceiptDetail> Details = new List<ExportReceiptDetail>();

    }

    // Raven Keys
    //	* Justification (pkey)
    //	* Detail (pkey)
    public class ExportReceiptDetail
    {
        /// <summary>
        /// Both enums here are written by member name as well; Text holds the line content.
        /// </summary>
        public ReceiptDetailType DetailType { get; set; }
        public ReceiptJustification Justification { get; set; }
        public String Text { get; set; }
    }

    // Raven Keys
    //	* TemplateType (pkey)
    //	* ReceiptId (pkey)
    //	* RegisterId (pkey)
    public class ExportRegisterReceiptTemplate
    {
        /// <summary>
        /// Nullable so an entry may carry no template type; XmlSerializer writes a null value as an
        /// element marked xsi:nil.
        /// </summary>
        public Int32? TemplateType { get; set; }
        public String ReceiptUniqueId { get; set; }
    }

    // Raven Keys
    //	* Id (pkey)
    public class ExportTender
    {
        public String Name { get; set; }
        public String UniqueId { get; set; }
        /// <summary>
        /// Holds the minimum and maximum account lengths. It is written as a nested Account element
        /// and omitted when null.
        /// </summary>
        public ExportTenderAccount Account { get; set; }
        public Boolean IsCash { get; set; }
        public Boolean IsCheck { get; set; }

        public Boolean AllowAsRentalGuarantee { get; set; }
        public Boolean IsDelete { get; set; }

        /// <summary>
        /// Per point-of-sale settings for this tender, each entry tied to its own PosId and written
        /// as a PosTender element inside PosTenders.
        /// </summary>
        [XmlArray( ElementName = "PosTenders", IsNullable = true )]
        [XmlArrayItem( ElementName = "PosTender", Type = typeof( ExportPosTender ) )]
        public List<ExportPosTender> PosTenders = new List<ExportPosTender>();
    }

    // Raven Keys
    //	* TenderId (pkey)
    //	* RegisterId (pkey)
    public class ExportPosTender
    {
        public Int32 PosId { get; set; }
        /// <summary>
        /// A plain Int32 rather than an enum, so its numeric value is written as is.
        /// </summary>
        public Int32 TenderAuthorizationType { get; set; }
        public String UniqueId { get; set; }
        public Boolean IsTaxed { get; set; }
        public Boolean IsDisabled { get; set; }

        public Boolean RequiresDate { get; set; }
        public Boolean RequiresCid { get; set; }
        public Boolean RequiresAvs { get; set; }
        public Boolean RequiresSignature { get; set; }
        public Boolean RequiresAmountEntry { get; set; }
        
        public Boolean OpensCashDrawer { get; set; }
        public Boolean AllowChangeDue { get; set; }
        public Decimal MaxChangeDue { get; set; }
        public Int32 AuthorizationTimeout { get; set; }
        /// <summary>
        /// Nullable, so a tender with no display order is written with a nil DisplayOrder element.
        /// </summary>
        public Int32? DisplayOrder { get; set; }

        public Boolean RequiresMerchantReceipt { get; set; }

        /// <summary>
        /// Same ReceiptTemplates shape as on ExportRegister, reusing ExportRegisterReceiptTemplate.
        /// </summary>
        [XmlArray( ElementName = "ReceiptTemplates", IsNullable = true )]
        [XmlArrayItem( ElementName = "ReceiptTemplate", Type = typeof( ExportRegisterReceiptTemplate ) )]
        public List<ExportRegisterReceiptTemplate> ReceiptTemplates = new List<ExportRegisterReceiptTemplate>();
    }

    // Raven Keys
    //	*TenderId (pkey)
    public class ExportTenderAccount
    {
        public Int32 MinimumLength { get; set; }
        public Int32 MaximumLength { get; set; }
    }

    // RoleCashier
    //	* RoleId (pkey)
    //	*WelterenUserId (pkey)
    public class ExportCashier
    {
        public String Name { get; set; }
        public String DisplayName { get; set; }
        // Required for the Verifone system
        public String PrismPassword { get; set; }
        public String Sha256Password { get; set; }

        public Boolean IsDelete { get; set; }

        /// <summary>
        /// Each role carries its own LocationIds and PosIds lists alongside its name, description
        /// and rights text.
        /// </summary>
        [XmlArray( ElementName = "Roles", IsNullable = true )]
        [XmlArrayItem( ElementName = "Role", Type = typeof( ExportWelterenUserRole ) )]
        public List<ExportWelterenUserRole> Roles = new List<ExportWelterenUserRole>();

    }

    // Raven Keys
    //	* WelterenUserRoleId (pkey)
    public class ExportWelterenUserRole
    {
        public String Name { get; set; }
        public String Description { get; set; }
        public String UserRights { get; set; }

        /// <summary>
        /// These lists have no XmlArray attributes, so XmlSerializer uses its defaults: a
        /// LocationIds or PosIds wrapper element holding one int element per value.
        /// </summary>
        public List<Int32> LocationIds = new List<Int32>();
        public List<Int32> PosIds = new List<Int32>();
    }

    // Raven Keys
    //	* TaxItemId (pkey)
    public class ExportTaxItem
    {
        public String Name { get; set; }
        public Boolean IsDisabled { get; set; }
        public Int32 PosId { get; set; }
        public String UniqueId { get; set; }

        /// <summary>
        /// Tax data nests four levels deep: tax item, then TaxGroups, then TaxCodes, then an
        /// optional TaxTable with its TaxBrackets, each list written as its own wrapper element.
        /// </summary>
        [XmlArray( ElementName = "TaxGroups", IsNullable = true )]
        [XmlArrayItem( ElementName = "TaxGroup", Type = typeof( ExportTaxGroup ) )]
        public List<ExportTaxGroup> TaxGroups = new List<ExportTaxGroup>();
    }

    //	* PosTaxGroupXref (pkey) UniqueId
    //	* TaxGroupId
    //	* PosId
    public class ExportTaxGroup
    {
        public String Name { get; set; }
        public String UniqueId { get; set; }

        [XmlArray( ElementName = "TaxCodes", IsNullable = true )]
        [XmlArrayItem( ElementName = "TaxCode", Type = typeof( ExportTaxCode ) )]
        public List<ExportTaxCode> TaxCodes = new List<ExportTaxCode>();
    }

    public class ExportTaxCode
    {
        public String Name { get; set; }
        public Decimal Rate { get; set; }
        public String StateAbbr { get; set; }
        public Int32 RoundType { get; set; }
        /// <summary>
        /// Nullable dates, so a tax code may have no start date, no end date, or neither.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Optional per tax code; a null table omits the TaxTable element.
        /// </summary>
        public ExportTaxTable TaxTable { get; set; }
        public String UniqueId { get; set; }
        public Boolean IsBracketSystemTax { get; set; }
    }

    public class ExportTaxTable
    {
        public String Name { get; set; }
        public String UniqueId { get; set; }

        /// <summary>
        /// Each bracket pairs a SaleAmount with a Tax value, both Decimal, written in list order.
        /// </summary>
        [XmlArray( ElementName = "TaxBrackets", IsNullable = true )]
        [XmlArrayItem( ElementName = "TaxBracket", Type = typeof( ExportTaxTableBracket ) )]
        public List<ExportTaxTableBracket> TaxBrackets = new List<ExportTaxTableBracket>();
    }

    public class ExportTaxTableBracket
    {
        public Decimal SaleAmount { get; set; }
        public Decimal Tax { get; set; }
    }
}
