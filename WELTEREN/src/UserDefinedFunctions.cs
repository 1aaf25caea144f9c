/*
 * Provides SQL Server CLR scalar functions for tax and money rounding, a super-user check, and
 * product-installed checks. Tax and rounding are delegated to CalculateTax. fnIsSuperUser reads an
 * encrypted flag and decrypts it with a per-user salt. Every fn…Installed wrapper goes through
 * GetInstalled, which loads the licence key and tests a single PurchasedProductsMask flag. Each
 * function that reads data opens its own context connection, so it runs inside the caller's
 * session, and disposes that connection before returning.
 */
using System;
using System.Linq;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

public partial class UserDefinedFunctions
{
    /// <summary>
    /// DataAccessKind.Read is what allows the function to open the context connection and query
    /// through it.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static System.Data.SqlTypes.SqlMoney fnCalculateTax(double dAmount, double dTaxRate, byte roundMethod, int nTaxTypeId, int nTaxTableId)
    {
        // A zero amount returns 0 without opening a connection. Every other amount, including a
        // negative one, goes to CalculateTax.
        if(dAmount == 0.0)
        {
            return new System.Data.SqlTypes.SqlMoney(0);
        }

        using(System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection())
        {
            // The context connection reuses the calling session rather than logging in again, so
            // its reads see the caller's transaction.
            conn.ConnectionString = "Context Connection=true";

            conn.Open();

            WELTEREN.Utility.CalculateTax tax = new WELTEREN.Utility.CalculateTax();

            // The return sits inside the using block, so the connection stays open while Calculate
            // runs and is disposed only after the result is built.
            return new System.Data.SqlTypes.SqlMoney(tax.Calculate(conn, dAmount, dTaxRate, roundMethod, nTaxTypeId, nTaxTableId));            
        }        
    }

    /// <summary>
    /// Returns true only when the SuperUser value stored for nSUID decrypts to exactly "1". A
    /// missing row, a decryption error or any other exception yields false.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnIsSuperUser(int nSUID)
    {
      string password = "";

      try
      {
        using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection())
        {

          conn.ConnectionString = "Context Connection=true";

          conn.Open();

          string strQuery =
              String.Format("select SuperUser from prism_security.dbo.PrismUser where SUID = {0}", 
              nSUID);

          // The SuperUser column holds cipher text, which is read as a string and decrypted below.
          string strSuperUser = SelvaNix.GlobalFunctions.GetSqlQueryString(conn, strQuery);

          WELTEREN.Utility.Decryptor63 Dcr = new WELTEREN.Utility.Decryptor63();
          Dcr.HashDecryptor = false;

          password = Dcr.GenerateDecryptor(83, 0);

          if (password == String.Empty)
            return false;

          WELTEREN.Utility.AESRijndael AES = new WELTEREN.Utility.AESRijndael();

          AES.PassPhrase = password;
          // The salt seed is the SUID, so the same stored text decrypts differently for each user.
          // Init is called only after both PassPhrase and SaltSeed have been set.
          AES.SaltSeed = nSUID;

          AES.Init();

          string strDecrypted = AES.Decrypt(strSuperUser);

          // The comparison is case-sensitive and requires the whole text to match, so "1 " or
          // "true" falls through to false.
          if (String.Compare(strDecrypted, "1") == 0)
          {
            return true;
          }
        }
      }
      catch
      {
        // Every failure, including a failure to open the connection, is reported as "not a super
        // user" rather than raised to SQL.
        return false;
      }

      return false;
    }

    /// <summary>
    /// This function touches no data, so it needs no DataAccess setting. The method and direction
    /// values are passed to RoundMoney unchanged.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlFunction]
    public static System.Data.SqlTypes.SqlMoney fnRoundMoney(double amount, int method, int direction)
    {
        return new System.Data.SqlTypes.SqlMoney( WELTEREN.Utility.CalculateTax.RoundMoney(amount, method, direction));
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnAPInstalled()
    {
        // Each fn…Installed function differs only in the PurchasedProductsMask member it passes.
        // Adding a product means one more wrapper of this shape.
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.AP_PURCHASED);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnARInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.AR_PURCHASED);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnGLInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.GL_PURCHASED);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMembershipInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MEMBERSHIP_PURCHASED);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnPosInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.WINPOS_PURCHASED);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMagicInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.WINTEXT_ONLY);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileInventoryInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_INVENTORY);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobilePurchasingInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_PURCHASING);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileItemLookupInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_ITEM_LOOKUP);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileSalesToWholesalerInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_SALES_TO_WHOLESALER);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileOrderFulfillmentInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_ORDER_FULFILLMENT);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileRecievingInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_RECIEVING);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileCourseLookupInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_COURSE_LOOKUP);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileMerchandiseRequestInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_MERCHANDISE_REQUEST);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileReturnsInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_RETURNS);
    }

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static bool fnMobileFinancialAidInstalled()
    {
        return GetInstalled(WELTEREN.Utility.PurchasedProductsMask.MOBILE_RETAIL_FINANCIAL_AID);
    }

    /// <summary>
    /// A new licence object is built on every call and filled from the database. LoadKeyFromDB
    /// swallows its own errors, so when no key can be read the mask stays 0 and every flag reads
    /// false. LoadKeyFromDB also closes conn, but IsMaskFlagSet only uses values already held in
    /// memory.
    /// </summary>
    private static bool GetInstalled(WELTEREN.Utility.PurchasedProductsMask type)
    {
      using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection())
      {
        conn.ConnectionString = "Context Connection=true";

        conn.Open();

        WELTEREN.Utility.COMObjLicenceKey lic = new WELTEREN.Utility.COMObjLicenceKey();
        lic.LoadKeyFromDB(conn);

        return lic.IsMaskFlagSet((int)type);
      }
    }
    
    /// <summary>
    /// Opens and immediately closes the context connection, only to show that in-process data
    /// access works, then returns fixed text.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static SqlString fnTest()
    {
      using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection())
      {
        conn.ConnectionString = "Context Connection=true";
        conn.Open();
      }
      return new SqlString("Test is a Success");
    }
}
