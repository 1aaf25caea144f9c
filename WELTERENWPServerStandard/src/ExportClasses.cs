/*
 * Plain data classes for catalog classes, agreements, sales events, customers, rentals, serials,
 * locations, discounts, accounts, gift cards, special items, memberships, id remaps, row counts
 * and an upgrade target. Callers fill them in, and XmlSerializer writes them out or reads them
 * back. Scalar values are public auto-properties, and child collections are public List fields,
 * both of which XmlSerializer picks up by default. Each list has XmlArray and XmlArrayItem
 * attributes, so it appears as one wrapper element holding one element per entry under the given
 * names. Lists start empty, so a new object can be filled with Add without a null check, and the
 * types relate only by nesting.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml.Serialization;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
	/// <summary>
	/// Each class carries its own categories, so the XML has a Categories element inside each class
	/// element rather than one flat category list.
	/// </summary>
	public class ExportDccClass
	{
		public string Name { get; set; }
		public int Number { get; set; }
		/// <summary>
		/// With IsNullable set, a list field set to null is written as a wrapper element marked
		/// xsi:nil instead of being left out. An empty list still produces the wrapper element,
		/// with no children.
		/// </summary>
		[XmlArray(ElementName = "Categories", IsNullable = true), XmlArrayItem(ElementName = "Category", Type = typeof(ExportDccCategory))]
		public List<ExportDccCategory> Categories = new List<ExportDccCategory>();
	}

	/// <summary>
	/// Categories have no list of their own, so they are the leaf of the catalog tree; the tax item
	/// is referenced by a string id.
	/// </summary>
	public class ExportDccCategory
	{
		public string Name { get; set; }
		public int Number { get; set; }
		public string TaxItemUniqueId { get; set; }
		public bool AllowDiscounts { get; set; }
	}

	/// <summary>
	/// ManufacturerId is int?, so an absent manufacturer is null rather than 0. IsDelete is a plain
	/// bool and is false unless set.
	/// </summary>
	public class ExportAgreement
	{
		public string Name { get; set; }
		public string Text { get; set; }
		public DateTime CreateDate { get; set; }
		public DateTime ModifyDate { get; set; }
		public string Type { get; set; }
		public string UniqueId { get; set; }
		public int? ManufacturerId { get; set; }
		public bool IsDelete { get; set; }
	}

	/// <summary>
	/// PriceModification and LocationSelection are single child objects rather than lists;
	/// XmlSerializer leaves a null one out of the output.
	/// </summary>
	public class ExportSalesEvent
	{
		public string Name { get; set; }
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public bool IsPosSource { get; set; }
		public bool IsAutogen { get; set; }
		public bool IsMembershipSale { get; set; }
		public bool IsWebPrism { get; set; }
		public bool IsDelete { get; set; }
		public string UniqueId { get; set; }
		public ExportPriceModification PriceModification { get; set; }
		public ExportLocationSelection LocationSelection { get; set; }
		/// <summary>
		/// Each item nests its own per-location list, giving three levels: event, item by Sku, then
		/// location.
		/// </summary>
		[XmlArray(ElementName = "SalesEventItems", IsNullable = true), XmlArrayItem(ElementName = "SalesEventItem", Type = typeof(ExportSalesEventItem))]
		public List<ExportSalesEventItem> SalesEventItems = new List<ExportSalesEventItem>();
	}

	public class ExportSalesEventItem
	{
		public int Sku { get; set; }
		public bool IsActive { get; set; }
		public bool WasAutoAdded { get; set; }
		/// <summary>
		/// OverridePrice on each location entry is a nullable decimal, so a location without an
		/// override keeps null instead of a zero price.
		/// </summary>
		[XmlArray(ElementName = "SalesEventItemLocations", IsNullable = true), XmlArrayItem(ElementName = "SalesEventItemLocation", Type = typeof(ExportSalesEventItemLocation))]
		public List<ExportSalesEventItemLocation> SalesEventItemLocations = new List<ExportSalesEventItemLocation>();

	}
	/// <summary>
	/// The class wraps one list, so a sales event writes LocationSelection, then Locations, then
	/// one Location element per entry.
	/// </summary>
	public class ExportLocationSelection
	{
		[XmlArray(ElementName = "Locations", IsNullable = true), XmlArrayItem(ElementName = "Location", Type = typeof(ExportLocationSelectionLocation))]
		public List<ExportLocationSelectionLocation> LocationSelectionLocations = new List<ExportLocationSelectionLocation>();
	}
	
	/// <summary>
	/// Only the id travels in a selection, unlike ExportLocation, which carries name, address and
	/// phone.
	/// </summary>
	public class ExportLocationSelectionLocation
	{
		public int LocationId { get; set; }
	}

	public class ExportSalesEventItemLocation
	{
		public int LocationId { get; set; }
		public bool IsActive { get; set; }
		public bool WasAutoAdded { get; set; }
		public decimal? OverridePrice { get; set; }
	}

	/// <summary>
	/// A customer carries six child lists, and each is written as its own wrapper, so a new
	/// customer with no entries still writes six empty wrappers.
	/// </summary>
	public class ExportCustomer
	{
		public DateTime CreateDate { get; set; }
		public string StudentAccount { get; set; }
		public string Salutation { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Alias { get; set; }
		public string Email { get; set; }
		public bool CanRent { get; set; }
		public string Number { get; set; }
		public string GovernmentIdNumber { get; set; }
		public string IssuingAgency { get; set; }
		/// <summary>
		/// BirthDate is nullable, unlike CreateDate, so an unknown birth date can be null instead
		/// of DateTime's default value.
		/// </summary>
		public DateTime? BirthDate { get; set; }
		public bool IsDelete { get; set; }
		public string BadCheckNumber { get; set; }
		[XmlArray(ElementName = "Addresses", IsNullable = true), XmlArrayItem(ElementName = "Address", Type = typeof(ExportAddress))]
		public List<ExportAddress> Addresses = new List<ExportAddress>();
		[XmlArray(ElementName = "Phones", IsNullable = true), XmlArrayItem(ElementName = "Phone", Type = typeof(ExportPhone))]
		public List<ExportPhone> Phones = new List<ExportPhone>();
		[XmlArray(ElementName = "AccountBalances", IsNullable = true), XmlArrayItem(ElementName = "AccountBalance", Type = typeof(ExportAccountBalance))]
		public List<ExportAccountBalance> AccountBalances = new List<ExportAccountBalance>();
		/// <summary>
		/// This list reuses ExportAccountBalance. Only the element names
		/// (MembershipBalances/MembershipBalance against AccountBalances/AccountBalance) tell the
		/// two balance lists apart in the XML.
		/// </summary>
		[XmlArray(ElementName = "MembershipBalances", IsNullable = true), XmlArrayItem(ElementName = "MembershipBalance", Type = typeof(ExportAccountBalance))]
		public List<ExportAccountBalance> MembershipBalances = new List<ExportAccountBalance>();
		/// <summary>
		/// Deletion entries for AR accounts and membership accounts are nested inside the customer,
		/// each with its own IsActive and IsDelete flags.
		/// </summary>
		[XmlArray(ElementName = "ArAccountDeletions", IsNullable = true), XmlArrayItem(ElementName = "ArAccountDeletion", Type = typeof(ExportArAccountDeletion))]
		public List<ExportArAccountDeletion> ArAccountDeletions = new List<ExportArAccountDeletion>();
		[XmlArray(ElementName = "MembAcctDeletions", IsNullable = true), XmlArrayItem(ElementName = "MembAcctDeletion", Type = typeof(ExportMembAcctDeletion))]
		public List<ExportMembAcctDeletion> MembAcctDeletions = new List<ExportMembAcctDeletion>();
	}

	/// <summary>
	/// The class is used both in customer address lists and as the single Address of
	/// ExportLocation, so changing it alters both XML shapes.
	/// </summary>
	public class ExportAddress
	{
		public string Description { get; set; }
		public string Address { get; set; }
		public string City { get; set; }
		public string PostalCode { get; set; }
		public string StateAbbr { get; set; }
		/// <summary>
		/// Addresses, phones, rental histories and rental periods are keyed by Guid. Agreements,
		/// sales events and discounts use string UniqueIds instead.
		/// </summary>
		public Guid UniqueId { get; set; }
		public bool IsDefault { get; set; }
	}

	public class ExportPhone
	{
		public string Number { get; set; }
		public string Extension { get; set; }
		public Guid UniqueId { get; set; }
		public bool IsDefault { get; set; }
	}

	/// <summary>
	/// The rental tree goes rental, item by Sku, then per item both its periods and its xrefs, and
	/// under each xref its history entries.
	/// </summary>
	public class ExportRental
	{
		public string Description { get; set; }
		/// <summary>
		/// This is a string, the same type as ExportAgreement.UniqueId; ExportSerial has a field
		/// with the same name and type.
		/// </summary>
		public string AgreementUniqueId { get; set; }
		public string Template { get; set; }
		public bool IsDelete { get; set; }
		[XmlArray(ElementName = "RentalItems", IsNullable = true), XmlArrayItem(ElementName = "RentalItem", Type = typeof(ExportRentalItem))]
		public List<ExportRentalItem> RentalItems = new List<ExportRentalItem>();
	}

	public class ExportRentalItem
	{
		public int Sku { get; set; }
		public bool IsUsed { get; set; }
		public bool IsDelete { get; set; }
		[XmlArray(ElementName = "RentalItemPeriods", IsNullable = true), XmlArrayItem(ElementName = "RentalItemPeriod", Type = typeof(ExportRentalItemPeriod))]
		public List<ExportRentalItemPeriod> RentalItemPeriods = new List<ExportRentalItemPeriod>();
		[XmlArray(ElementName = "RentalXrefs", IsNullable = true), XmlArrayItem(ElementName = "RentalXref", Type = typeof(ExportRentalXref))]
		public List<ExportRentalXref> RentalXrefs = new List<ExportRentalXref>();
	}
	
	/// <summary>
	/// Money fields here are non-nullable decimals that are 0 when not set; WelterenBuybackPrice is
	/// the one nullable amount. RentalPeriod is a single nested object, not a list.
	/// </summary>
	public class ExportRentalItemPeriod
	{
		public decimal Price { get; set; }
		public decimal NonReturnCharge { get; set; }
		public decimal NonReturnFee { get; set; }
		public bool IsActive { get; set; }
		public bool IsWelterenRental { get; set; }
		public decimal? WelterenBuybackPrice { get; set; }
		public int MaxQty { get; set; }
		public ExportRentalPeriod RentalPeriod { get; set; }
		public bool IsNMRPRental { get; set; }
	}

	public class ExportRentalXref
	{
		public string Xref { get; set; }
		public string Comment { get; set; }
		public bool IsDelete { get; set; }
		[XmlArray(ElementName = "RentalHistories", IsNullable = true), XmlArrayItem(ElementName = "RentalHistory", Type = typeof(ExportRentalHistory))]
		public List<ExportRentalHistory> RentalHistories = new List<ExportRentalHistory>();

	}

	/// <summary>
	/// An entry carries its own Guid and also RentalPeriodUniqueId, a Guid like
	/// ExportRentalPeriod.UniqueId. ReturnDate and RentalStatus are nullable, so either can be left
	/// null.
	/// </summary>
	public class ExportRentalHistory
	{
		public string CustomerNumber { get; set; }
		public int PosTenderId { get; set; }
		public DateTime RentedDate { get; set; }
		public DateTime DueDate { get; set; }
		public DateTime RefundExpDate { get; set; }
		public DateTime? ReturnDate { get; set; }
		public int? RentalStatus { get; set; }
		public decimal Price { get; set; }
		public decimal NonReturnCost { get; set; }
		public decimal NonReturnFee { get; set; }
		public string Comment { get; set; }
		public Guid UniqueId { get; set; }
		public Guid RentalPeriodUniqueId { get; set; }
	}

	/// <summary>
	/// Only WelterenReturnDate and WelterenOpenBatch are nullable. The other four dates are plain
	/// DateTime values and are written as DateTime's default if never set.
	/// </summary>
	public class ExportRentalPeriod
	{
		public int LocationId { get; set; }
		public string Description { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public DateTime DueDate { get; set; }
		public DateTime RefundExpDate { get; set; }
		public DateTime? WelterenReturnDate { get; set; }
		public string WelterenPeriod { get; set; }
		public int? WelterenOpenBatch { get; set; }
		public Guid UniqueId { get; set; }
		public bool IsDelete { get; set; }
	}

	/// <summary>
	/// Serial data nests item by Sku, then location, then customer, so one Sku can list its
	/// customers separately per location.
	/// </summary>
	public class ExportSerial
	{
		public string Description { get; set; }
		public string AgreementUniqueId { get; set; }
		public int Sku { get; set; }
		[XmlArray(ElementName = "SerialLocations", IsNullable = true), XmlArrayItem(ElementName = "SerialLocation", Type = typeof(ExportSerialLocation))]
		public List<ExportSerialLocation> SerialLocations = new List<ExportSerialLocation>();
	}
	public class ExportSerialLocation
	{
		public int LocationId { get; set; }
		[XmlArray(ElementName = "SerialCustomers", IsNullable = true), XmlArrayItem(ElementName = "SerialCustomer", Type = typeof(ExportSerialCustomer))]
		public List<ExportSerialCustomer> SerialCustomers = new List<ExportSerialCustomer>();
	}

	public class ExportSerialCustomer
	{
		public string CustomerNumber { get; set; }
		public string MfgXref { get; set; }
		public string Xref { get; set; }
		public bool IsAvailable { get; set; }
		public bool IsDelete { get; set; }
	}

	/// <summary>
	/// PosId is the same int key that ExportPosDiscount, ExportPosMembership and
	/// ExportRowCountDetails carry; LocationId matches the int on ExportLocation.
	/// </summary>
	public class ExportPos
	{
		public int PosId { get; set; }
		public int LocationId { get; set; }
		public string Name { get; set; }
		public string StateAbbreviation { get; set; }
		public string PostalCode { get; set; }
		public int Number { get; set; }
	}

	/// <summary>
	/// Address and Phone are single objects here, reusing the customer types; a null one is left
	/// out of the XML.
	/// </summary>
	public class ExportLocation
	{
		public int LocationId { get; set; }
		public string Name { get; set; }
		public string ShortName { get; set; }
		public string Abbreviation { get; set; }
		public int StoreNumber { get; set; }
		public ExportAddress Address { get; set; }
		public ExportPhone Phone { get; set; }
	}

	/// <summary>
	/// The full discount is nested in each pairing, so one discount given to two POS records is
	/// written out twice.
	/// </summary>
	public class ExportPosDiscount
	{
		public int PosId { get; set; }
		public bool CanStack { get; set; }
		public bool RequiresSignature { get; set; }
		public ExportDiscount Discount { get; set; }
	}

	/// <summary>
	/// A discount holds the same ExportPriceModification shape used by sales events, plus
	/// per-category entries in DiscountDccs.
	/// </summary>
	public class ExportDiscount
	{
		public string Name { get; set; }
		public bool IsItemLevel { get; set; }
		public bool IsEditable { get; set; }
		public bool CanUseSalePrice { get; set; }
		public decimal MinSaleTotalRequired { get; set; }
		public int BuyQty { get; set; }
		public int GetQty { get; set; }
		public bool IsAboveCost { get; set; }
		public string UniqueId { get; set; }
		public int DisplayOrder { get; set; }
		public ExportPriceModification PriceModification { get; set; }
		public bool IsOverridePrice { get; set; }
		/// <summary>
		/// Unlike most lists in this file, DiscountDccs has no IsNullable. If the field is set to
		/// null, the element is dropped from the XML rather than written as nil.
		/// </summary>
		[XmlArray(ElementName = "DiscountDccs"), XmlArrayItem(ElementName = "DiscountDcc", Type = typeof(ExportDiscountDcc))]
		public List<ExportDiscountDcc> DiscountDccs = new List<ExportDiscountDcc>();
	}

	/// <summary>
	/// Filter is a free string here, while ExportAccountDcc uses the DccFilter enum for its field
	/// of the same name.
	/// </summary>
	public class ExportDiscountDcc
	{
		public int DccId { get; set; }
		public string Filter { get; set; }
		public bool IsPercent { get; set; }
		public decimal Amount { get; set; }
		public bool CanStack { get; set; }
		public bool IsActive { get; set; }
	}

	/// <summary>
	/// Shared by ExportSalesEvent and ExportDiscount, so any change to this class changes both XML
	/// shapes.
	/// </summary>
	public class ExportPriceModification
	{
		public int ChangeDirection { get; set; }
		public decimal FixedChange { get; set; }
		public decimal PercentChange { get; set; }
		public int RoundingDirectionId { get; set; }
		public decimal RoundingTarget { get; set; }
		public bool UsesFixedEnding { get; set; }
	}

	public class ExportRentalSetup
	{
		public bool DynamicRental { get; set; }
		public string TaxItemUniqueId { get; set; }
		public bool AllowDiscounts { get; set; }
		public bool AllowNullXref { get; set; }
	}

	/// <summary>
	/// DefaultLimit, MaxChangeDue and TenderUniqueId are nullable, so each can be null rather than
	/// 0. The account-level discount is referenced by a string UniqueId.
	/// </summary>
	public class ExportAccount
	{
		public string Number { get; set; }
		public string Name { get; set; }
		public decimal? DefaultLimit { get; set; }
		public bool IsTaxExempt { get; set; }
		public string TaxExemptId { get; set; }
		public int AccountTypeId { get; set; }
		public bool AllowChangeDue { get; set; }
		public decimal? MaxChangeDue { get; set; }
		public bool IsActive { get; set; }
		public string DiscountUniqueId { get; set; }
		public bool IsDccDiscountAboveCost { get; set; }
		public bool IsDelete { get; set; }
		public int? TenderUniqueId { get; set; }
		public bool IsAllowNonMerch { get; set; }
		public bool IsDebit { get; set; }
		[XmlArray(ElementName = "AccountDccs", IsNullable = true), XmlArrayItem(ElementName = "AccountDcc", Type = typeof(ExportAccountDcc))]
		public List<ExportAccountDcc> AccountDccs = new List<ExportAccountDcc>();
	}
	public class ExportAccountDcc
	{
		public int DccId { get; set; }
		/// <summary>
		/// XmlSerializer writes the member name (Department, Class or Category), not the number. A
		/// value matching no member, including the default 0 of a new instance, cannot be
		/// serialized, so Filter must be set before export.
		/// </summary>
		public DccFilter Filter { get; set; }
		public decimal PercentDiscount { get; set; }
		public bool IsActive { get; set; }

		/// <summary>
		/// Each member is a 24-bit value with one more low byte set than the one before: Department
		/// sets the top byte, Class the top two and Category all three.
		/// </summary>
		public enum DccFilter
		{
			Department = 0xFF0000,
			Class = 0xFFFF00,
			Category = 0xFFFFFF,
		}
	}

	/// <summary>
	/// A gift card carries one balance object, while a customer carries lists of balances of the
	/// same type.
	/// </summary>
	public class ExportGiftCard
	{
		public string Number { get; set; }
		public DateTime CreateDate { get; set; }
		public ExportAccountBalance AccountBalance { get; set; }
		public bool IsDelete { get; set; }
	}

	/// <summary>
	/// Balance is always present, but Limit, Starts and Expires are nullable, so a balance may have
	/// no limit and no date range.
	/// </summary>
	public class ExportAccountBalance
	{
		public decimal Balance { get; set; }
		public decimal? Limit { get; set; }
		public bool IsActive { get; set; }
		public DateTime? Starts { get; set; }
		public DateTime? Expires { get; set; }
		public string AccountNumber { get; set; }
	}

	public class ExportArAccountDeletion
	{
		public string Number { get; set; }
		public string Name { get; set; }
		public bool IsActive { get; set; }
		public bool IsDelete { get; set; }
		public int AgencyId { get; set; }
	}

	/// <summary>
	/// Element names come from member names, so renaming CustNumb or MembAcctNumb changes the XML.
	/// </summary>
	public class ExportMembAcctDeletion
	{
		public string CustNumb { get; set; }
		public string MembAcctNumb { get; set; }
		public bool IsActive { get; set; }
		public bool IsDelete { get; set; }
		public int MembAcctId { get; set; }
	}

	/// <summary>
	/// The tree runs profile, then groups, then six typed lists of special items per group.
	/// </summary>
	public class ExportSpecialItemProfile
	{
		public string Name { get; set; }
		[XmlArray(ElementName = "Groups", IsNullable = true), XmlArrayItem(ElementName = "Group", Type = typeof(ExportSpecialItemGroup))]
		public List<ExportSpecialItemGroup> SpecialItemGroups = new List<ExportSpecialItemGroup>();
	}
	
	public class ExportSpecialItemGroup
	{
		public string Name { get; set; }
		public int DisplayOrder { get; set; }
		/// <summary>
		/// None of the six group lists sets IsNullable, so any of them set to null is left out of
		/// the XML instead of written as nil.
		/// </summary>
		[XmlArray(ElementName = "GiftCards"), XmlArrayItem(ElementName = "GiftCard", Type = typeof(ExportSpecialItemGiftCard))]
		public List<ExportSpecialItemGiftCard> SpecialItemGiftCards = new List<ExportSpecialItemGiftCard>();
		/// <summary>
		/// The wrapper and the item element share the name NonMerchandise, so entries appear as
		/// NonMerchandise elements inside a NonMerchandise element.
		/// </summary>
		[XmlArray(ElementName = "NonMerchandise"), XmlArrayItem(ElementName = "NonMerchandise", Type = typeof(ExportSpecialItemNonMerch))]
		public List<ExportSpecialItemNonMerch> SpecialItemNonMerchandise = new List<ExportSpecialItemNonMerch>();
		[XmlArray(ElementName = "Dccs"), XmlArrayItem(ElementName = "Dcc", Type = typeof(ExportSpecialItemDcc))]
		public List<ExportSpecialItemDcc> SpecialItemDcc = new List<ExportSpecialItemDcc>();
		[XmlArray(ElementName = "QuickSkus"), XmlArrayItem(ElementName = "QuickSku", Type = typeof(ExportSpecialItemSku))]
		public List<ExportSpecialItemSku> SpecialItemSku = new List<ExportSpecialItemSku>();
		[XmlArray(ElementName = "PayIns"), XmlArrayItem(ElementName = "PayIn", Type = typeof(ExportSpecialItemPayIn))]
		public List<ExportSpecialItemPayIn> SpecialItemPayIn = new List<ExportSpecialItemPayIn>();
		[XmlArray(ElementName = "PayOuts"), XmlArrayItem(ElementName = "PayOut", Type = typeof(ExportSpecialItemPayOut))]
		public List<ExportSpecialItemPayOut> SpecialItemPayOut = new List<ExportSpecialItemPayOut>();

	}

	/// <summary>
	/// Base of every special item kind. XmlSerializer writes these inherited members before each
	/// derived type's own members.
	/// </summary>
	public class ExportSpecialItem
	{
		public string Name { get; set; }
		public bool RequiresPrice { get; set; }
		public decimal? Price { get; set; }
		public string DetailPrompt { get; set; }
		public int DisplayOrder { get; set; }
		public bool IsActive { get; set; }
	}
	
	public class ExportSpecialItemNonMerch : ExportSpecialItem
	{
		public string UniqueId { get; set; }
		public string TaxItemUniqueId { get; set; }
		public bool AllowsDiscounts { get; set; }
		public bool IsRefundable { get; set; }
		public string ReceiptUniqueId { get; set; }
		public int LocationId { get; set; }
	}

	public class ExportSpecialItemGiftCard : ExportSpecialItem
	{
		public string AccountNumber { get; set; }
	}

	/// <summary>
	/// Shortcut is nullable here and on ExportSpecialItemSku, so an item need not have one.
	/// </summary>
	public class ExportSpecialItemDcc : ExportSpecialItem
	{
		public string Dcc { get; set; }
		public int? Shortcut { get; set; }
	}
	
	public class ExportSpecialItemSku : ExportSpecialItem
	{
		public int Sku { get; set; }
		public int? Shortcut { get; set; }
	}
	
	/// <summary>
	/// PayIn and PayOut below add no members of their own. Being separate types lets the group's
	/// two lists name distinct item types, and the element names PayIn and PayOut keep them apart
	/// in the XML.
	/// </summary>
	public class ExportSpecialItemPayInOut : ExportSpecialItem
	{
		public string UniqueId { get; set; }
		public bool RequiresMerchantReceipt { get; set; }
		public string ReceiptUniqueId { get; set; }
		public bool RequiresAccount { get; set; }
	}

	public class ExportSpecialItemPayIn : ExportSpecialItemPayInOut
	{
	}
	public class ExportSpecialItemPayOut : ExportSpecialItemPayInOut
	{
	}

	public class ExportPosMembership
	{
		public int PosId { get; set; }
		public bool IsTiered { get; set; }
		public string DiscountUniqueId { get; set; }

	}

	/// <summary>
	/// This reuses ExportAccountDcc under the same AccountDccs element names as ExportAccount, so
	/// the DccFilter rule applies to both.
	/// </summary>
	public class ExportMembershipAccount
	{
		public string Number { get; set; }
		public string Name { get; set; }
		public bool IsActive { get; set; }
		public decimal? DefaultLimit { get; set; }
		public bool IsDelete { get; set; }
		public string Comment { get; set; }
		public string DiscountUniqueId { get; set; }
		public bool IsDccDiscountAboveCost { get; set; }
		[XmlArray(ElementName = "AccountDccs", IsNullable = true), XmlArrayItem(ElementName = "AccountDcc", Type = typeof(ExportAccountDcc))]
		public List<ExportAccountDcc> AccountDccs = new List<ExportAccountDcc>();
	}

	/// <summary>
	/// Each tier lists account numbers in TierDetails.
	/// </summary>
	public class ExportMembershipTier
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public bool IsActive { get; set; }
		[XmlArray(ElementName = "TierDetails", IsNullable = true), XmlArrayItem(ElementName = "TierDetail", Type = typeof(ExportTierDetail))]
		public List<ExportTierDetail> TierDetails = new List<ExportTierDetail>();
	}

	/// <summary>
	/// StartDate and EndDate are both nullable, so either bound of a detail can be left null.
	/// </summary>
	public class ExportTierDetail
	{
		public string AccountNumber { get; set; }
		public DateTime? StartDate { get; set; }
		public DateTime? EndDate { get; set; }

	}

	/// <summary>
	/// One entry per table name, holding any number of PreviousId and NewId string pairs.
	/// </summary>
	public class ExportUniqueIdTableUpdate
	{
		public string Table { get; set; }
		[XmlArray(ElementName = "UniqueIds", IsNullable = true), XmlArrayItem(ElementName = "UniqueId", Type = typeof(ExportUniqueId))]
		public List<ExportUniqueId> UniqueIds = new List<ExportUniqueId>();
	}
	
	public class ExportUniqueId
	{
		public string PreviousId { get; set; }
		public string NewId { get; set; }
	}
	/// <summary>
	/// One record per PosId, with an int count for each entity kind; counts are 0 when not set.
	/// </summary>
	public class ExportRowCountDetails
	{
		public int PosId { get; set; }
		public int Dcc { get; set; }
		public int Item { get; set; }
		public int Customer { get; set; }
		public int MembershipAccount { get; set; }
		public int RentalItem { get; set; }
		public int Register { get; set; }
		public int SalesEvent { get; set; }
		public int Account { get; set; }
	}

	public class ExportDatabaseUpgrade
	{
		public int Target { get; set; }
	}
}
