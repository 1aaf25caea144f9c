/*
 * SQL Server CLR stored procedures that run on the caller's context connection. Most of them
 * encrypt or decrypt stored values with AESRijndael, using a passphrase from
 * GlobalFunctions.GetDecryptor that is often paired with a salt kept in SystemParameters under
 * ParamType 2505. WP_G1ImportRental turns hex card data into digits, encrypts them and passes them
 * to P_Rental_History_Sale_Ex. The Seed*Beta procedures keep one integer in a CNG keystore entry
 * named per SQL instance, and WP_FullDownloadSeed replaces it through SQL before re-keying. The
 * remaining procedures hash strings, create or drop logins and users, expand UPC-E codes and
 * delete old trace files.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.SqlServer.Server;
using SelvaNix;
using WELTEREN.Utility;
using WELTEREN.SqlExtendedStoredProc;

/// <summary>
/// Stateless holder of the procedures; each entry point opens its own context connection, and at
/// most one is open at a time, which is why helpers that open their own run after the caller's
/// connection is closed.
/// </summary>
public class StoredProcedures
{
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_CatalogMediaLink(int catalogId, int catalogProductFamilyId, int catalogItemId)
    {
    }

    /// <summary>
    /// Decrypts a stored key with the decryptor, then uses that key to turn every non-blank
    /// Customer_Table.StudentAccount back into plaintext in one batch update; any error is reported
    /// as an informational message, not raised.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    [Obsolete("This Stored procedure is only used when updating to 2000. Once a site is on 1800 the stored procedure will never be used again.")]
    public static void WP_DecryptStudentAccount()
    {
        try
        {
            using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = "Context Connection=true";
                conn.Open();
                string Phrase = GlobalFunctions.GetDecryptor(conn, false);
                string oldPhrase = GlobalFunctions.GetLockingParam(conn, 0, 2563, 12026);
                // An empty locking parameter means there is no key to decrypt the accounts with,
                // so nothing is touched.
                if(string.IsNullOrEmpty(oldPhrase))
                {
                    throw new Exception("Unable to read pass phrase");
                }
                AESRijndael aes = new AESRijndael();
                aes.PassPhrase = Phrase;
                aes.Init();
                // The same aes object first unwraps the stored key, and that plaintext key then
                // becomes the passphrase for every row below.
                Phrase = aes.Decrypt(oldPhrase);
                SqlDataAdapter da = new SqlDataAdapter("select CustomerId, StudentAccount from Customer_Table where len(rtrim(isnull(StudentAccount, ''))) > 0", conn);
                // The builder derives the UPDATE from this SELECT, so CustomerId must stay in the
                // column list for da.Update to locate the rows.
                new SqlCommandBuilder(da);
                DataSet dsPrismUser = new DataSet();
                da.Fill(dsPrismUser, "PrismUser");
                foreach(DataRow dr in dsPrismUser.Tables["PrismUser"].Rows)
                {
                    string defCharacters = dr["StudentAccount"].ToString().Trim();
                    // Passphrase and Init are reapplied before each row, so every value is
                    // decrypted from the same freshly initialised state.
                    aes.PassPhrase = Phrase;
                    aes.Init();
                    try
                    {
                        dr["StudentAccount"] = aes.Decrypt(defCharacters);
                    }
                    catch
                    {
                        // A value that will not decrypt is blanked rather than left encrypted, so
                        // after the update every account is either plaintext or empty.
                        dr["StudentAccount"] = "";
                    }
                }
                // Only rows changed in the loop are written, all through one adapter Update after
                // the loop finishes.
                da.Update(dsPrismUser, "PrismUser");
            }
        }
        catch (Exception ex)
        {
            SqlContext.Pipe.Send(ex.Message);
        }
    }

    /// <summary>
    /// Encrypts PrismUser.SuperUser in the prism_security database, keeping each row's salt tied to
    /// its SUID.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    [Obsolete("This Stored procedure is only used when updating to 1800. Once a site is on 1800 the stored procedure will never be used again.")]
    public static void WP_EncryptSuperUsers()
    {
        try
        {
            using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = "Context Connection=true";
                conn.Open();
                conn.ChangeDatabase("prism_security");
                WELTEREN.Utility.Decryptor63 decryptor = new Decryptor63();
                decryptor.HashDecryptor = false;
                string DB = decryptor.GenerateDecryptor(83, 0);
                SqlDataAdapter da = new SqlDataAdapter("select SUID, SuperUser from PrismUser", conn);
                new SqlCommandBuilder(da);
                DataSet dsPrismUser = new DataSet();
                da.Fill(dsPrismUser, "PrismUser");
                foreach (DataRow dr in dsPrismUser.Tables["PrismUser"].Rows)
                {
                    string defCharacters = dr["SuperUser"].ToString();
                    // A one-character value is taken as plaintext; longer values count as already
                    // encrypted, so running the procedure again leaves them unchanged.
                    if (defCharacters.Length == 1) // Encrypt if it's not encrypted!
                    {
                        AESRijndael aes = new AESRijndael();
                        aes.PassPhrase = DB;
                        // Seeding the salt with SUID gives identical flags different ciphertext
                        // per user, so decrypting needs the same SUID.
                        aes.SaltSeed = Convert.ToInt32(dr["SUID"]);
                        aes.Init();
                        dr["SuperUser"] = aes.Encrypt(defCharacters);
                    }
                }
                da.Update(dsPrismUser, "PrismUser");
            }
        }
        catch (Exception ex)
        {
            SqlContext.Pipe.Send(ex.Message);
        }
    }

    /// <summary>
    /// Records a rental sale through P_Rental_History_Sale_Ex. Card data is handled only when
    /// nAgencyId is -1 and a tender is given: the hex Card is decoded, AES-decrypted ('a') or used
    /// as clear (any other letter but 'd'), split into number and expiry, then re-encrypted before
    /// it is passed on.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_G1ImportRental(int nRentalHIId, int nSku, int nRentalPId, int nCustomerId, int nLocationId,
                                       int nTenderCodeLocId, char EncMethod, string Card, int nAgencyId, string xref,
                                       string receipt)
    {
        try
        {


            // Stays null when no card is processed, and the card parameters then go out as empty
            // strings.
            List<string> cardData = null;
            using (SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = "Context Connection=true";

                conn.Open();

                // we need to encrypt cc#
                if (nAgencyId == -1 && nTenderCodeLocId != -1)
                {
                    if (Char.ToLower(EncMethod) == 'd')
                    {
                        throw new Exception("DES encryption is not supported please turn on AES.");
                    }
                    if (Char.ToLower(EncMethod) == 'a')
                    {
                        cardData = DecryptAESCard(conn, ConvertHexToByte(Card), nLocationId);
                    }
                    else // clear card
                    {
                        cardData = FillCardInfo(ConvertHexToByte(Card));
                    }
                    // Null comes from ExpandCard when the decoded bytes do not start with ':'; an
                    // empty list cannot arise from FillCardInfo but is rejected too.
                    if (cardData == null || cardData.Count == 0)
                        throw new Exception("Unable to decrypt card info");

                    // Replaces both list entries with ciphertext in place, so only encrypted
                    // values reach the command below.
                    EncryptCardInfo(conn, cardData);
                }

                SqlCommand command = new SqlCommand("P_Rental_History_Sale_Ex", conn);

                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@RentalHIId", nRentalHIId));
                command.Parameters.Add(new SqlParameter("@RentalPId", nRentalPId));
                // No transaction detail is linked for an import, so TranDtlId is always NULL.
                command.Parameters.Add(new SqlParameter("@TranDtlId", DBNull.Value));
                command.Parameters.Add(new SqlParameter("@Sku", nSku));
                command.Parameters.Add(new SqlParameter("@LocationId", nLocationId));
                command.Parameters.Add(new SqlParameter("@CustomerId", nCustomerId));
                command.Parameters.Add(new SqlParameter("@TenderCodeLocId", nTenderCodeLocId));
                command.Parameters.Add(new SqlParameter("@CardNumber", cardData == null ? "" : cardData[0]));
                command.Parameters.Add(new SqlParameter("@CardExpDate", cardData == null ? "" : cardData[1]));
                command.Parameters.Add(new SqlParameter("@AgencyId", nAgencyId));
                // -1 is the caller's marker for "no agency" and is sent as SQL NULL; the tender id
                // gets the same treatment below.
                if (nAgencyId == -1) command.Parameters["@AgencyId"].Value = DBNull.Value;
                command.Parameters.Add(new SqlParameter("@Xref", xref));

                if (nTenderCodeLocId == -1)
                {
                    command.Parameters["@TenderCodeLocId"].Value = DBNull.Value;
                }

                // @Comment is added only for a non-empty receipt, so otherwise the procedure's own
                // default applies.
                if (!String.IsNullOrEmpty(receipt))
                {
                    command.Parameters.Add(new SqlParameter("@Comment", receipt));
                }

                command.ExecuteNonQuery();

            }
        }
        catch (Exception ex)
        {
            // Single quotes are stripped so the message cannot end the raiserror string literal;
            // severity 11 reaches the client as an error before the exception is rethrown.
            SqlContext.Pipe.ExecuteAndSend(new SqlCommand(string.Format("raiserror('{0}', 11, 1)",
                                                                        ex.Message.Replace("'", ""))));
            throw ex;
        }
    }

    /// <summary>
    /// Decrypts card bytes with the location's mail-order key. With GenerateKey off and no salt,
    /// the key is the passphrase padded to 32 characters and the IV the same passphrase padded to
    /// 16; for "abc" the key is "abc" plus 29 '1's and the IV "abc" plus 13 '2's.
    /// </summary>
    private static List<string> DecryptAESCard(SqlConnection conn, byte[] card, int nLocationId)
    {
        string passPhrase = GetPassPhrase(conn, nLocationId);

        AESRijndael aes = new AESRijndael();
        aes.GenerateKey = false;
        aes.PassPhrase = PadString(passPhrase, 32); ;
        aes.MaxSaltLen = 0;
        aes.IV = PadString(passPhrase, 16);
        aes.Padding = System.Security.Cryptography.PaddingMode.Zeros;
        aes.Init();

        // Zero padding leaves trailing zero bytes, which ExpandCard drops because it skips zero
        // nibbles.
        return FillCardInfo(aes.DecryptToBytes(card));
    }

    /// <summary>
    /// Splits the digit string so that its last four characters form the second entry, used as the
    /// expiry, and everything before them is the card number; "41111111111111111225" gives
    /// "4111111111111111" and "1225".
    /// </summary>
    private static List<string> FillCardInfo(byte[] card)
    {
        string unencryptedCC = ExpandCard(card);
        if (string.IsNullOrEmpty(unencryptedCC))
            return null;

        List<string> cardInfo = new List<string>();
        cardInfo.Add(unencryptedCC.Substring(0, unencryptedCC.Length - 4));
        cardInfo.Add(unencryptedCC.Substring(unencryptedCC.Length - 4));
        return cardInfo;
    }

    /// <summary>
    /// Recovers a location's mail-order passphrase in two stages: the locking-parameter key is
    /// decrypted with the decryptor (PCI on, salt from ParamType 2505), and that key then decrypts
    /// the location's ParamType 126 value with PCI off and no salt.
    /// </summary>
    private static string GetPassPhrase(SqlConnection conn, int nLocationId)
    {
        string sqlQuery = string.Format("select ParamValue from SystemParameters where ParamType = {0} and LocationId = {1}",
                                        126, nLocationId);
        string passPhrase = GlobalFunctions.GetSqlQueryString(conn, sqlQuery);

        // A location without this parameter cannot decrypt AES cards, so the import fails here
        // with a readable message.
        if (string.IsNullOrEmpty(passPhrase))
            throw new Exception("Mail Order key is not set.");

        string PassKey = GlobalFunctions.GetLockingParam(conn, 0, 2563, 12026);

        WELTEREN.Utility.AESRijndael rij = new WELTEREN.Utility.AESRijndael();
        rij.PassPhrase = GlobalFunctions.GetDecryptor(conn, false);
        rij.PCI = true;
        rij.SaltValue = GlobalFunctions.GetLockingParam(conn, 0, 2505, 0);
        rij.Init();
        PassKey = rij.Decrypt(PassKey);

        rij.PassPhrase = PassKey;
        rij.PCI = false;
        rij.SaltValue = null;
        rij.Init();
        return rij.Decrypt(passPhrase);
    }

    /// <summary>
    /// Pads the string with '2' when the target length is 16 and with '1' for any other length. It
    /// never truncates, so a phrase longer than nKeyLength is returned unchanged.
    /// </summary>
    private static string PadString(string PassPhrase, int nKeyLength)
    {
        string result = PassPhrase;
        while (result.Length < nKeyLength)
        {
            if (nKeyLength == 16)
                result += "2";
            else
                result += "1";
        }
        return result;
    }

    /// <summary>
    /// Parses hex text two digits per byte: a digit minus '0' gives 0-9, and 'A'-'F' give 17-22,
    /// reduced by 7 to 10-15. The first byte is dropped, so "0A3F12" yields {0x3F, 0x12}. An odd
    /// final digit is ignored, the buffer holds at most 256 digits, and an empty string gives a
    /// negative length and throws.
    /// </summary>
    private static byte[] ConvertHexToByte(string cardHex)
    {
        byte[] byByte = new byte[128];
        int nIndex = 0, nTotal = 0;
        foreach (char c in cardHex)
        {
            int nValue = Char.ToUpper(c) - '0';

            if (nValue > 15)
                nValue -= 7;

            if ((nIndex % 2) == 0)
                nTotal = nValue << 4;
            else
                byByte[nIndex / 2] = Convert.ToByte(nTotal + nValue);

            nIndex++;
        }

        byte[] result = new byte[(nIndex / 2) - 1];

        Array.Copy(byByte, 1, result, 0, result.Length);

        return result;
    }

    /// <summary>
    /// Turns packed card bytes into digit text. The first byte must be ':'. Every other non-':'
    /// byte gives up to two digits, one per nibble, with nibble n becoming digit n-1, so 0x2A gives
    /// "19". Zero nibbles are padding and produce nothing, and ':' bytes act only as separators.
    /// </summary>
    private static string ExpandCard(byte[] card)
    {
        byte[] tmpCard = new byte[1024];
        int nIndex = 0;
        if (card[0] != Convert.ToByte(':'))
            return null;
        foreach (byte data in card)
        {
            if (data != Convert.ToByte(':'))
            {
                int nValue = (data & 0xf0) >> 4;
                if (nValue > 0)
                    tmpCard[nIndex++] = (byte)(nValue + '0' - 1);
                nValue = (data & 0x0f);
                if (nValue > 0)
                    tmpCard[nIndex++] = (byte)(nValue + '0' - 1);
            }
        }
        return Encoding.ASCII.GetString(tmpCard, 0, nIndex);
    }

    /// <summary>
    /// Unwraps the card key the same way GetPassPhrase does, except the second stage keeps PCI on.
    /// It then encrypts both list entries in place, so the caller's list holds ciphertext
    /// afterwards.
    /// </summary>
    private static void EncryptCardInfo(SqlConnection conn, List<string> CardInfo)
    {
        string PassKey = GlobalFunctions.GetLockingParam(conn, 0, 2563, 12026);
        // Without the stored key nothing can be encrypted, so the import stops before any
        // plaintext card reaches the sale procedure.
        if (string.IsNullOrEmpty(PassKey))
            throw new Exception("Error Encrypting Card");

        WELTEREN.Utility.AESRijndael rij = new WELTEREN.Utility.AESRijndael();
        string dbpw = GlobalFunctions.GetDecryptor(conn, false);
        rij.PCI = true;
        rij.SaltValue = GlobalFunctions.GetLockingParam(conn, 0, 2505, 0);
        rij.PassPhrase = dbpw;
        rij.Init();
        PassKey = rij.Decrypt(PassKey);

        rij.PassPhrase = PassKey;
        rij.PCI = true;
        rij.SaltValue = null;
        rij.Init();

        CardInfo[0] = rij.Encrypt(CardInfo[0]);
        CardInfo[1] = rij.Encrypt(CardInfo[1]);
    }

    /// <summary>
    /// Hashes with StringHash's default settings; WP_HashStringSHA1 switches to SHA1 and a zero
    /// static salt, so the two outputs are not interchangeable.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_HashString(string strPlainText, out string strHashedText)
    {
        StringHash sh = new StringHash();
        strHashedText = sh.ComputeHash(strPlainText);
    }

    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_HashStringSHA1(string strPlainText, out string strHashedText)
    {
        StringHash sh = new StringHash();
        sh.SetHashSHA1();
        sh.StaticSaltSize = 0;
        strHashedText = sh.ComputeHash(strPlainText);
    }


    /// <summary>
    /// Creates a fresh random seed, stores it as the instance's keystore value, and returns it both
    /// as the return code and as a one-column SeedB row.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int WP_SeedCreateBeta()
    {
        int newSeedB = 0;
        try
        {
            string strInstance = WELTEREN.SqlExtendedStoredProc.GetInstance.GetSQLInstance();
            CNGAccess cng = new CNGAccess();
            cng.keyname = "HUSKERKEYG3" + strInstance;
            // Assigned before the keystore write, so if storing fails the caller still receives
            // this new value, although it was never saved; only a failure earlier than this
            // returns 0.
            newSeedB = AESRijndael.GenerateRandomNumber(-1, -1);
            cng.keyvalue = newSeedB.ToString();
            cng.create_key_value();
            // Send back the seed
            SqlDataRecord FieldHashTag = new SqlDataRecord(new SqlMetaData("SeedB", SqlDbType.Int));
            FieldHashTag.SetInt32(0, newSeedB);
            SqlContext.Pipe.Send(FieldHashTag);
        }
        catch (Exception ex)
        {
            SqlContext.Pipe.Send(ex.Message);
        }
        return newSeedB;
    }

    /// <summary>
    /// Re-keys POS data during a full download. It decrypts the incoming main key (newKeyPos) with
    /// the main seeds and shared salt. It decrypts the locally stored key (oldKeyPos) with the
    /// local seeds. It replaces the local seed and returns newKeyPos encrypted under the main seed
    /// A and the new seed. If the key really changed, it stores the shared salt locally and
    /// re-encrypts TranTender and PymtQueue data from the old key to the new one.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_FullDownloadSeed(string strMainKeyEnc, int nMainSeedA, int nMainSeedB, out string strPosKeyEnc)
    {
        strPosKeyEnc = "";
        try
        {
            AESRijndael rij = new AESRijndael();
            Decryptor63 mainDecryptorGenerator = new Decryptor63();
            mainDecryptorGenerator.HashDecryptor = false;
            string mainDecryptor = mainDecryptorGenerator.GenerateDecryptor(nMainSeedA, nMainSeedB);
            string strUniqueIV = "";
            using (SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = "Context Connection=true";
                conn.Open();
                conn.ChangeDatabase("prism");
                // Reads the salt through a four-part name on wpics, so the same salt is used to
                // decrypt the incoming key and to encrypt the returned one.
                string strSaltSql = string.Format("select paramvalue from wpics.prism.dbo.systemparameters where paramtype = {0}",
                                                  2505);
                strUniqueIV = GlobalFunctions.GetSqlQueryString(conn, strSaltSql);
                rij.PassPhrase = mainDecryptor;
                rij.SaltValue = strUniqueIV;
                rij.PCI = true;
                rij.Init();
                string newKeyPos = rij.Decrypt(strMainKeyEnc);
                int newSeedA;
                string strSeedA = GlobalFunctions.GetLockingParam(conn, 0, 83, 12026);
                // With no locally stored seed A, the main seed A is used instead.
                if (String.IsNullOrEmpty(strSeedA))
                    newSeedA = nMainSeedA;
                else
                    newSeedA = Convert.ToInt32(strSeedA);

                int seedB = GlobalFunctions.GetSeedB(conn);
                string decryptor = mainDecryptorGenerator.GenerateDecryptor(newSeedA, seedB);
                // An empty decryptor ends the call before the seed is replaced, leaving
                // strPosKeyEnc as "".
                if (string.IsNullOrEmpty(decryptor))
                    return;

                string oldKeyEnc = GlobalFunctions.GetLockingParam(conn, 0, 2563, 12026);
                rij.PassPhrase = decryptor;
                rij.PCI = true;
                rij.SaltValue = GlobalFunctions.GetLockingParam(conn, 0, 2505, 0);
                rij.Init();
                string oldKeyPos = "";
                // A stored key that will not decrypt leaves oldKeyPos empty, which later skips the
                // re-encryption step as if this were a new POS.
                try
                {
                    oldKeyPos = rij.Decrypt(oldKeyEnc);
                }
                catch { SqlContext.Pipe.Send("POS keys are bad"); };

                // Get a new seedB to use
                seedB = GetNewBeta(conn);

                decryptor = mainDecryptorGenerator.GenerateDecryptor(nMainSeedA, seedB);

                // Encrypt with POS decryptor
                rij.PassPhrase = decryptor;
                rij.SaltValue = strUniqueIV;
                rij.PCI = true;
                rij.Init();
                strPosKeyEnc = rij.Encrypt(newKeyPos);

                //no change or we downloaded a new POS
                if (oldKeyPos == newKeyPos || string.IsNullOrEmpty(oldKeyPos))
                    return;

                //now encrypt shared items
                strSaltSql = "update systemparameters set paramvalue = @ParamValue where paramtype = 2505";
                SqlCommand cmd = new SqlCommand(strSaltSql, conn);
                // A null salt is sent as DBNull, because a null SqlParameter value would be
                // treated as missing.
                cmd.Parameters.Add(new SqlParameter("@ParamValue", (object)strUniqueIV ?? DBNull.Value));
                cmd.ExecuteNonQuery();
                // The re-encryption procedures get the hashed form of the decryptor built from the
                // new seed as @Magic.
                mainDecryptorGenerator.HashDecryptor = true;
                string newdec = mainDecryptorGenerator.GenerateDecryptor(nMainSeedA, seedB);
                GlobalFunctions.RunEncryptionStoredProc(conn, "P_Encrypt_TranTender", newKeyPos, oldKeyPos, newdec);
                GlobalFunctions.RunEncryptionStoredProc(conn, "P_Encrypt_PymtQueue", newKeyPos, oldKeyPos, newdec);
            }
        }
        catch (Exception ex)
        {
            SqlContext.Pipe.Send(ex.Message);
        }
    }

    /// <summary>
    /// Runs a re-encryption procedure with the new key, old key and magic value, and returns the
    /// procedure's integer return code read from the ReturnValue parameter.
    /// </summary>
    private static int RunEncryptionStoredProc(SqlConnection conn, string strStoredProc, string strNewKey,
                                               string strOldKey, string strMagic)
    {
        SqlCommand cmd = new SqlCommand(strStoredProc, conn);
        cmd.Parameters.Add(new SqlParameter("@NewKey", strNewKey));
        cmd.Parameters.Add(new SqlParameter("@OldKey", strOldKey));
        cmd.Parameters.Add(new SqlParameter("@Magic", strMagic));
        cmd.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.ExecuteNonQuery();
        return (int)cmd.Parameters["@ReturnVal"].Value;
    }

    /// <summary>
    /// Runs WP_SeedCreateBeta as a stored procedure so its int return, the new seed, can be read
    /// from the ReturnValue parameter.
    /// </summary>
    private static int GetNewBeta(SqlConnection conn)
    {
        SqlCommand cmd = new SqlCommand("WP_SeedCreateBeta", conn);
        cmd.Parameters.Add(new SqlParameter("@ReturnVal", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.ExecuteNonQuery();
        return (int)cmd.Parameters["@ReturnVal"].Value;
    }

    /// <summary>
    /// Reads the instance's seed and always sends one SeedB row, with -1 when nothing could be
    /// read. A missing instance key falls back to the key name without the instance suffix and then
    /// to a four-byte file; whatever is found is copied to the instance key so later calls take the
    /// first path.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int WP_SeedReadBeta()
    {
        int seedB = -1;
        try
        {
            string strInstance = WELTEREN.SqlExtendedStoredProc.GetInstance.GetSQLInstance();
            CNGAccess cng = new CNGAccess();
            cng.keyname = "HUSKERKEYG3" + strInstance;
            try
            {
                cng.fetch_key_value();
            }
            catch (Exception ex)
            {
                // Fallbacks are chosen by exact message text, so any other keystore error is
                // rethrown and ends as an informational message with seedB -1.
                if (ex.Message == "Key not found")
                {
                    // Backward Compatibility
                    try
                    {
                        cng.keyname = "HUSKERKEYG3";
                        cng.fetch_key_value();
                        // WP_SeedSetBeta sends its own SeedB row, so on this path the caller
                        // receives two result rows.
                        WP_SeedSetBeta(Convert.ToInt32(cng.keyvalue));
                    }
                    catch (Exception ex1)
                    {
                        if (ex1.Message == "Key not found")
                        {
                            int nVal = -1;
                            if (System.IO.File.Exists(@"c:\data\beta.key"))
                            {
                                // Read from file, save to keystore
                                using (FileStream fs = new FileStream(@"c:\data\beta.key", FileMode.Open, FileAccess.Read))
                                using (BinaryReader br = new BinaryReader(fs))
                                    nVal = br.ReadInt32();
                                cng.keyvalue = nVal.ToString();
                                cng.create_key_value();
                                // Securely erase existing beta file
                                using (FileStream fs = new FileStream(@"c:\data\beta.key", FileMode.Open, FileAccess.Write))
                                using (BinaryWriter bw = new BinaryWriter(fs))
                                {
                                    // Writing one int overwrites exactly the four bytes that
                                    // ReadInt32 read, before the file is deleted.
                                    int nBlank = 0;
                                    bw.Write(nBlank);
                                    bw.Flush();
                                }
                                System.IO.File.Delete(@"c:\data\beta.key");
                            }
                            // With no file the original "Key not found" error is rethrown and the
                            // result stays -1.
                            if (nVal == -1)
                                throw ex1;
                            seedB = nVal;
                        }
                        else
                            throw ex1;
                    }
                }
                else
                    throw ex;
            }
            try
            {
                // keyvalue is set on every path that reaches here; if it is not an integer, seedB
                // keeps its earlier value and only the permissions hint is sent.
                seedB = Convert.ToInt32(cng.keyvalue);
            }
            catch (Exception)
            {
                SqlContext.Pipe.Send("Keystore problem - Check SQL Server Service Account / Keystore user permissions");
            }
        }
        catch (Exception ex)
        {
            SqlContext.Pipe.Send(ex.Message);
        }
        SqlDataRecord FieldHashTag = new SqlDataRecord(new SqlMetaData("SeedB", SqlDbType.Int));
        FieldHashTag.SetInt32(0, seedB);
        SqlContext.Pipe.Send(FieldHashTag);
        return seedB;
    }

    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_Test()
    {
        SqlContext.Pipe.Send("Testing Success");
    }

    /// <summary>
    /// Decrypts only when strVerify matches the hash of the current decryptor; otherwise the output
    /// is the input text unchanged. An empty passphrase means the decryptor is used together with
    /// the ParamType 2505 salt, while a supplied passphrase is used with no salt.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_AESDecrypt(string strPassPhrase, string strEncrypedText, string strVerify, out string strPlainText)
    {
        string saltValue = "";
        bool mustQuery = String.IsNullOrEmpty(strPassPhrase);
        // Preset so the early return below hands back the ciphertext as-is.
        strPlainText = strEncrypedText;
        using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
        {
            conn.ConnectionString = "Context Connection=true";
            conn.Open();
            string decryptor = GlobalFunctions.GetDecryptor(conn, false);
            StringHash shDecryptor = new StringHash();
            if (!shDecryptor.VerifyHash(decryptor, strVerify))
                return;
            if(mustQuery)
                strPassPhrase = decryptor;
            saltValue = GlobalFunctions.GetSystemParameter(conn, 2505, 0);
        }
        AESRijndael aes = new AESRijndael();
        aes.PassPhrase = strPassPhrase;
        aes.IV = GlobalFunctions.GetIV();
        aes.PCI = true;
        if(mustQuery)
            aes.SaltValue = saltValue;
        aes.Init();
        strPlainText = aes.Decrypt(strEncrypedText);
    }

    /// <summary>
    /// Encrypts with the given passphrase; an empty passphrase returns the plaintext unchanged.
    /// With bDecrypt the passphrase is itself ciphertext and is first decrypted with the decryptor,
    /// and PCI mode then follows pEncrypt instead of staying on.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_AESEncrypt(string strPassPhrase, string strPlainText, bool bDecrypt, out string strEncryptedText, bool pEncrypt = false)
    {
        strEncryptedText = strPlainText;
        bool bEncrypt = true;
        if (string.IsNullOrEmpty(strPassPhrase))
            return;
        if (bDecrypt)
        {
            // Decrypt meta data
            using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = "Context Connection=true";
                conn.Open();
                // The hashed decryptor is exactly what WP_AESDecrypt checks strVerify against, so
                // this call always passes verification there.
                string orgKey = GlobalFunctions.GetDecryptor(conn, true);
                // Closed before WP_AESDecrypt opens its own context connection, since only one can
                // be open at a time.
                conn.Close();
                // Decrypt the pass string with Key and IV
                WP_AESDecrypt("", strPassPhrase, orgKey, out strPassPhrase);
                bEncrypt = pEncrypt;
            }
        }
        strEncryptedText = Encrypt(strPassPhrase, strPlainText, false, bEncrypt);
    }

    /// <summary>
    /// Encrypts with the decryptor, PCI on and a newly generated salt; every call replaces the
    /// stored ParamType 2505 salt.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_AESEncryptWithDecryptor(string strPlainText, out string strEncryptedText)
    {
        strEncryptedText = strPlainText;
        string strPassPhrase;
        using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
        {
            conn.ConnectionString = "Context Connection=true";
            conn.Open();
            strPassPhrase = GlobalFunctions.GetDecryptor(conn, false);
        }
        strEncryptedText = Encrypt(strPassPhrase, strPlainText, true, true);
    }


    /// <summary>
    /// Builds one AESRijndael with the GlobalFunctions IV. Only when salt is true does it fetch and
    /// store a fresh salt, which needs a connection of its own, so callers must have closed theirs
    /// first.
    /// </summary>
    private static string Encrypt(string strPassPhrase, string strPlainText, bool salt, bool PCI=false)
    {
        AESRijndael aes = new AESRijndael();
        if (salt)
            aes.SaltValue = SetSaltValue();
        aes.PassPhrase = strPassPhrase;
        aes.PCI = PCI;
        aes.IV = GlobalFunctions.GetIV();
        aes.Init();
        return aes.Encrypt(strPlainText);
    }

    /// <summary>
    /// Generates a 16-byte salt (24 Base64 characters) and writes it to SystemParameters ParamType
    /// 2505 before returning it. On any failure it returns the literal "SaltVal Error", which
    /// Encrypt then uses as the salt.
    /// </summary>
    private static string SetSaltValue()
    {
        AESRijndael aes = new AESRijndael();
        try
        {
            aes.MaxSaltLen = 16;
            aes.MinSaltLen = 16;
            string newSaltVal = Convert.ToBase64String(aes.GenerateSalt());
            string strSql = "update SystemParameters set ParamValue = @ParamValue where ParamType = 2505";
            using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = "Context Connection=true";
                conn.Open();
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add(new SqlParameter("@ParamValue", newSaltVal));
                cmd.ExecuteNonQuery();
            }
            return newSaltVal;
        }
        catch (Exception ex)
        {
            return "SaltVal Error";
        }
    }

    /// <summary>
    /// Doubles single quotes for use inside a '...' literal: O'Neil becomes O''Neil. Null stays
    /// null.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Doubles closing brackets for use inside [...]: a]b becomes a]]b. Null stays null.
    /// </summary>
    private static string EscapeSqlIdentifier(string value)
    {
        return value == null ? null : value.Replace("]", "]]");
    }


    /// <summary>
    /// Creates a server login unless one with a matching name already exists. Windows logins get
    /// only the default database and language; SQL logins also get a password that must be changed
    /// at first login, with expiration and policy checks on. The command's output is forwarded to
    /// the caller.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_CreateLogin(string strLogin, string strPassword, string strDatabase, string strLang,
                                      bool bWndAuth)
    {
        using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
        {
            conn.ConnectionString = "Context Connection=true";
            conn.Open();
            string strSql = string.Format("select count(*) from sys.server_principals where name like '{0}'", EscapeSqlLiteral(strLogin));
            // A null count is treated as zero, so the login is created.
            int existingLogins = GlobalFunctions.GetSqlQueryInt(conn, strSql) ?? 0;
            if (existingLogins != 0)
                return;
            StringBuilder sLogin = new StringBuilder();
            sLogin.AppendFormat("Create Login [{0}] ", EscapeSqlIdentifier(strLogin));
            if (bWndAuth)
                sLogin.Append("from windows ");
            sLogin.Append("with ");
            if (!bWndAuth)
                sLogin.AppendFormat("PASSWORD = '{0}' MUST_CHANGE, CHECK_EXPIRATION = ON, CHECK_POLICY = ON, ", EscapeSqlLiteral(strPassword));
            sLogin.AppendFormat("DEFAULT_DATABASE = [{0}], DEFAULT_LANGUAGE = [{1}]", EscapeSqlIdentifier(strDatabase), EscapeSqlIdentifier(strLang));
            SqlCommand cmd = new SqlCommand(sLogin.ToString(), conn);
            SqlContext.Pipe.ExecuteAndSend(cmd);
        }
    }

    /// <summary>
    /// Switches the context connection to strDatabase and lets CreateUser.AddUser add the user
    /// there.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_CreateUser(string strUserName, string strDatabase)
    {
        using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
        {
            conn.ConnectionString = "Context Connection=true";
            conn.Open();
            conn.ChangeDatabase(strDatabase);
            CreateUser cu = new CreateUser();
            cu.AddUser(strUserName, conn);
            conn.Close();
        }
    }

    /// <summary>
    /// Drops the named server login, forwarding any output or error to the caller.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_DropLogin(string strUserName)
    {
        using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
        {
            conn.ConnectionString = "Context Connection=true";
            conn.Open();
            string strSql = string.Format("Drop Login [{0}]", EscapeSqlIdentifier(strUserName));
            SqlCommand cmd = new SqlCommand(strSql, conn);
            SqlContext.Pipe.ExecuteAndSend(cmd);
        }
    }

    /// <summary>
    /// Drops a database user after handing every schema it owns to dbo, one schema per pass,
    /// re-counting until none are left; DROP USER would fail while the user still owned a schema.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_DropUser(string strUserName, string strDatabase)
    {
        using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
        {
            conn.ConnectionString = "Context Connection=true";
            conn.Open();
            conn.ChangeDatabase(strDatabase);
            string strSql = string.Format(@"
				Declare @SchemaName As nVarChar(100)
				Declare @Sql As nVarChar(4000)
				Declare @Count As Int
				Declare @User as nVarChar(4000)
				Set @User = '{0}'
				SELECT @Count = count(*) FROM sys.schemas s WHERE s.principal_id = USER_ID(@User)
				WHILE @Count > 0
				BEGIN
					SELECT @SchemaName=name FROM sys.schemas s WHERE s.principal_id = USER_ID(@User)
					SELECT @Sql = 'ALTER AUTHORIZATION ON SCHEMA::' + QUOTENAME(@SchemaName) + ' TO dbo;'
					Exec sp_executesql @sql
					SELECT @Count = count(*) FROM sys.schemas s WHERE s.principal_id = USER_ID(@User)
				END
				SELECT @Sql = 'DROP USER ' + QUOTENAME(@User)
				Exec sp_executesql @sql
			", EscapeSqlLiteral(strUserName));
            SqlCommand cmd = new SqlCommand(strSql, conn);

            SqlContext.Pipe.ExecuteAndSend(cmd);
        }
    }

    /// <summary>
    /// Expands a UPC-E code to 12-digit UPC-A. The sixth data digit selects a template in which
    /// each 'x' takes the next input digit and other characters are copied. "123456" picks template
    /// 6, giving "01234500006", and the check digit 5 makes "012345000065".
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_UncompressUPCE(string strCompressed, out string strExpanded)
    {
        string[] aParity = new string[] {
                 "0xx00000xxx",	// 0:	nx0005xxxC
                 "0xx10000xxx",	// 1:	nx0105xxxC
                 "0xx20000xxx",	// 2:	nx0205xxxC
                 "0xxx00000xx",	// 3:	nx005xxxxC
                 "0xxxx00000x",	// 4:	nx000xxxxC
                 "0xxxxx00005",	// 5:	nx000x0000c
                 "0xxxxx00006",	// 6:	nx000x0000c
                 "0xxxxx00007",	// 7:	nx000x0000c
                 "0xxxxx00008",	// 8:	nx000x0008c
                 "0xxxxx00009"	// 9:	nx000x0009c
            };
        strExpanded = "";
        strCompressed = strCompressed.ToUpper();
        // Any letter or listed punctuation leaves the output empty.
        if (strCompressed.IndexOfAny("ABCDEFGHIJKLMNOPQRSTUVWXYZ~!@#$%^&*()_+{}[];:'\"<>?,./".ToCharArray()) != -1)
            return;

        strCompressed = strCompressed.Substring(0, Math.Min(13, strCompressed.Length));
        string strUPC = "";
        int nPos = 0, nLen = strCompressed.Length;
        // Accepts six digits, or seven or eight starting with '0'; nPos++ steps past that leading
        // zero, and the eighth (check) digit of an 8-digit input is never read.
        if (nLen == 6 || ((nLen == 7 && strCompressed[nPos++] == '0') || (nLen == 8 && strCompressed[nPos++] == '0')))
        {

            for (int i = 0, nParity = (strCompressed[nPos + 5] - '0'), nCount = aParity[nParity].Length; i < nCount; i++)
            {
                if (aParity[nParity][i] == 'x')
                    strUPC = strUPC + strCompressed[nPos++];
                else
                    strUPC = strUPC + aParity[nParity][i];
            }
        }
        strExpanded = strUPC + CheckDigit(strUPC, 12);
    }

    /// <summary>
    /// Computes a mod-10 check digit as a character. Widths 8 and 12 weight even positions by 3;
    /// width 13, and 18 over its first 12 digits only, weight odd positions by 3. Width 0 means
    /// length + 1, and any other width returns '\0'. For a sum of 45 the digit is 10 - 5 = 5.
    /// </summary>
    private static char CheckDigit(string strText, int nWidth)
    {
        int nIndex, nSum;

        int nLen = (nWidth == 0 ? strText.Length + 1 : nWidth);
        switch (nLen)
        {
            case 8:
            case 12:
                nSum = nIndex = 0;
                for (; nIndex < nLen - 1; nIndex++)
                    nSum += (strText[nIndex] - '0') * ((nIndex % 2 != 0) ? 1 : 3);
                break;
            case 13:
                nSum = nIndex = 0;
                for (; nIndex < nLen - 1; nIndex++)
                    nSum += (strText[nIndex] - '0') * ((nIndex % 2 != 0) ? 3 : 1);
                break;
            case 18:
                nSum = nIndex = 0;
                for (; nIndex < 12; nIndex++)
                    nSum += (strText[nIndex] - '0') * ((nIndex % 2 != 0) ? 3 : 1);
                break;
            default:
                return (char)0;
        }
        // A sum that is a multiple of ten gives '0' instead of 10.
        nSum %= 10;
        if (nSum != 0)
            nSum = 10 - nSum;
        nSum += '0';
        return (char)nSum;
    }

    /// <summary>
    /// Stores nSeed as the instance's keystore value and echoes it as a SeedB row; the seed is
    /// returned even if storing failed.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int WP_SeedSetBeta(int nSeed)
    {
        try
        {
            string strInstance = WELTEREN.SqlExtendedStoredProc.GetInstance.GetSQLInstance();
            CNGAccess cng = new CNGAccess();
            cng.keyname = "HUSKERKEYG3" + strInstance;
            cng.keyvalue = nSeed.ToString();
            cng.create_key_value();
            // Send back the seed
            SqlDataRecord FieldHashTag = new SqlDataRecord(new SqlMetaData("SeedB", SqlDbType.Int));
            FieldHashTag.SetInt32(0, nSeed);
            SqlContext.Pipe.Send(FieldHashTag);
        }
        catch (Exception ex)
        {
            SqlContext.Pipe.Send(ex.Message);
        }
        return nSeed;
    }
    /// <summary>
    /// Deletes the instance's keystore value. A thread-abort exception is reported as a successful
    /// delete, and the return is always 0.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static int WP_SeedDeleteBeta()
    {
        try
        {
            string strInstance = WELTEREN.SqlExtendedStoredProc.GetInstance.GetSQLInstance();
            CNGAccess cng = new CNGAccess();
            cng.keyname = "HUSKERKEYG3" + strInstance;
            cng.delete_key_value();
            SqlContext.Pipe.Send("Key deleted");
        }
        catch (Exception ex)
        {
            if (ex.GetBaseException().Message.Trim() == "Thread was being aborted.")
                SqlContext.Pipe.Send("Key deleted");
            else
                SqlContext.Pipe.Send(ex.Message);
        }
        return 0;
    }
    /// <summary>
    /// Decrypts with PCI off, no salt and no verification; an empty passphrase falls back to the
    /// decryptor.
    /// </summary>
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void WP_AESDecryptOld(string strPassPhrase, string strEncrypedText, out string strPlainText)
    {
        strPlainText = strEncrypedText;
        if (String.IsNullOrEmpty(strPassPhrase))
        {
            using (System.Data.SqlClient.SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = "Context Connection=true";
                conn.Open();
                strPassPhrase = GlobalFunctions.GetDecryptor(conn, false);
            }
        }
        AESRijndael aes = new AESRijndael();
        aes.PassPhrase = strPassPhrase;
        aes.IV = GlobalFunctions.GetIV();
        aes.PCI = false;
        aes.Init();
        strPlainText = aes.Decrypt(strEncrypedText);
    }

	/// <summary>
	/// Runs forfiles through cmd.exe to delete *.trc files under strPath and its subfolders that
	/// were last modified two or more days ago. Double quotes and percent signs are removed before
	/// the path is quoted on the command line, and a null path becomes an empty one.
	/// </summary>
	[Microsoft.SqlServer.Server.SqlProcedure]
	public static void WP_DeleteOldTraceFiles(string strPath, out string strOutput)
	{
		string safePath = (strPath ?? "").Replace("\"", "").Replace("%", "");
		var arguments = "/C Forfiles -p \"" + safePath + "\" -s -m *.trc -d -2 -c \"Cmd /C del @FILE\"";

		using (var p = new Process())
		{
			p.StartInfo.FileName = "cmd.exe";
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.RedirectStandardError = true;
			p.StartInfo.RedirectStandardInput = true;
			p.StartInfo.Arguments = arguments;
			p.Start();
			// Sends "exit" on standard input, which cmd reads once forfiles has finished.
			p.StandardInput.WriteLine("exit");

			// Only standard error is returned; standard output is not redirected. ReadToEnd waits
			// until the process closes its error stream.
			strOutput = p.StandardError.ReadToEnd();

			p.StandardInput.Flush();
			p.StandardInput.Dispose();
			p.StandardError.Dispose();			
		}			
	}
		
}
