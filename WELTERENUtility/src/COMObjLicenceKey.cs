/*
 * Builds, encodes, validates and decodes a 25-character licence key that holds a product mask, a
 * user count and the day it was created, and exposes it to COM through ILicence. Numbers are
 * written in base 24 using the Usable_Digits alphabet. CreateKey pads each field to a fixed width
 * with random filler plus a marker character that tells the parser the field's real length, then
 * groups the result into five-character blocks. ParseBase24Enc and p_ValidateKey read those
 * markers back at fixed offsets. A key can come from the constructors, from a string via
 * ReadInKey, or from the database via LoadKeyFromDB, which can derive one from a 36-character hex
 * config string whose CRC-16 must match.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Linq;
using System.Threading;
using System.Data.SqlClient;
using SelvaNix;

namespace WELTEREN.Utility
{
    [Guid("65158706-FEA1-4D6C-96B4-4580A1C416B5")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Utility.COMObjLicenceKey")]
    public sealed class COMObjLicenceKey : ILicence
    {
        #region Vars
        /// <summary>
        /// Digit alphabet for the base-24 encoding: the character at index n stands for digit value
        /// n, and random filler is drawn from the same 24 characters.
        /// </summary>
        const string Usable_Digits = "9BCDXG7P3J6KMYRFTVW2H48Q";

        /// <summary>
        /// Stays DateTime.MinValue when no constructor or parse sets it, in which case KeyValid is
        /// false.
        /// </summary>
        private DateTime _DateCreated;


        private int _MaskAsInt;
        public int MaskValue { get { return _MaskAsInt; } }

        /// <summary>
        /// Mirror of _MaskAsInt as the flags enum; the constructors and ParseBase24Enc refresh it,
        /// but ConvertFromMakeCnf sets only the integer.
        /// </summary>
        private PurchasedProductsMask _MaskAsEnum;
        public PurchasedProductsMask MaskAsEnum { get { return _MaskAsEnum; } }

        /// <summary>
        /// time the Key was created
        /// </summary>
        public DateTime DateCreated { get { return _DateCreated.Date; } }

        /// <summary>
        /// returns an indication if the time of Creation of the Key
        /// is equal to the Environments current date
        /// </summary>
        public bool KeyValid
        {
            // True only on the same local calendar day as the stored date, so a key decoded from a
            // string is valid only on the day its encoded date names.
            get { return (_DateCreated.Date == DateTime.Now.Date); }
        }

        private int _NumberOfUsersAllowed;
        public int NumberOfUsersAllowed { get { return _NumberOfUsersAllowed; } }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="COMObjLicenceKey"/> class.
        /// </summary>
        public COMObjLicenceKey()
            : this(0, 0)
        { 
        }
        /// <summary>
        /// The formatted key text; CreateKey fills it in the constructors and in
        /// ConvertFromMakeCnf, and ParseBase24Enc fills it only while it is still empty.
        /// </summary>
        string Key = string.Empty;
        /// <summary>
        /// Initializes a new instance of the <see cref="COMObjLicenceKey"/> class.
        /// </summary>
        /// <param name="MaskAsInt">The mask as int.</param>
        /// <param name="NumOfAllowedUsers">The num of allowed users.</param>
        public COMObjLicenceKey(int MaskAsInt, int NumOfAllowedUsers)
        {
            // Any exception is swallowed, leaving whichever fields were already assigned in place
            // and Key empty.
            try
            {
                _DateCreated = DateTime.Now.Date;
                _NumberOfUsersAllowed = NumOfAllowedUsers;
                _MaskAsInt = MaskAsInt;
                // Enum.Parse accepts the decimal text of any integer, so masks that combine flags
                // or match no named member still convert.
                _MaskAsEnum = (PurchasedProductsMask)Enum.Parse(typeof(PurchasedProductsMask), _MaskAsInt.ToString());

                Key = CreateKey();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="COMObjLicenceKey"/> class.
        /// </summary>
        /// <param name="KeyVal">The key val.</param>
        public COMObjLicenceKey(string KeyVal)
        {
            try
            {
                // Only a key that passes the checksum test is decoded; otherwise the mask and user
                // count stay 0, the date stays DateTime.MinValue and Key stays empty.
                if (ValidateKey(KeyVal))
                {
                  ParseBase24Enc(KeyVal);
                }
            }
            catch (Exception)
            {
            }
        }

        #region public funcs

        /// <summary>
        /// method chacks if a given mask value is contained within the Key defined by
        /// the CreateKey method. The Key is definitly compatible with the ValidateKey
        /// method and can only be validated by this class
        /// </summary>
        /// <param name="mask"></param>
        /// <returns></returns>
        public bool IsMaskFlagSet(PurchasedProductsMask mask)
        {
            // True when the argument and the stored mask share at least one bit; a zero argument
            // or a zero stored mask gives false.
            return ((mask & _MaskAsEnum) != 0);
        }

        /// <summary>
        /// Overridden. method defined the Key thats based on:
        ///  _DateCreated converted to a base24 ecnoded string
        ///  combined with _MaskAsInt converted to a base24 ecnoded string
        ///  combined with _NumberOfUsersAllowed converted to a base24 ecnoded string
        ///  this is then flavored up with randomizer chars
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if(string.IsNullOrEmpty(Key))
                CreateKey();
  
            return Key.Trim();  
        }

        /// <summary>
        /// method validates a Key created from this class...
        /// no other generated Key can or will work
        /// </summary>
        /// <param name="inKey"></param>
        /// <returns></returns>
        public bool ValidateKey(string inKey)
        {
            return p_ValidateKey(inKey);
        }

        /// <summary>
        /// Loads the key from DB.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public void LoadKeyFromDB(SqlConnection conn)
        {
            // The key row and the config row share the SystemParameters table and are told apart
            // only by ParamType, both at LocationId 0.
            const string qs_KEY =
                    "select ParamValue from SystemParameters where ParamType = 4222 and LocationId = 0";
            const string       qs_MAKECONFIG =
                    "select ParamValue from SystemParameters where ParamType = 4221 and LocationId = 0";
            const string       qs_UPDATE_KEY =
                "Update [SystemParameters] Set [ParamValue] = @Val Where ParamType = 4222 and LocationId = 0";
            // Used only when the key is still missing after the UPDATE, that is, when no key row
            // exists yet.
            const string        qs_ADD_KY =
                "INSERT INTO [SystemParameters] ([LocationID],[ParamName],[ParamDescr],[ParamValue],[ParamType],[DisplayType],[ParamConfig],[GroupingID],[SubGroupingID],[DefaultValue],[DisplayMode],[SortOrder]) VALUES (0,'MRA_Config','MRA_Config',@ParamValue,4222,1,NULL,0,0,NULL,2,0)";

            try
            {
                // Opens the caller's connection if needed; the finally block closes it on every
                // exit, even when the caller passed it in already open.
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                string licKey = GlobalFunctions.GetSqlQueryString(conn, qs_KEY);
                // An empty key starts derivation: read the config string, build a key from it,
                // write it, and read it back to confirm it was stored.
                if (string.IsNullOrEmpty(licKey))
                {
                    // let create the Key from the MakeCnf String........
                    SqlCommand cmd = new SqlCommand(qs_UPDATE_KEY, conn);
                    string MakeCnfStr = GlobalFunctions.GetSqlQueryString(conn, qs_MAKECONFIG);
                    // Also overwrites _MaskAsInt, _DateCreated, _NumberOfUsersAllowed and Key on
                    // this instance.
                    string key = ConvertFromMakeCnf(MakeCnfStr);

                    if (string.IsNullOrEmpty(key))
                        throw new Exception("Both MakeCnf string and license key are missing.");

                    cmd.Parameters.AddWithValue("@Val", key);
                    cmd.ExecuteNonQuery();

                    // An UPDATE against a missing row changes nothing, so this re-read decides
                    // whether the INSERT below is needed.
                    licKey = GlobalFunctions.GetSqlQueryString(conn, qs_KEY);
                    if (string.IsNullOrEmpty(licKey))
                    {
                        cmd = new SqlCommand(qs_ADD_KY, conn);
                        cmd.Parameters.AddWithValue("@ParamValue", key);
                        cmd.ExecuteNonQuery();

                        licKey = GlobalFunctions.GetSqlQueryString(conn, qs_KEY);

                        if (string.IsNullOrEmpty(licKey))
                            throw new Exception("Database unable to store license key.");
                    }
                }
       
                // store in the ref clas
                ParseBase24Enc(licKey);
            }
            catch (Exception)
            {
            }
            finally
            {
                if(conn != null && conn.State != System.Data.ConnectionState.Closed)
                    conn.Close();
            }
        }

        /// <summary>
        /// Converts from make CNF.
        /// </summary>
        /// <param name="MakeCnfString">The make CNF string.</param>
        /// <returns></returns>
        private string ConvertFromMakeCnf(string MakeCnfString)
        {
            // A blank config string yields an empty key, which LoadKeyFromDB treats as both
            // sources missing.
            if (String.IsNullOrEmpty(MakeCnfString.Trim()))
                return String.Empty;

            // The config string is read as ASCII hex text; GetConfigCRC accepts only 36
            // characters, the first 32 covered by the CRC and the last four holding it.
            Byte[] buffer = Encoding.ASCII.GetBytes(MakeCnfString.Trim());
            _MaskAsInt = GetInstalledModules(buffer);
            _DateCreated = DateTime.Now;
            // The user count is the sum of the bytes decoded from the hex pairs at offsets 8 and
            // 12; for example "0A" and "05" give 10 + 5 = 15.
            _NumberOfUsersAllowed = GetInstallChar(buffer, 8) + GetInstallChar(buffer, 12);

            Key = CreateKey();
            return Key;
        }

        /// <summary>
        /// method returns a string containing the date the Key was created
        /// </summary>
        /// <returns></returns>
        public string GetDateCreated()
        {
            return (this.DateCreated).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// determines whether [is key date valid].
        /// </summary>
        /// <returns></returns>
        public bool GetIsKeyDateValid()
        {
            return KeyValid;
        }

        /// <summary>
        /// Gets the number of users allowed.
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfUsersAllowed()
        {
            return NumberOfUsersAllowed;
        }

        /// <summary>
        /// Determines whether [is module installed] [the specified module ID].
        /// </summary>
        /// <param name="mask">The module mask.</param>
        /// <returns></returns>
        public bool IsMaskFlagSet(int mask)
        {
            // Uses the same numeric parse as the constructor, so any integer is accepted.
            PurchasedProductsMask key = (PurchasedProductsMask)Enum.Parse(typeof(PurchasedProductsMask), mask.ToString());
            return this.IsMaskFlagSet(key);
        }


        /// <summary>
        /// Converts the make CNF to key.
        /// </summary>
        /// <param name="MakeCnfStr">The make CNF string.</param>
        /// <returns></returns>
        public string ConvertMakeCnfToKey(string MakeCnfStr)
        {
            return ConvertFromMakeCnf(MakeCnfStr);
        }

        /// <summary>
        /// Gets the products as int.
        /// </summary>
        /// <returns></returns>
        public int GetProductsAsInt()
        {
            return MaskValue;
        }

        /// <summary>
        /// Reads the in key.
        /// </summary>
        /// <param name="inKey">The in key.</param>
        public void ReadInKey(string inKey)
        {
            // Decodes without the checksum test that the string constructor applies.
            ParseBase24Enc(inKey);
        }

        #endregion

        #region private funcs

        /// <summary>
        /// method creates the Key out of the base24 encoded Date / Mask / NumofUsers,
        /// the checksum and randomizer chars, grouped by 5 chars
        /// </summary>
        /// <returns></returns>
        private string CreateKey()
        {
            // Suffix letters that mark a 5-digit date or a 3-digit user field; draws come from
            // indexes 0 to 15 only.
            const string RandomSuffixDigits = "BCDFGHJKMPQRTVWXY";

            // yyMMdd as an integer encodes to 4 base-24 digits when below 24^4 = 331,776 and to 5
            // digits otherwise, so the date field ends up as 4 digits plus a numeric suffix or 5
            // digits plus a letter.
            string encDate = ConvertDecimalToBase24Enc(Convert.ToInt32(_DateCreated.ToString("yyMMdd")));
            string encMask = ConvertDecimalToBase24Enc(_MaskAsInt);
            string encUsers = ConvertDecimalToBase24Enc(_NumberOfUsersAllowed);
            // lastRand is reused: its parity here picks the mask marker, then it is redrawn for
            // the user field, and that parity picks the checksum marker.
            int lastRand;
            Random randomizer = new Random();

            if (encDate.Length > 4)
            {
                lastRand = randomizer.Next(0, 16);
                encDate = encDate + RandomSuffixDigits[lastRand];
            }
            else
            {
                lastRand = randomizer.Next(1, 9);
                encDate += lastRand.ToString();
            }

            // Pads the mask field to exactly 5 characters: the encoding, random filler, and a
            // final marker whose letter or digit form, chosen by lastRand parity, both give the
            // encoded length 1 to 4.
            switch (encMask.Length)
            {
                case 1:
                    encMask = encMask + GenerateXRandChars(3) + (lastRand % 2 == 0 ? "B" : "1");
                    break;
                case 2:
                    encMask = encMask + GenerateXRandChars(2) + (lastRand % 2 == 0 ? "C" : "2");
                    break;
                case 3:
                    encMask = encMask + GenerateXRandChars(1) + (lastRand % 2 == 0 ? "D" : "3");
                    break;
                case 4:
                    encMask = encMask + (lastRand % 2 == 0 ? "X" : "4");
                    break;
            }

            // The user field is 4 characters: a 3-digit encoding gets a suffix letter, a 1-digit
            // one gets a filler and a number 10 to 18, and a 2-digit one gets a filler and a
            // single digit 1 to 8. The parser tells these apart by where the first numeric
            // character sits.
            if (encUsers.Length > 2)
            {
                lastRand = randomizer.Next(0, 16);
                encUsers = encUsers + RandomSuffixDigits[lastRand];
            }
            else
            {
                switch (encUsers.Length)
                {
                    case 1:
                        lastRand = randomizer.Next(10, 19);
                        break;
                    case 2:
                        lastRand = randomizer.Next(1, 9);
                        break;
                }
                encUsers = encUsers + GenerateXRandChars(1) + lastRand.ToString();
            }

            // Layout: 2 random, 5 mask, 4 users, 4 checksum, filler, then the date field. The
            // filler is 15 minus the date and mask lengths, so 5 when the date field is 5 long and
            // 4 when it is 6, giving 25 either way.
            string newKey = GenerateXRandChars(2) + encMask + encUsers + CreateCheckSum(lastRand) + GenerateXRandChars(15 - (encDate.Length + encMask.Length)) + encDate;
            // Inserts a dash after each 5-character run and drops the trailing one, so a
            // 25-character key becomes five dash-separated groups of 5.
            return Regex.Replace(newKey, "(.{5})", "$1-").TrimEnd('-');
        }

        /// <summary>
        /// method that parses the base24 encrypted Date / Mask / NumofUsers, out of the
        /// encrypted Key and assigns the protected members.
        /// </summary>
        /// <param name="EncStr"></param>
        void ParseBase24Enc(string EncStr)
        {
            // Dashes are removed and the text upper-cased only when it contains a dash; undashed
            // text is sliced as given.
            if (string.IsNullOrEmpty(EncStr.Trim()))
                return;
            if (string.IsNullOrEmpty(Key))
                Key = EncStr;
            if (Enumerable.Contains(EncStr, '-'))
                EncStr = EncStr.Replace("-", "").ToUpper();

            string tempStr;
            // Index 6 is the last character of the 5-wide mask field at 2 to 6; its marker says
            // how many leading characters hold the mask, and any other character gives a mask of
            // 0.
            string ItsMod = EncStr.Substring(6, 1).ToUpper();
            switch (ItsMod)
            {
                case "B":
                case "1":
                    _MaskAsInt = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(2, 1)));
                    break;
                case "C":
                case "2":
                    _MaskAsInt = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(2, 2)));
                    break;
                case "D":
                case "3":
                    _MaskAsInt = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(2, 3)));
                    break;
                case "X":
                case "4":
                    _MaskAsInt = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(2, 4)));
                    break;
                default:
                    _MaskAsInt = 0;
                    break;
            }

            // The user field starts at index 7. A numeric character at index 9 means the 1-digit
            // layout with its trailing two-digit number, one at index 10 means the 2-digit layout,
            // and otherwise 3 digits are read.
            if (IsNumeric(EncStr.Substring(9, 1)))
                _NumberOfUsersAllowed = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(7, 1)));
            else if (IsNumeric(EncStr.Substring(10, 1)))
                _NumberOfUsersAllowed = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(7, 2)));
            else
                _NumberOfUsersAllowed = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(7, 3)));

            _MaskAsEnum = (PurchasedProductsMask)Enum.Parse(typeof(PurchasedProductsMask), _MaskAsInt.ToString());

            // A numeric last character means a 4-digit date followed by its digit suffix,
            // otherwise a 5-digit date followed by a letter; the decoded yyMMdd is prefixed with
            // "20" and split into year, month and day.
            tempStr = "20" + ConvertBase24EncToDecimal(IsNumeric(EncStr.Substring(EncStr.Length - 1, 1)) ? EncStr.Substring(EncStr.Length - 5, 4) : EncStr.Substring(EncStr.Length - 6, 5));
            _DateCreated = DateTime.Parse(tempStr.Substring(0, 4) + "-" + tempStr.Substring(4, 2) + "-" + tempStr.Substring(6, 2));
        }

        /// <summary>
        /// methodd generages a random key
        /// </summary>
        /// <param name="CharLen"></param>
        /// <returns></returns>
        private string GenerateXRandChars(int CharLen)
        {
            int num = 0;
            int lastnum = 0;
            string ret = string.Empty;
            Random randomizer = new Random();

            for (int i = 0; i < CharLen; i++)
            {
                // Draws a digit index from 0 to 23 into Usable_Digits.
                num = randomizer.Next(0, 24);
                if (lastnum == num)
                {
                    lastnum = 0;
                    i--;
                }
                else
                {
                    ret = ret + Usable_Digits[num];
                    System.Threading.Thread.Sleep(3 * i);
                }
            }
            return ret;
        }

        /// <summary>
        /// method converts Decimal Number to base24 encoded
        /// </summary>
        /// <param name="Dec"></param>
        /// <returns></returns>
        private string ConvertDecimalToBase24Enc(int Dec)
        {
            // Zero returns "0", which is not in the alphabet; ConvertBase24EncToDecimal skips
            // characters it cannot find, so it still decodes to 0.
            if (Dec == 0)
            {
                return "0";
            }
            else
            {
                // Fills the buffer right to left with remainders mod 24; for example 25 gives
                // remainder 1, then 1, so the result is the index-1 symbol twice.
                int i = 63;
                long value = Math.Abs(Dec);
                char[] d = new char[64];
                int rem;
                while (value != 0)
                {
                    rem = (int)(value % 24);
                    d[i--] = Usable_Digits[rem];

                    value /= 24;
                }

                // Copies only the filled tail of the 64-slot buffer.
                string encVal = new string(d, i + 1, 64 - i - 1);

                if (Dec < 0)
                {
                    encVal = "-" + encVal;
                }
                return encVal;
            }
        }

        /// <summary>
        /// method converts a base24 Encoded value to decimal
        /// </summary>
        /// <param name="enc"></param>
        /// <returns></returns>
        private string ConvertBase24EncToDecimal(string enc)
        {
            if (string.IsNullOrEmpty(enc.Trim()))
                return string.Empty;

            int decimalVal = 0;
            int compPos = -1;

            for (int i = 0; i < enc.Length; i++)
            {
                // Walks from the rightmost character and weights each by 24^i; a character outside
                // the alphabet adds nothing but still takes up a position. Two index-1 symbols
                // give 1 + 1*24 = 25, returned as decimal text so callers can slice its digits.
                compPos = Usable_Digits.IndexOf(enc[enc.Length - (i + 1)]);
                if (compPos != -1)
                {
                    decimalVal += compPos * (int)Math.Pow(24, i);
                }
            }

            return decimalVal.ToString();
        }

        /// <summary>
        /// helper method
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool IsNumeric(string text)
        {
            // For the single characters passed here, only a decimal digit 0 to 9 matches.
            Regex regex = new Regex(@"^[-+]?[0-9]*\.?[0-9]+$");
            return regex.IsMatch(text);
        }

        /// <summary>
        /// method createss the check sum
        /// </summary>
        /// <param name="LastRand"></param>
        /// <returns></returns>
        private string CreateCheckSum(int LastRand)
        {
            // The checksum is mask + users + month + day, divided by 100 above 10,000 and by 10
            // otherwise; for example mask 6, users 10, month 3, day 15 gives 34, then 3.
            int CS = (_MaskAsInt + _NumberOfUsersAllowed + _DateCreated.Month + _DateCreated.Day);
            if (CS > 10000)
                CS = CS / 100;
            else
                CS = CS / 10;


            string checkSum = ConvertDecimalToBase24Enc(CS);
            // Pads to 4 characters with a final marker that gives the checksum length 1 to 3; the
            // parity of LastRand picks the letter or digit form.
            switch (checkSum.Length)
            {
                case 1:
                    checkSum = checkSum + GenerateXRandChars(2) + (LastRand % 2 == 0 ? "V" : "8");
                    break;
                case 2:
                    checkSum = checkSum + GenerateXRandChars(1) + (LastRand % 2 == 0 ? "K" : "3");
                    break;
                case 3:
                    checkSum = checkSum + (LastRand % 2 == 0 ? "X" : "5");
                    break;
            }

            return checkSum;
        }


        /// <summary>
        /// Validates the key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        private bool p_ValidateKey(string key)
        {
            // Blank text, or text shorter than 25 characters, fails before any slicing; the length
            // test runs on the trimmed text with any dashes still in.
            if (string.IsNullOrEmpty(key.Trim()))
                return false;

            if (key.Trim().Length < 25)
                return false;

            key = key.Trim().ToUpper().Replace("-", "");
            // The decoded date digits with the first two, the year, dropped leave MMdd, which
            // supply the month and day terms of the sum below.
            string dte = ConvertBase24EncToDecimal(IsNumeric(key.Substring(key.Length - 1, 1)) ? key.Substring(key.Length - 5, 4) : key.Substring(key.Length - 5)).Substring(2);
            // Fixed slices: mask field 2 to 6, user field 7 to 10, checksum field 11 to 14,
            // matching the layout CreateKey builds.
            string mask = key.Substring(2, 5);
            string numOfUsersAllowed = key.Substring(7, 4);
            string checksum = key.Substring(11, 4);

            switch (mask.Substring(mask.Length - 1, 1))
            {
                case "B":
                case "1":
                    mask = ConvertBase24EncToDecimal(mask.Substring(0, 1));
                    break;
                case "C":
                case "2":
                    mask = ConvertBase24EncToDecimal(mask.Substring(0, 2));
                    break;
                case "D":
                case "3":
                    mask = ConvertBase24EncToDecimal(mask.Substring(0, 3));
                    break;
                case "X":
                case "4":
                    mask = ConvertBase24EncToDecimal(mask.Substring(0, 4));
                    break;
            }

            if (IsNumeric(numOfUsersAllowed.Substring(2, 1)))
                numOfUsersAllowed = ConvertBase24EncToDecimal(numOfUsersAllowed.Substring(0, 1));
            else if (IsNumeric(numOfUsersAllowed.Substring(3, 1)))
                numOfUsersAllowed = ConvertBase24EncToDecimal(numOfUsersAllowed.Substring(0, 2));
            else
                numOfUsersAllowed = ConvertBase24EncToDecimal(numOfUsersAllowed.Substring(0, 3));

            // The checksum field's fourth character gives how many leading characters to decode.
            switch (checksum.Substring(checksum.Length - 1))
            {
                case "V":
                case "8":
                    checksum = ConvertBase24EncToDecimal(checksum.Substring(0, 1));
                    break;
                case "K":
                case "3":
                    checksum = ConvertBase24EncToDecimal(checksum.Substring(0, 2));
                    break;
                case "X":
                case "5":
                    checksum = ConvertBase24EncToDecimal(checksum.Substring(0, 3));
                    break;
            }

            // now lets test it
            int Ck = (Convert.ToInt32(dte.Substring(0, 2)) + Convert.ToInt32(dte.Substring(2)) + Convert.ToInt32(mask) + Convert.ToInt32(numOfUsersAllowed));
            if (Ck > 10000)
                Ck = Ck / 100;
            else
                Ck = Ck / 10;


            return Ck == Convert.ToInt32(checksum);
        }

        #region Converting Hardware String

        /// <summary>
        /// Gets the installed modules mask out of the hardware config string.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns>
        /// the mask of installed modules; 0 if the CRC does not match.
        /// </returns>
        private Int32 GetInstalledModules(Byte[] buffer)
        {
            Int32 uBits = 0;
            // The config string must carry a CRC that matches its first 32 characters; on a
            // mismatch every module bit stays clear.
            UInt16 serverCrc = GetConfigCRC(buffer);
            if (CalcCrc16(buffer) != serverCrc)
                return 0;


            // Bits of the byte at hex pair 16 and of the byte at pair 3 are remapped to mask bits;
            // for example 0x05 at pair 16 sets 0x04 and 0x08, giving 12.
            if ((GetInstallChar(buffer, 16) & 0x1) == 0x1)
            {
                uBits |= 0x04; // 4
            }

            if ((GetInstallChar(buffer, 16) & 0x2) == 0x2)
            {
                uBits |= 0x02; // 2
            }


            if ((GetInstallChar(buffer, 16) & 0x4) == 0x4)
            {
                uBits |= 0x08; // 8 allows to install scheduler
            }


            if ((GetInstallChar(buffer, 16) & 0x8) == 0x8)
            {
                uBits |= 0x10; // 16  -- allows to install retro pay
            }

            if ((GetInstallChar(buffer, 3) & 0x04) == 0x04)
            {
                uBits |= 0x20; // 32
            }


            if ((GetInstallChar(buffer, 3) & 0x02) == 0x02)
            {
                uBits |= 0x1; //1 -- allows to install telephone as a client
            }

            return uBits;
        }

        /// <summary>
        /// Gets the install char.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="nPosition">The position.</param>
        /// <returns></returns>
        private Byte GetInstallChar(Byte[] buffer, int nPosition)
        {
            if (buffer == null)
                return 0;

            Byte charhi = buffer[nPosition];
            // Converts one hex character: digits map to 0 to 9 and uppercase A to F to 10 to 15;
            // the pair at nPosition and nPosition+1 forms one byte, so "3F" gives 63.
            int iHi = (charhi >= '0' && charhi <= '9' ? charhi - '0' : charhi - 'A' + 10);
            Byte charlo = buffer[++nPosition];
            int iLo = (charlo >= '0' && charlo <= '9' ? charlo - '0' : charlo - 'A' + 10);
            return System.Convert.ToByte(((iHi << 4) & 0xF0) | (iLo));
        }

        /// <summary>
        /// Gets the config CRC.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        private UInt16 GetConfigCRC(Byte[] buffer)
        {
            // Only a 36-character buffer carries a CRC, with the pairs at 32 and 34 giving its
            // high and low bytes; any other length returns 0.
            if (buffer == null || buffer.Length != 36)
                return 0;

            Byte charhi = GetInstallChar(buffer, 32);
            Byte charlo = GetInstallChar(buffer, 34);

            // BitConverter reads the low byte first on little-endian platforms, so the result is
            // charhi * 256 + charlo.
            return BitConverter.ToUInt16(new Byte[] { charlo, charhi }, 0);
        }

        /// <summary>
        /// Calculates the CRC16.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <returns></returns>
        private UInt16 CalcCrc16(Byte[] buffer)
        {
            if (buffer == null)
                return 0xFFFF;

            UInt16 i;
            UInt16 wCrc = 0;
            // Runs over exactly the first 32 bytes, starting from 0, folding each byte into the
            // running 16-bit value with shifts and XORs.
            for (int len = 32, pos = 0; len-- != 0; )
            {
                i = (UInt16)(buffer[pos++] ^ (wCrc >> 8));
                i = (UInt16)(i ^ (i >> 4));
                i = (UInt16)(i ^ (i >> 2));
                i = (UInt16)(i ^ (i >> 1));
                wCrc = (UInt16)((wCrc << 8) ^ (i << 15) ^ (i << 2) ^ i);
            }

            return wCrc;
        }
        #endregion

        #endregion
    }
}
