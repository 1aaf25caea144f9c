/*
 * A dialog that changes a passphrase stored encrypted in one SystemParameters row. On load it
 * reads and decrypts the current value. OK then checks the old passphrase, the rules for the new
 * one and its confirmation, in that order. If SaveDataOnOk is set, SaveData encrypts the new
 * passphrase and, in one transaction, updates the row and records a hash of the old passphrase in
 * OldPassword. Each passphrase is typed as two halves that are joined before use, and
 * DecryptEncrypt handles both directions of encryption through a two-stage key.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace WELTEREN.Utility
{
    public class formSecurePassword : Form
    {
        /// <summary>
        /// Supplied open by the caller and used for every query and the transaction. Dispose here
        /// does not close it.
        /// </summary>
        private readonly SqlConnection _sqlConn;
        private readonly int _nSysParamId;
        /// <summary>
        /// Filled from ParamType when the row is read, and written into OldPassword on save. It
        /// stays 0 if no row was found.
        /// </summary>
        private int _oldPasswordType;
        /// <summary>
        /// The decrypted current passphrase, set on load. An empty value means none is stored; null
        /// means reading it failed.
        /// </summary>
        private string _strDbKey;

        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Label label1;
        private Label lbOldKey;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox tbOldKey1;
        private TextBox tbOldKey2;
        private TextBox tbNewKey2;
        private TextBox tbNewKey1;
        private TextBox tbNewKeyConfirm2;
        private TextBox tbNewKeyConfirm1;

        public formSecurePassword(SqlConnection SqlConn, int nSysParamId)
		{
			InitializeComponent();
			_sqlConn = SqlConn;
			_nSysParamId = nSysParamId;
            // Defaults to saving on OK. A caller that sets this false can read NewKey and OldKey
            // afterwards and store them itself.
            SaveDataOnOk = true;
		}

        public bool SaveDataOnOk { get; set; }

        /// <summary>
        /// When true, decrypting returns the passphrase recovered in the first stage of
        /// DecryptEncrypt instead of decrypting the stored value with it.
        /// </summary>
        public bool SystemKey { get; set; }

        public string SaltVal { get; set; }

        /// <summary>
        /// The halves are joined with no separator, so "abcd" and "efgh" give "abcdefgh".
        /// </summary>
        public string NewKey
        {
            get { return tbNewKey1.Text + tbNewKey2.Text; }
        }

        public string OldKey
        {
            get { return tbOldKey1.Text + tbOldKey2.Text; }
        }

        private void formSecurePassword_Load(object sender, EventArgs e)
        {
            // Read database key
            _strDbKey = GetDatabaseKey();
            // An empty key means nothing is stored, and the empty old fields then pass
            // VerifyOldPassword. A read error yields null, not an empty string, so the fields stay
            // visible and no old passphrase matches.
            if (_strDbKey == string.Empty) 
            {
                tbOldKey1.Hide();
                tbOldKey2.Hide();
                lbOldKey.Hide();
            }
        }

		
		#region Event Handlers

        private void btnOK_Click(object sender, EventArgs e)
		{
            // Verify correctness of data and save it
            if( ! VerifyData())
                return;
            // A failed check or save returns without setting DialogResult, so the dialog stays
            // open for correction.
            if( SaveDataOnOk && ! SaveData() )
                return;
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}

		#endregion

        /// <summary>
        /// Verifies data entered in the form
        /// </summary>
        /// <returns>true if data is correct and false otherwise</returns>
        private bool VerifyData()
        {
            // Checks run in order and stop at the first failure, which has already shown its
            // message and focused its box.
            if (! VerifyOldPassword())
                return false;

            if (! VerifyNewPassword())
                return false;

            if (! VerifyConfirmationPassword())
                return false;

            return true;
        }

        /// <summary>
        /// Verifies value of the old password
        /// </summary>
        /// <returns>true if password is correct and false otherwise</returns>
        private bool VerifyOldPassword()
        {
            // Combine and compare keys
            string oldPass = tbOldKey1.Text + tbOldKey2.Text;
            // The comparison is ordinal and case-sensitive. Empty old fields match only an empty
            // stored key.
            if (string.CompareOrdinal(oldPass, _strDbKey) != 0)
            {
                MessageBox.Show("The old passphrase is incorrect.", "Change Password");
                tbOldKey1.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads database passphrase from the database
        /// </summary>
        /// <returns>database passphrase</returns>
        private string GetDatabaseKey()
        {
            // Get information from the parameter table
            try
            {
                string strParamValue;
                // An exception here or in decryption lands in the catch below and shows its
                // message.
                GetParameterInfo(out strParamValue);
                return DecryptString(strParamValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Change Password");
            }
            // Reached only after an exception. No text the user enters equals null.
            return null;
        }

        /// <summary>
        /// Reads parameter's value and type information from the database
        /// </summary>
        /// <param name="strParamValue">parameter value returned to caller</param>
        private void GetParameterInfo(out string strParamValue)
        {
            strParamValue = "";
            // The row is selected by the integer id given to the constructor.
            using (var reader = new SqlCommand(
                string.Format("select ParamValue, ParamType from SystemParameters where SysParamId = {0}", _nSysParamId),
                _sqlConn).ExecuteReader())
            {
                // With no row, strParamValue stays empty and _oldPasswordType keeps its earlier
                // value.
                if (!reader.Read())
                    return;

                // Calculate oldPasswordType
                _oldPasswordType = GetOldPasswordType(reader[1]);

                // A database NULL arrives as DBNull, and its ToString gives an empty string.
                if (reader[0] != null)
                {
                    strParamValue = reader[0].ToString();
                }
            }
        }

        /// <summary>
        /// Maps parameter type into value of OldPasswordType field
        /// </summary>
        /// <param name="oParamType">value of ParamType</param>
        /// <returns>correct value for the OldPasswordType field</returns>
        private int GetOldPasswordType(object oParamType)
        {
            // Both 63 and 2563 map to 1, 2013 to 2, 2001 to 3, 1001 to 4 and 126 to 5; anything
            // else, such as 500, gives -1.
            int nParamType = Convert.ToInt32(oParamType);
            switch (nParamType)
            {
                case 63:
                case 2563:
                    return 1;
                case 2013:
                    return 2;
                case 2001:
                    return 3;
                case 1001:
                    return 4;
                case 126:
                    return 5;
                default:
                    return -1;
            }
        }


        /// <summary>
        /// Verifies value of the new password
        /// </summary>
        /// <returns>true if password is correct and false otherwise</returns>
        private bool VerifyNewPassword()
        {
            // The first half needs at least 4 characters. The second half may be empty, but if
            // present it also needs 4.
            const int nMinKeyLength = 4;
            // Verify first portion of the password
            if (tbNewKey1.Text.Length < nMinKeyLength) 
            {
                ShowLengthError(tbNewKey1);
                return false;
            }
            // Verify second portion of the password
            int nSecondKeyLength = tbNewKey2.Text.Length;
            if (nSecondKeyLength > 0) 
            {
                if (nSecondKeyLength < nMinKeyLength) 
                {
                    ShowLengthError(tbNewKey2);
                    return false;
                }
            }
            // Check 10-20 chars length, 1 capital letter and 1 numeric character.
            if (!System.Text.RegularExpressions.Regex.IsMatch(tbNewKey1.Text, "^(?=.{10,20})(?=.*[a-z])(?=.*[A-Z])(?=.*[0-9]).*$")) //check 10-20, 1 capital, 1 numeric
            {
                MessageBox.Show("Password must be between 10 and 20 characters long, contain 1 capital letter, and 1 numeric value at mimimum.",
                                "Change Password");
                tbNewKey1.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared by both halves: shows the length message and moves focus to the offending box.
        /// </summary>
        private static void ShowLengthError(Control control)
        {
            MessageBox.Show("The passphrase must have a length of at least 4 characters.", "Change Password");
            control.Focus();
        }

        /// <summary>
        /// Verifies confirmation password value
        /// </summary>
        /// <returns>true if password's value is correct and false otherwise</returns>
        private bool VerifyConfirmationPassword()
        {
            // Combine passwords and compare them
            string newKey = tbNewKey1.Text + tbNewKey2.Text;
            string confirmKey = tbNewKeyConfirm1.Text + tbNewKeyConfirm2.Text;
            // Only the joined strings are compared, so "abcd"+"efgh" confirms "abc"+"defgh".
            if (string.CompareOrdinal( newKey, confirmKey) != 0)
            {
                MessageBox.Show("The confirmation of the passphrase does not match the new passphrase.", "Change Password");
                tbNewKeyConfirm1.Focus();
                return false;
            }
            return true;
        }



        string DecryptString(string strEncKey)
        {
            // A null or empty value is passed through without decryption.
            return string.IsNullOrEmpty(strEncKey) ? strEncKey : DecryptEncrypt(strEncKey, true);
        }

        /// <summary>
        /// Two stages. A decryptor built from the locking parameter and seed B decrypts a stored
        /// passphrase, and that passphrase then encrypts or decrypts strKey. Any missing input
        /// returns strKey unchanged; an exception returns null.
        /// </summary>
        string DecryptEncrypt(string strKey, bool bDecrypt)
        {
            try
            {
                // A value of -1 from locking parameter 83 means no encryption applies, and the key
                // is returned as given.
                int nParameter83Value = GetParameter83();
                if (nParameter83Value == -1)
                    return strKey;

                // get seed b
                int nSeedB = SelvaNix.GlobalFunctions.GetSeedB(_sqlConn);
                // If seed B cannot be read, an error is shown, the form is closed and the input is
                // returned unchanged.
                if (nSeedB == -1)
                {
                    MessageBox.Show("Error Reading Old Passphrase", "Passphrase Change", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return strKey;
                }

                // Get parameter value
                string strParamValue = SelvaNix.GlobalFunctions.GetLockingParam(_sqlConn, 0, 2563, 12026);

                if (string.IsNullOrEmpty(strParamValue))
                {
                    return strKey;
                }

                AESRijndael Rijndael = new AESRijndael();
                Decryptor63Wrapper Dec = new Decryptor63Wrapper();

                // Decrypt with random password first
                string sTemp = Dec.GenerateDecryptor(nParameter83Value, nSeedB, 1);
                Rijndael.PassPhrase = sTemp;
                Rijndael.SaltValue = SelvaNix.GlobalFunctions.GetSystemParameter(_sqlConn, 2505, 0);
                Rijndael.PCI = true;
                Rijndael.Init();
                strParamValue = Rijndael.Decrypt(strParamValue);

                // With SystemKey set, decrypting returns the stored passphrase itself and ignores
                // strKey.
                if (SystemKey)
                {
                    if (bDecrypt)
                    {
                        return strParamValue;
                    }
                }

                // Decrypt using passphrase
                Rijndael.SaltValue = "";
                Rijndael.PassPhrase = strParamValue;
                Rijndael.Init();

                if (! bDecrypt)
                    return Rijndael.Encrypt(strKey);
                return Rijndael.Decrypt(strKey);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Change Password");
            }
            return null;
        }

        private int GetParameter83()
        {
            // The conversion can throw on a non-numeric value; DecryptEncrypt's catch handles
            // that.
            return Convert.ToInt32(SelvaNix.GlobalFunctions.GetLockingParam(_sqlConn, 0, 83, 12026));
        }

        /// <summary>
        /// Save data in the database
        /// </summary>
        /// <returns><b>True</b> if data was successfully saved; <b>False</b> otherwise</returns>
        public bool SaveData()
        {
            // Encrypt new key
            string strNewKey = DecryptEncrypt(tbNewKey1.Text + tbNewKey2.Text, false);
            // Nothing is saved when the new key could not be encrypted.
            if (strNewKey == null)
                return false;

            // Begin transaction
            var transaction = _sqlConn.BeginTransaction();
            try
            {
                // Update user value in the SystemParameters table
                string strCmd = "update SystemParameters set ParamValue = @ParamValue where SysParamId = @SysParamId";
                var command = new SqlCommand(strCmd, _sqlConn) { Transaction = transaction };
                command.Parameters.AddWithValue("@ParamValue", strNewKey ?? string.Empty);
                command.Parameters.AddWithValue("@SysParamId", _nSysParamId);
                command.ExecuteNonQuery();

                // Insert record with the hashed old password in the OldPassword table
                StringHashWrapper hash = new StringHashWrapper();
                // Only a hash of the old passphrase is stored, never the passphrase itself.
                string strOldKeyHash = hash.ComputeHash(tbOldKey1.Text + tbOldKey2.Text);
                // The command is reused for the insert, so the update's parameters are cleared
                // first.
                command.Parameters.Clear();
                command.CommandText = "insert into OldPassword (OPassTypeId, Password, RecordId) values(@OPassTypeId, @Password, @RecordId)";
                command.Parameters.AddWithValue("@OPassTypeId", _oldPasswordType);
                command.Parameters.AddWithValue("@Password", strOldKeyHash ?? string.Empty);
                command.Parameters.AddWithValue("@RecordId", _nSysParamId);
                command.ExecuteNonQuery();

                // Commit transaction
                transaction.Commit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Change Password");
                // Any failure in either statement undoes the update as well.
                transaction.Rollback();
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each half box holds up to 24 characters, masked. Tab order runs down the left column of
        /// first halves and then down the right column. Enter triggers OK, and Cancel closes the
        /// dialog with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(formSecurePassword));
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.label1 = new Label();
            this.lbOldKey = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.tbOldKey1 = new TextBox();
            this.tbOldKey2 = new TextBox();
            this.tbNewKey2 = new TextBox();
            this.tbNewKey1 = new TextBox();
            this.tbNewKeyConfirm2 = new TextBox();
            this.tbNewKeyConfirm1 = new TextBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(132, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(213, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.BorderStyle = BorderStyle.FixedSingle;
            this.label1.Location = new Point(12, 2);
            this.label1.Name = "label1";
            this.label1.Size = new Size(397, 73);
            this.label1.TabIndex = 2;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // lbOldKey
            // 
            this.lbOldKey.AutoSize = true;
            this.lbOldKey.ImageAlign = ContentAlignment.MiddleRight;
            this.lbOldKey.Location = new Point(20, 102);
            this.lbOldKey.Name = "lbOldKey";
            this.lbOldKey.Size = new Size(84, 13);
            this.lbOldKey.TabIndex = 3;
            this.lbOldKey.Text = "Old Passphrase:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImageAlign = ContentAlignment.MiddleRight;
            this.label3.Location = new Point(14, 128);
            this.label3.Name = "label3";
            this.label3.Size = new Size(90, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "New Passphrase:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ImageAlign = ContentAlignment.MiddleRight;
            this.label4.Location = new Point(1, 154);
            this.label4.Name = "label4";
            this.label4.Size = new Size(103, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Confirm Passphrase:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(150, 83);
            this.label5.Name = "label5";
            this.label5.Size = new Size(71, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Passphrase 1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(303, 83);
            this.label6.Name = "label6";
            this.label6.Size = new Size(71, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Passphrase 2";
            // 
            // tbOldKey1
            // 
            this.tbOldKey1.Location = new Point(110, 99);
            this.tbOldKey1.MaxLength = 24;
            this.tbOldKey1.Name = "tbOldKey1";
            this.tbOldKey1.PasswordChar = '●';
            this.tbOldKey1.Size = new Size(147, 20);
            this.tbOldKey1.TabIndex = 0;
            // 
            // tbOldKey2
            // 
            this.tbOldKey2.Location = new Point(262, 99);
            this.tbOldKey2.MaxLength = 24;
            this.tbOldKey2.Name = "tbOldKey2";
            this.tbOldKey2.PasswordChar = '●';
            this.tbOldKey2.Size = new Size(147, 20);
            this.tbOldKey2.TabIndex = 3;
            // 
            // tbNewKey2
            // 
            this.tbNewKey2.Location = new Point(263, 125);
            this.tbNewKey2.MaxLength = 24;
            this.tbNewKey2.Name = "tbNewKey2";
            this.tbNewKey2.PasswordChar = '●';
            this.tbNewKey2.Size = new Size(147, 20);
            this.tbNewKey2.TabIndex = 4;
            // 
            // tbNewKey1
            // 
            this.tbNewKey1.Location = new Point(110, 125);
            this.tbNewKey1.MaxLength = 24;
            this.tbNewKey1.Name = "tbNewKey1";
            this.tbNewKey1.PasswordChar = '●';
            this.tbNewKey1.Size = new Size(147, 20);
            this.tbNewKey1.TabIndex = 1;
            // 
            // tbNewKeyConfirm2
            // 
            this.tbNewKeyConfirm2.Location = new Point(263, 151);
            this.tbNewKeyConfirm2.MaxLength = 24;
            this.tbNewKeyConfirm2.Name = "tbNewKeyConfirm2";
            this.tbNewKeyConfirm2.PasswordChar = '●';
            this.tbNewKeyConfirm2.Size = new Size(147, 20);
            this.tbNewKeyConfirm2.TabIndex = 5;
            // 
            // tbNewKeyConfirm1
            // 
            this.tbNewKeyConfirm1.Location = new Point(110, 151);
            this.tbNewKeyConfirm1.MaxLength = 24;
            this.tbNewKeyConfirm1.Name = "tbNewKeyConfirm1";
            this.tbNewKeyConfirm1.PasswordChar = '●';
            this.tbNewKeyConfirm1.Size = new Size(147, 20);
            this.tbNewKeyConfirm1.TabIndex = 2;
            // 
            // formSecurePassword
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(420, 211);
            this.Controls.Add(this.tbNewKeyConfirm2);
            this.Controls.Add(this.tbNewKeyConfirm1);
            this.Controls.Add(this.tbNewKey2);
            this.Controls.Add(this.tbNewKey1);
            this.Controls.Add(this.tbOldKey2);
            this.Controls.Add(this.tbOldKey1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbOldKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formSecurePassword";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Password";
            this.Load += new EventHandler(this.formSecurePassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
