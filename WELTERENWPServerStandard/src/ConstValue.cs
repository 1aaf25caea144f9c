namespace WELTEREN.WPServer.Standard
{
	/// <summary>
	/// Numbers are set explicitly, 18000 to 18006, so reordering the names leaves each value
	/// unchanged.
	/// </summary>
	public enum ThunderConfigParam
	{
		PosId = 18000,
		ImportDirectory = 18001,
		ExportDirectory = 18002,
		BackupDirectory = 18003,
		BackupFilesDaysToKeep = 18004,
		ErrorDirectory = 18005,
		ErrorFilesDaysToKeep = 18006
	}

	public enum ThunderExportType
	{
		Item = 1,
		CustomerAndGiftCard = 3,
		ArAccountBalance = 4,
		Account = 6,
		SerialDetail = 8,
		Agreement = 9,
		SalesEvent = 10,
		MembershipTier = 11,
		MembershipAccount = 12,
		MembershipAcctBalance = 13,
		Tax = 14,
		TaxTable = 15,
		TaxCode = 16,
		TaxGroup = 17,
		TaxItemType = 18,
		Discount = 19,
		Tender = 20,
		Register = 22,
		Receipt = 23,
		FeeCode = 24,
		Cashier = 32,
		Shortcut = 33,
		ItemXRef = 35,
		Dcc = 36,
		ArCustomerAddress = 38,
		DigitalText = 49,
		DigitalTextInstruction = 50,
		InventoryNonMerch = 52,
		Rental = 60,
		RentalSetupPos = 61,
		RentalHistory = 62,
		RentalPos = 63,
		RentalDetail = 64,
		VerifyRowCounts = 81,
		Location = 101,
		PosSetup = 102,
		RentalSetup = 103,
		/// <summary>
		/// All is 100 but is declared after 103, so Enum.GetValues and other numeric orderings put
		/// it before Location.
		/// </summary>
		All = 100,
		/// <summary>
		/// The aggregate members run from 201 to 224 without gaps.
		/// </summary>
		AllItem = 201,
		AllCustomerAndGiftCard = 202,
		AllAccount = 203,
		AllAgreement = 204,
		AllSalesEvent = 205,
		AllTax = 206,
		AllDiscount = 207,
		AllTender = 208,
		AllRegister = 209,
		AllFeeCode = 210,
		AllCashier = 211,
		AllDcc = 212,
		AllRental = 213,
		AllLocation = 214,
		AllPosSetup = 215,
		AllRentalSetup = 216,
		AllShortcut = 217,
		AllReceipt = 218,
		AllDigitalTextInstructions = 219,
		AllPosMembershipSetup = 220,
		AllMembershipTier = 221,
		AllMembershipAccount = 222,
		ALLSerial = 223,
		AllEnrollment = 224,
		AllXmlFileOnly = 10000,
		UniqueIdTableUpdate = 10001,
		SendDBUpdateToPOS = 10002
	}

	/// <summary>
	/// POS_Update types the older exporters test; the numbers are those of ThunderExportType
	/// (Agreement, DigitalTextInstruction, Account, CustomerAndGiftCard) that the exporters in
	/// ThunderExports/ use for the same rows.
	/// </summary>
	public enum ThunderPosUpdateType
	{
		Warranty = 9,
		DigitalInstruction = 50
	}

	/// <summary>
	/// POS_Update types the exporters in ThunderExports/ test by name; the numbers are those of
	/// ThunderExportType.
	/// </summary>
	public enum POS_UPDATE_TYPE
	{
		Term = 68
	}

	public enum ChangeLogConstants
	{
		Dcc = 36
	}

	public enum ExportType
	{
		AccountInsertDelete = 6
	}

	public enum ThunderConfigUpdateType
	{
		Customer_Delete = 3,
		ArAccount_DeleteAcct = 6
	}

	/// <summary>
	/// SystemParameters ParamType values, as ThunderExports/CashierExport reads them.
	/// </summary>
	public enum WELTERENPreferences
	{
		SHA256_SALT = 2505,
		UNIVERSAL_PW = 2563
	}
}
