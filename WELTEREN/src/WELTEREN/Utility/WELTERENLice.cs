/*
 * Declares product flags for a licence and the COM-visible IDispatch interface through which a
 * licence key is read, validated and queried. PurchasedProductsMask and InstallType give each
 * product the same single bit, so values can be ORed together and tested bit by bit; IsMaskFlagSet
 * and GetProductsAsInt exchange them as plain int. The fixed GUID and DispIds are what late-bound
 * COM callers bind to.
 */
using System;

namespace WELTEREN.Utility
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum PurchasedProductsMask
	{
		/// <summary>
		/// NONE has no bits set and so marks no products; each other member is a distinct power of
		/// two.
		/// </summary>
		NONE                              = 0x00000000,
		WINTEXT_ONLY                      = 0x00000001,
		AP_PURCHASED = 0x00000002,
		AR_PURCHASED = 0x00000004,
		GL_PURCHASED = 0x00000008,
		MEMBERSHIP_PURCHASED              = 0x00000010,
		WINPOS_PURCHASED = 0x00000020,
		MOBILE_RETAIL_INVENTORY           = 0x00000040,
		MOBILE_RETAIL_PURCHASING          = 0x00000080,
		MOBILE_RETAIL_ITEM_LOOKUP         = 0x00000100,
		MOBILE_RETAIL_SALES_TO_WHOLESALER = 0x00000200,
		MOBILE_RETAIL_ORDER_FULFILLMENT   = 0x00000400,
		MOBILE_RETAIL_RECIEVING           = 0x00000800,
		MOBILE_RETAIL_COURSE_LOOKUP       = 0x00001000,
		MOBILE_RETAIL_MERCHANDISE_REQUEST = 0x00002000,
		MOBILE_RETAIL_RETURNS             = 0x00004000,
		MOBILE_RETAIL_FINANCIAL_AID       = 0x00008000
	}	


	[System.Runtime.InteropServices.ComVisible(true)]
	public enum InstallType
	{
		/// <summary>
		/// Same names and values as PurchasedProductsMask but in decimal and without NONE;
		/// MEMBERSHIP_PURCHASED is 16, which is 0x10 in the mask.
		/// </summary>
		WINTEXT_ONLY = 1,
		AP_PURCHASED = 2,
		AR_PURCHASED = 4,
		GL_PURCHASED = 8,
		MEMBERSHIP_PURCHASED = 16,
		WINPOS_PURCHASED = 32,
		MOBILE_RETAIL_INVENTORY = 64,
		MOBILE_RETAIL_PURCHASING = 128,
		MOBILE_RETAIL_ITEM_LOOKUP = 256,
		MOBILE_RETAIL_SALES_TO_WHOLESALER = 512,
		MOBILE_RETAIL_ORDER_FULFILLMENT = 1024,
		MOBILE_RETAIL_RECIEVING = 2048,
		MOBILE_RETAIL_COURSE_LOOKUP = 4096,
		MOBILE_RETAIL_MERCHANDISE_REQUEST = 8192,
		MOBILE_RETAIL_RETURNS = 16384,
		MOBILE_RETAIL_FINANCIAL_AID  = 32768
	}

	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.Guid("6AC338F6-6D10-4F26-9AF5-E49AAEE1C600")]
	[System.Runtime.InteropServices.ComVisible(true)]
	public interface  ILicence
	{
		/// <summary>
		/// Callers that bind by DispId depend on these numbers, so changing or reusing one breaks
		/// them.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1)]
		string GetDateCreated(); // no parameters
		
		[System.Runtime.InteropServices.DispId(2)]
		bool GetIsKeyDateValid(); // no parameters

		[System.Runtime.InteropServices.DispId(3)]
		int GetNumberOfUsersAllowed(); // no parameters

		[System.Runtime.InteropServices.DispId(4)]
		void ReadInKey(string inKey);

		/// <summary>
		/// Takes int, so a COM caller can pass one PurchasedProductsMask value or several ORed
		/// together.
		/// </summary>
		[System.Runtime.InteropServices.DispId(5)]
		bool IsMaskFlagSet(int mask);

		[System.Runtime.InteropServices.DispId(6)]
		bool ValidateKey(string inKey);

		[System.Runtime.InteropServices.DispId(7)]
		string ConvertMakeCnfToKey(string MakeCnfStr);

		[System.Runtime.InteropServices.DispId(8)]
		int GetProductsAsInt();

	}
}
