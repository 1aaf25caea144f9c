/*
 * Builds and reads a COM-visible licence key that packs a product mask, an allowed-user count and
 * a creation date into base-24 text in dash-separated groups of five. The numeric constructor
 * encodes its values into Key, and the string constructor validates the checksum before parsing.
 * LoadKeyFromDB reads the stored key from SystemParameters. When none is stored, it derives one
 * from the stored MakeCnf text, whose hex fields are checked with a CRC, and writes that key back.
 * Callers then test products with IsMaskFlagSet. Failures are swallowed throughout, so a bad key
 * leaves mask 0 and every flag false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Runtime.InteropServices;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Security.Cryptography;
using SelvaNix;



namespace WELTEREN.Utility
{   
    [ComVisible(true)]
    [Guid("65158706-FEA1-4D6C-96B4-4580A1C416B5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Utility.COMObjLicenceKey")]
    public sealed class COMObjLicenceKey : ILicence
    {
        /// <summary>
        /// These 24 characters are the base-24 digits, each worth its position: '9' is 0, 'B' is 1
        /// and 'Q' is 23. The encoder, the decoder and the filler generator all draw from this
        /// string, so reordering it invalidates every existing key.
        /// </summary>
        const string Usable_Digits = "9BCDXG7P3J6KMYRFTVW2H48Q";
        private DateTime _DateCreated;
        private int _MaskAsInt;
        /// <summary>
        /// This field is set from the decimal text of _MaskAsInt through Enum.Parse, which accepts
        /// any integer, including combinations of flags.
        /// </summary>
        private PurchasedProductsMask _MaskAsEnum;
        private int _NumberOfUsersAllowed;

        public int MaskValue
        {
            get { return _MaskAsInt; }
        }

        public PurchasedProductsMask MaskAsEnum
        {
            get { return _MaskAsEnum; }
        }

        public DateTime DateCreated
        {
            get { return _DateCreated.Date; }
        }

        /// <summary>
        /// True only on the local calendar day the key was created, since only the date parts are
        /// compared.
        /// </summary>
        public Boolean KeyValid
        {
            get
            {
                return _DateCreated.Date == DateTime.Now.Date;
            }
        }

        public int NumberOfUsersAllowed
        {
            get
            {
                return _NumberOfUsersAllowed;
            }
        }

        /// <summary>
        /// With a mask of 0, CreateKey returns an empty Key, so a default instance reports false
        /// for every flag until LoadKeyFromDB or ReadInKey fills it.
        /// </summary>
        public COMObjLicenceKey()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Holds the key text as given or created, with dashes. ParseBase24Enc sets it only while
        /// it is still empty, so the first key read stays here.
        /// </summary>
        string Key = string.Empty;

        /// <summary>
        /// Any exception from Enum.Parse or CreateKey is swallowed. The fields assigned before the
        /// failing step keep their values.
        /// </summary>
        public COMObjLicenceKey(int MaskAsInt, int NumOfAllowedUsers)
        {
            try
            {
                _DateCreated = DateTime.Now.Date;
                _NumberOfUsersAllowed = NumOfAllowedUsers;
                _MaskAsInt = MaskAsInt;
                _MaskAsEnum = (PurchasedProductsMask)Enum.Parse(typeof(PurchasedProductsMask), _MaskAsInt.ToString());
                Key = CreateKey();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The key is parsed only when its checksum validates. Otherwise, or on any exception, mask
        /// and user count stay 0 and the date stays DateTime.MinValue.
        /// </summary>
        public COMObjLicenceKey(String KeyVal)
        {
            try
            {
                if (this.ValidateKey(KeyVal))
                {
                    this.ParseBase24Enc(KeyVal);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Layout, left to right: two filler characters, a five-character mask field (digits,
        /// filler, length marker), the user field, a checksum field (four characters when the
        /// checksum needs at most three digits), more filler, and the date field last.
        /// </summary>
        private string CreateKey()
        {
            if (_MaskAsInt == 0)
                return string.Empty;

            // The date is taken as a yyMMdd integer and encoded in base 24. Any value below 24^4 =
            // 331776 needs four digits.
            string StartKeyPart = ConvertDecimalToBase24Enc(Convert.ToInt32(_DateCreated.ToString("yyMMdd")));

            string DeviceCount = ConvertDecimalToBase24Enc(_MaskAsInt);

            string AllowedUsers = ConvertDecimalToBase24Enc(_NumberOfUsersAllowed);

            int rnd;
            Random RndNumGen = new Random();

            string StrRndChars;

            // A date field longer than four digits is tagged with a letter, a shorter one with a
            // digit from 1 to 8. The readers check this last character to decide between four and
            // five date digits.
            if (StartKeyPart.Length > 4)
            {

                rnd = RndNumGen.Next(0, 16);
                StrRndChars = "BCDFGHJKMPQRTVWXY";

                StartKeyPart += StrRndChars[rnd];
            }
            else
            {
                rnd = RndNumGen.Next(1, 9);
                StartKeyPart += rnd.ToString();
            }

            // The last character of the mask field gives its digit count: B or 1 for one digit, C
            // or 2 for two, D or 3 for three, X or 4 for four. Whether the letter or the digit is
            // used depends only on the parity of rnd, and the readers accept both. A mask needing
            // five or more digits gets no marker.
            switch (DeviceCount.Length)
            {
                case 1:
                    DeviceCount += GenerateXRandChars(3) + (rnd % 2 == 0 ? "B" : "1");
                    break;
                case 2:
                    DeviceCount += GenerateXRandChars(2) + (rnd % 2 == 0 ? "C" : "2");
                    break;
                case 3:
                    DeviceCount += GenerateXRandChars(1) + (rnd % 2 == 0 ? "D" : "3");
                    break;
                case 4:
                    DeviceCount += (rnd % 2 == 0 ? "X" : "4");
                    break;
                default:
                    break;
            }

            // A user count of up to two digits gets one filler character plus a digit from 1 to 8,
            // and three digits get a letter. For example, 50 = 2×24 + 2 encodes as "CC", then
            // filler, then a digit. The readers take two digits when the field's fourth character
            // is numeric.
            if (AllowedUsers.Length > 2)
            {

                rnd = RndNumGen.Next(0, 16);
                StrRndChars = "BCDFGHJKMPQRTVWXY";

                AllowedUsers += StrRndChars[rnd];
            }
            else
            {
                rnd = RndNumGen.Next(1, 9);
                AllowedUsers += (GenerateXRandChars(1) + rnd.ToString());
            }

            // At this point rnd holds the draw made for the user field, so that draw decides the
            // checksum marker's form. The filler length is 15 minus the date and mask field
            // lengths, for example 15 − (5 + 5) = 5.
            StrRndChars = GenerateXRandChars(2) + DeviceCount + AllowedUsers +
                                         CreateCheckSum(rnd) +
                                         GenerateXRandChars(15 - (StartKeyPart.Length + DeviceCount.Length)) +
                                         StartKeyPart;

            // The regex inserts a dash after every five characters. TrimEnd removes the trailing
            // dash left when the length is a multiple of five.
            string ret = System.Text.RegularExpressions.Regex.Replace(StrRndChars, "(.{5})", "$1-");
            return ret.TrimEnd('-');
        }

        /// <summary>
        /// Reads fields at fixed offsets counted after the dashes are removed: the mask marker at
        /// index 6, the user field at 7–10, and the date at the end. Input that is too short throws
        /// from Substring, and the callers catch it.
        /// </summary>
        private void ParseBase24Enc(string EncStr)
        {
            if (String.IsNullOrEmpty(EncStr.Trim()))
                return;

            if (String.IsNullOrEmpty(this.Key))
            {
                this.Key = EncStr;
            }

            // Dashes are removed so that the fixed offsets below count only key characters.
            if (EncStr.Contains('-'))
                EncStr = EncStr.Replace("-", "").ToUpper();

            // For example, a marker of 'C' or '2' at index 6 means the mask is the two characters
            // at indexes 2–3.
            switch (EncStr.Substring(6, 1).ToUpper())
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

            // A numeric fourth character in the user field means the count has two digits.
            // Otherwise it has three.
            if (IsNumeric(EncStr.Substring(10, 1)))
            {
                _NumberOfUsersAllowed = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(7, 2)));
            }
            else
            {
                _NumberOfUsersAllowed = Convert.ToInt32(ConvertBase24EncToDecimal(EncStr.Substring(7, 3)));
            }

            _MaskAsEnum = (PurchasedProductsMask)Enum.Parse(typeof(PurchasedProductsMask), _MaskAsInt.ToString());

            // When the last character is a digit, the four characters before it are the date.
            // Otherwise the date is the five characters ending one before the last. The "20"
            // prefix turns the decoded yyMMdd into yyyyMMdd, which is then split into year, month
            // and day.
            string v = "20" + ConvertBase24EncToDecimal((IsNumeric(EncStr.Substring(EncStr.Length - 1, 1))) ? EncStr.Substring(EncStr.Length - 5, 4) : EncStr.Substring(EncStr.Length - 6, 5));

            //Converting number into date.
            _DateCreated = DateTime.Parse(v.Substring(0, 4) + "-" + v.Substring(4, 2) + "-" + v.Substring(6, 2));
        }

        /// <summary>
        /// Returns CharLen filler characters from Usable_Digits. Readers skip filler by position,
        /// so its values never affect parsing.
        /// </summary>
        private string GenerateXRandChars(int CharLen)
        {
            int RandomInt = 0, lastRand = 0;
            string strRnd = String.Empty;
            Random RndNumGen = new Random();

            for (int i = 0; i < CharLen; i++)
            {
                RandomInt = RndNumGen.Next(0, 24);

                if (lastRand == RandomInt)
                {
                    lastRand = 0;
                    i--;
                    continue;
                }

                strRnd += Usable_Digits[RandomInt];

                System.Threading.Thread.Sleep(3 * i);
            }

            return strRnd;
        }

        /// <summary>
        /// Repeated division by 24 fills c from the right, so the most significant digit ends up
        /// leftmost. For example, 30 = 1×24 + 6 yields '7' and then 'B', giving "B7". Zero returns
        /// "0", which is outside the alphabet, and negative values get a leading '-'.
        /// </summary>
        private string ConvertDecimalToBase24Enc(int Dec)
        {
            if (Dec == 0)
                return "0";
            //Variable declaration
            int char_buf = 63;
            int index;
            long i = Math.Abs(Dec);
            char[] c = new char[64];

            // Convert "Int" to Base24 encoded string
            for (; i != 0; i /= 24)
            {
                index = (int)(i % 24);
                c[char_buf--] = Usable_Digits[index];
            }
            string result = new string(c, char_buf + 1, 64 - char_buf - 1);
            if (Dec < 0)
            {
                result = "-" + result;
            }
            return result;
        }

        /// <summary>
        /// Reads from right to left, weighting each character by 24^position. For example, "B7"
        /// gives 6 + 1×24 = 30. A character outside Usable_Digits adds nothing but still takes a
        /// position, so "0" decodes to 0. Blank input returns an empty string, which
        /// Convert.ToInt32 rejects with a FormatException.
        /// </summary>
        private string ConvertBase24EncToDecimal(string enc)
        {
            if (String.IsNullOrEmpty(enc.Trim()))
                return string.Empty;

            int res = 0, value = -1;

            for (int i = 0; i < enc.Length; i++)
            {
                value = Usable_Digits.IndexOf(enc[enc.Length - (i + 1)]);
                if (value != -1)
                    res += value * (int)Math.Pow(24, i);
            }
            return res.ToString();
        }

        /// <summary>
        /// This check is applied to single characters to tell digit markers from letter markers.
        /// </summary>
        private bool IsNumeric(string text)
        {
            return new Regex("^[-+]?[0-9]*\\.?[0-9]+$").IsMatch(text);
        }

        /// <summary>
        /// The checksum is mask + users + month + day. For example, mask 40, users 25 and a month
        /// and day summing to 15 give 80; dividing by 10 gives 8, which encodes as '3', followed by
        /// two filler characters and 'V' or '8'.
        /// </summary>
        private string CreateCheckSum(int LastRand)
        {
            int TheCheckSum = _MaskAsInt + _NumberOfUsersAllowed + _DateCreated.Date.Month + _DateCreated.Date.Day;

            // p_ValidateKey applies the same split at 10000, so the two must change together.
            if (TheCheckSum > 10000)
            {
                TheCheckSum = TheCheckSum / 100;
            }
            else
            {
                TheCheckSum = TheCheckSum / 10;
            }

            string strCheckSum = ConvertDecimalToBase24Enc(TheCheckSum);
            // The trailing marker gives the checksum's digit count: V or 8 for one digit, K or 3
            // for two, X or 5 for three. A checksum of four or more digits gets no marker.
            switch (strCheckSum.Length)
            {
                case 1:
                    strCheckSum += (GenerateXRandChars(2) + ((LastRand % 2) == 0 ? "V" : "8"));
                    break;
                case 2:
                    strCheckSum += (GenerateXRandChars(1) + ((LastRand % 2) == 0 ? "K" : "3"));
                    break;
                case 3:
                    strCheckSum += ((LastRand % 2) == 0 ? "X" : "5");
                    break;
                default:
                    break;
            }
            return strCheckSum;
        }

        /// <summary>
        /// Recomputes the checksum from the month and day decoded from the key's own date field,
        /// plus the decoded mask and user count, and compares it with the stored checksum field.
        /// </summary>
        private bool p_ValidateKey(string key)
        {
            int key_chksum;
            string strDateCreated;
            string TheDevCount;
            string TheAllowedUsers;
            string chk_sum;

            if (String.IsNullOrEmpty(key.Trim()))
                return false;

            // The length is checked before dashes are removed, so both a bare 25-character key and
            // a dashed one pass this step.
            if (key.Trim().Length < 25)
                return false;

            key = key.Trim().ToUpper().Replace("-", "");
            // Dropping the first two decoded digits (the year) leaves MMdd, whose two halves are
            // added as month and day below.
            strDateCreated = ConvertBase24EncToDecimal(((IsNumeric(key.Substring(key.Length - 1, 1))) ? key.Substring(key.Length - 5, 4) : key.Substring(key.Length - 5))).Substring(2);
            TheDevCount = key.Substring(2, 5);
            TheAllowedUsers = key.Substring(7, 4);
            chk_sum = key.Substring(11, 4);

            string LastChar = TheDevCount.Substring(TheDevCount.Length - 1, 1);
            switch (LastChar)
            {
                case "B":
                case "1":
                    TheDevCount = ConvertBase24EncToDecimal(TheDevCount.Substring(0, 1));
                    break;
                case "C":
                case "2":
                    TheDevCount = ConvertBase24EncToDecimal(TheDevCount.Substring(0, 2));
                    break;
                case "D":
                case "3":
                    TheDevCount = ConvertBase24EncToDecimal(TheDevCount.Substring(0, 3));
                    break;
                case "X":
                case "4":
                    TheDevCount = ConvertBase24EncToDecimal(TheDevCount.Substring(0, 4));
                    break;
                default:
                    break;
            }

            if (IsNumeric(TheAllowedUsers.Substring(3, 1)))
            {
                TheAllowedUsers = ConvertBase24EncToDecimal(TheAllowedUsers.Substring(0, 2));
            }
            else
            {
                TheAllowedUsers = ConvertBase24EncToDecimal(TheAllowedUsers.Substring(0, 3));
            }

            // An unrecognised marker leaves the raw four characters, and Convert.ToInt32 then
            // throws. Only the string constructor catches that; direct ValidateKey callers see the
            // exception.
            switch (chk_sum.Substring(chk_sum.Length - 1))
            {
                case "V":
                case "8":
                    chk_sum = ConvertBase24EncToDecimal(chk_sum.Substring(0, 1));
                    break;
                case "K":
                case "3":
                    chk_sum = ConvertBase24EncToDecimal(chk_sum.Substring(0, 2));
                    break;
                case "X":
                case "5":
                    chk_sum = ConvertBase24EncToDecimal(chk_sum.Substring(0, 3));
                    break;
            }

            key_chksum = Convert.ToInt32(strDateCreated.Substring(0, 2)) +
                               Convert.ToInt32(strDateCreated.Substring(2)) +
                               Convert.ToInt32(TheDevCount) +
                               Convert.ToInt32(TheAllowedUsers);

            if (key_chksum > 10000)
            {
                key_chksum = key_chksum / 100;
            }
            else
            {
                key_chksum = key_chksum / 10;
            }

            return key_chksum == Convert.ToInt32(chk_sum);
        }

        public bool IsMaskFlagSet(PurchasedProductsMask mask)
        {
            // Returns true when any bit of mask is also set in the key, so a multi-flag mask needs
            // only one matching product.
            return ((mask & MaskAsEnum) != 0);
        }

        public override string ToString()
        {
            if (String.IsNullOrEmpty(this.Key))
                this.CreateKey();
            return this.Key.Trim();
        }

        public bool ValidateKey(string inKey)
        {
            return p_ValidateKey(inKey);
        }

        /// <summary>
        /// Reads the key from the row with ParamType 4222. When that is empty, it builds a key from
        /// the MakeCnf text in the row with ParamType 4221, stores the key (updating the existing
        /// row, or inserting one if the update left nothing), and reads it back. Errors are
        /// swallowed, so on failure the object keeps its earlier values.
        /// </summary>
        public void LoadKeyFromDB(SqlConnection conn)
        {
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                string strQuery;

                strQuery = "select ParamValue from SystemParameters where ParamType = 4222 and LocationId = 0";
                string strKey = GlobalFunctions.GetSqlQueryString(conn, strQuery);

                if (string.IsNullOrEmpty(strKey))
                {
                    const string UpdateQueryString =
                        "Update [SystemParameters] Set [ParamValue] = @Val " +
                        "Where ParamType = 4222 and LocationId = 0";

                    strQuery = "select ParamValue from SystemParameters where ParamType = 4221 and LocationId = 0";

                    // ConvertFromMakeCnf also sets the mask, user count and date fields and Key
                    // itself. ParseBase24Enc at the end then overwrites them from the stored text.
                    string MakeCnf = ConvertFromMakeCnf(GlobalFunctions.GetSqlQueryString(conn, strQuery));


                    if (string.IsNullOrEmpty(MakeCnf))
                        throw new Exception("Both MakeCnf string and license key are missing.");

                    SqlCommand UpdateCmd = new SqlCommand(UpdateQueryString, conn);
                    UpdateCmd.Parameters.AddWithValue("@Val", MakeCnf);
                    UpdateCmd.ExecuteNonQuery();

                    strQuery = "select ParamValue from SystemParameters where ParamType = 4222 and LocationId = 0";

                    strKey = GlobalFunctions.GetSqlQueryString(conn, strQuery);

                    // An update that matched no row leaves the key empty. Only in that case is a
                    // new row inserted.
                    if (string.IsNullOrEmpty(strKey))
                    {
                        const string CreateMakConf =
                        "INSERT INTO [SystemParameters] ([SysParamID],[LocationID],[ParamName],[ParamDescr],[ParamValue],[ParamType],[DisplayType],[ParamConfig],[GroupingID],[SubGroupingID],[DefaultValue],[DisplayMode],[SortOrder])" +
                      " VALUES (33766,0,'MRA_Config','MRA_Config',@ParamValue,4222,1,NULL,0,0,NULL,2,0)";


                        SqlCommand CreateCmd = new SqlCommand(CreateMakConf, conn);
                        CreateCmd.Parameters.AddWithValue("@ParamValue", MakeCnf);
                        CreateCmd.ExecuteNonQuery();

                        strQuery = "select ParamValue from SystemParameters where ParamType = 4222 and LocationId = 0";

                        strKey = GlobalFunctions.GetSqlQueryString(conn, strQuery);

                        if (string.IsNullOrEmpty(strKey))
                            throw new Exception("Database unable to store license key.");
                    }

                }

                // Parsing is not preceded by checksum validation here, unlike in the string
                // constructor.
                this.ParseBase24Enc(strKey);
            }

            catch (Exception)
            {
            }
            finally
            {
                // The connection is closed even when the caller passed it in already open, so
                // callers must not rely on it afterwards.
                if (conn != null && conn.State != ConnectionState.Closed)
                    conn.Close();
            }
        }

        private string ConvertFromMakeCnf(string MakeCnfString)
        {
            if (String.IsNullOrEmpty(MakeCnfString.Trim()))
                return string.Empty;

            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(MakeCnfString.Trim());

            this._MaskAsInt = GetInstalledModules(buffer);
            this._DateCreated = DateTime.Now;
            // The user count is the sum of two hex bytes. For example, "0A" at position 8 and "05"
            // at position 12 give 10 + 5 = 15.
            this._NumberOfUsersAllowed = GetInstallChar(buffer, 8) + GetInstallChar(buffer, 12);

            this.Key = CreateKey();

            return Key;
        }

        /// <summary>
        /// Returns 0, meaning no products, when the CRC computed over the first 32 characters
        /// differs from the one stored in characters 32–35.
        /// </summary>
        private int GetInstalledModules(byte[] buffer)
        {
            ushort CRC = GetConfigCRC(buffer);
            if (CalcCrc16(buffer) != CRC)
            {
                return 0;
            }

            int modules = 0;   // no modules installed

            // The low four bits of the byte at position 16 select POS, GL, AR and AP. For example,
            // "05" there gives 0x05, which means POS and AR.
            if ((GetInstallChar(buffer, 16) & 0x01) == 1) modules |= (int)PurchasedProductsMask.WINPOS_PURCHASED;
            if ((GetInstallChar(buffer, 16) & 0x02) == 2) modules |= (int)PurchasedProductsMask.GL_PURCHASED;
            if ((GetInstallChar(buffer, 16) & 0x04) == 4) modules |= (int)PurchasedProductsMask.AR_PURCHASED;
            if ((GetInstallChar(buffer, 16) & 0x08) == 8) modules |= (int)PurchasedProductsMask.AP_PURCHASED;

            // The byte at position 3 contributes two more flags, taken from bits 0x04 and 0x02.
            if ((GetInstallChar(buffer, 3) & 0x04) == 4) modules |= (int)PurchasedProductsMask.WINTEXT_ONLY;
            if ((GetInstallChar(buffer, 3) & 0x02) == 2) modules |= (int)PurchasedProductsMask.MEMBERSHIP_PURCHASED;

            return modules;
        }

        /// <summary>
        /// Converts two hex characters starting at nPosition into one byte. For example, "1F" gives
        /// (1 &lt;&lt; 4) | 15 = 31. Only digits and uppercase letters follow the intended hex
        /// mapping.
        /// </summary>
        private byte GetInstallChar(byte[] buffer, int nPosition)
        {
            if (buffer == null) return 0;
            byte thisChar = buffer[nPosition];
            int inst1 = ((thisChar >= (byte)'0' && thisChar <= (byte)'9') ? (int)(thisChar - (byte)'0') :
              (int)(thisChar - (byte)'A' + 10));
            thisChar = buffer[++nPosition];
            int inst2 = ((thisChar >= (byte)'0' && thisChar <= (byte)'9') ? (int)(thisChar - (byte)'0') :
              (int)(thisChar - (byte)'A' + 10));
            return Convert.ToByte((((inst1 << 4) & 0xF0) | inst2));
        }

        private ushort GetConfigCRC(byte[] buffer)
        {
            // The stored CRC is present only when the text is exactly 36 characters long. Any
            // other length returns 0.
            if (buffer == null || buffer.Length != 36) return 0;
            byte crc1 = GetInstallChar(buffer, 32);
            byte crc2 = GetInstallChar(buffer, 34);
            // BitConverter uses host byte order, and on a little-endian host crc1 becomes the high
            // byte. For example, "12AB" reads as 0x12AB.
            return BitConverter.ToUInt16(new byte[2] { crc2, crc1 }, 0);
        }

        /// <summary>
        /// Folds the first 32 bytes into a 16-bit value, excluding the four CRC characters. A
        /// buffer shorter than 32 bytes throws IndexOutOfRangeException.
        /// </summary>
        private ushort CalcCrc16(byte[] buffer)
        {
            if (buffer == null) return 0xffff;
            ushort uCrc16;
            ushort uCrc = 0;
            int l = 32;
            int i = 0;
            while (l-- != 0)
            {
                uCrc16 = (ushort)(buffer[i++] ^ (uCrc >> 8));
                uCrc16 ^= (ushort)(uCrc16 >> 4);
                uCrc16 ^= (ushort)(uCrc16 >> 2);
                uCrc16 ^= (ushort)(uCrc16 >> 1);
                uCrc = (ushort)((uCrc << 8) ^ (uCrc16 << 15) ^ (uCrc16 << 2) ^ (uCrc16));
            }
            return uCrc;
        }

        /// <summary>
        /// The date is formatted as yyyy-MM-dd for COM callers, which get a string rather than a
        /// DateTime.
        /// </summary>
        public string GetDateCreated()
        {
            return this.DateCreated.ToString("yyyy-MM-dd");
        }

        public bool GetIsKeyDateValid()
        {
            return this.KeyValid;
        }

        public int GetNumberOfUsersAllowed()
        {
            return this.NumberOfUsersAllowed;
        }
        public void ReadInKey(string inKey)
        {
            this.ParseBase24Enc(inKey);
        }

        public bool IsMaskFlagSet(int mask)
        {
            // Enum.Parse on the decimal text accepts any integer, so callers may pass combined or
            // undefined values.
            return IsMaskFlagSet((PurchasedProductsMask)Enum.Parse(typeof(PurchasedProductsMask), mask.ToString()));
        }

        public string ConvertMakeCnfToKey(String MakeCnfStr)
        {
            return this.ConvertFromMakeCnf(MakeCnfStr);
        }

        public int GetProductsAsInt()
        {
            return this.MaskValue;
        }
    }
}
