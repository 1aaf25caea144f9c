/*
 * Drives the password-change dialogs COMChangeUserPassword and COMSecurePassword against the
 * database, with the user's typing and clicks played through the unshown User and Get helpers of
 * CrystalReportTests. Each test reads back what the dialog stored with Scalar, which opens a new
 * connection under the given login for every call. The tests change shared state (cashier1's login
 * password and the SystemParameters rows read here), and each one puts it back at its end, the U4
 * tests in a finally block. ThunderExportTests also logs in as cashier1 with register1, so that
 * password has to be restored.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using SelvaNix;
using WELTEREN.Utility;
using Xunit;
using static WELTEREN.Tests.CrystalReportTests;

namespace WELTEREN.Tests
{
    /// <summary>004's password dialogs on the SQL Server stand-in and the key material of db/security.sql, the user at
    /// the dialog played from code.</summary>
    public class PasswordDialogTests
    {
        /// <summary>
        /// Read once, when the class is first used, from the WPServer DSN's registry key, and
        /// passed to both dialogs' Init.
        /// </summary>
        static readonly string Server = GlobalFunctions.GetRegKeyForDSN("WPServer").GetValue("Server").ToString();

        /// <summary>
        /// Every call opens and disposes its own connection under the given login, so a refused
        /// login surfaces here as a SqlException. ExecuteScalar returns the first column of the
        /// first row, or null when there is no row.
        /// </summary>
        internal static object Scalar(string user, string password, string sql, object value = null)
        {
            using (var c = new SqlConnection(GlobalFunctions.CreateConnectionFromDSN("WPServer", user, password)))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                // @v is bound only for a non-null value, so SQL that names @v always needs a
                // value.
                if (value != null)
                    cmd.Parameters.AddWithValue("@v", value);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void U3_TheDialogChangesTheLoginsPasswordAndStoresItsHash()
        {
            var dialog = new COMChangeUserPassword();
            dialog.Init(Server, "WPServer", "cashier1", "Your password has expired.");
            User("Change User Password", f =>
            {
                Get<TextBox>(f, "txtCurrentPass").Text = "register1";
                // A chained assignment puts the same text in both the new and the confirm boxes,
                // so the two always match.
                Get<TextBox>(f, "txtNewPass").Text = Get<TextBox>(f, "txtConfirmPass").Text = "drawer22";
                // This handler for the confirmation box is queued before Save is clicked, because
                // the click is what raises the box.
                User("Password", box => box.Close());  // "Your password has been changed."
                Get<Button>(f, "btnSave").PerformClick();
            });
            // 1 is the result this test expects after a successful Save.
            Assert.Equal(1u, dialog.Show());
            dialog.CleanUp();

            // Logging in with drawer22 already shows that the SQL login was changed. The row read
            // here shows that the hash was stored as well.
            string hash = (string)Scalar("cashier1", "drawer22", "select Password from prism_security.dbo.PrismUser where UserName = @v", "cashier1");
            Assert.True(new StringHashWrapper().VerifyHash("drawer22", hash));
            // 18456 is SQL Server's error number for a failed login, so the old password no longer
            // opens a connection.
            var old = Assert.Throws<SqlException>(() => Scalar("cashier1", "register1", "select 1"));
            Assert.Equal(18456, old.Number);
            // Puts back the seeded password that later tests, and ThunderExportTests, log in with.
            // It is not in a finally, so a failed assertion above leaves drawer22 in place.
            Scalar("cashier1", "drawer22", "alter login [cashier1] with password = 'register1'");
        }

        [Fact]
        public void U4_TheDialogStoresTheNewPassphraseAndTheOldOnesHash()
        {
            // The dialog is opened on this row's SysParamID, and the same id keys its OldPassword
            // record.
            int id = Convert.ToInt32(Scalar("pos", "pos", "select SysParamID from SystemParameters where ParamType = @v", 2013));
            // Kept so that the finally block can write the original value back.
            string stored = (string)Scalar("pos", "pos", "select ParamValue from SystemParameters where SysParamID = @v", id);
            var dialog = new COMSecurePassword();
            dialog.Init(Server, "prism", false, "pos", "pos", id, true);
            dialog.SystemKeyDlg(false);
            User("Password", f =>
            {
                Get<TextBox>(f, "tbOldKey1").Text = "ledger2019";
                Get<TextBox>(f, "tbOldKey2").Text = "vault";
                // The new passphrase is typed in two halves, each with its own confirm box.
                Get<TextBox>(f, "tbNewKey1").Text = Get<TextBox>(f, "tbNewKeyConfirm1").Text = "Register2025";
                Get<TextBox>(f, "tbNewKey2").Text = Get<TextBox>(f, "tbNewKeyConfirm2").Text = "till";
                Get<Button>(f, "btnOK").PerformClick();
            });
            try
            {
                Assert.Equal(1u, dialog.Show());
                // GetNewKey joins the two halves in order: Register2025 followed by till gives
                // Register2025till.
                Assert.Equal("Register2025till", dialog.GetNewKey());
                dialog.CleanUp();
                // Only a change of the stored text is checked; the stored form itself is not
                // compared.
                Assert.NotEqual(stored, Scalar("pos", "pos", "select ParamValue from SystemParameters where SysParamID = @v", id));
                Assert.Equal(2, Convert.ToInt32(Scalar("pos", "pos", "select OPassTypeId from OldPassword where RecordId = @v", id)));
                // The old halves joined, ledger2019 then vault, are kept only as a hash that
                // VerifyHash must accept.
                Assert.True(new StringHashWrapper().VerifyHash("ledger2019vault", (string)Scalar("pos", "pos", "select Password from OldPassword where RecordId = @v", id)));
            }
            finally
            {
                // Cleanup runs even after a failed assertion, so the other U4 test starts from the
                // same key and has no OldPassword row.
                Scalar("pos", "pos", "delete from OldPassword where RecordId = @v", id);
                Scalar("pos", "pos", "update SystemParameters set ParamValue = @v where ParamType = 2013", stored);
            }
        }

        [Fact]
        public void U4_AKeyThatCannotBeDecryptedMatchesNoOldPassphraseAndANewOneThatCannotBeEncryptedIsNotStored()
        {
            int id = Convert.ToInt32(Scalar("pos", "pos", "select SysParamID from SystemParameters where ParamType = @v", 2013));
            string stored = (string)Scalar("pos", "pos", "select ParamValue from SystemParameters where SysParamID = @v", id);
            // Kept so that setUniversal can restore it in the finally block.
            string universal = (string)Scalar("pos", "pos", "select ParamValue from SystemParameters where ParamType = @v", 2563);
            Action<string> setUniversal = value => Scalar("pos", "pos", "update SystemParameters set ParamValue = @v where ParamType = 2563", value);
            // The old and new passphrases into the open dialog, the universal passphrase set, then OK; the message
            // that refuses it is closed and the dialog cancelled.
            Func<string, string, string, uint> change = (oldKey1, oldKey2, universalAtOk) =>
            {
                // Each call builds and cleans up its own dialog, so the two cases share no dialog
                // state.
                var dialog = new COMSecurePassword();
                dialog.Init(Server, "prism", false, "pos", "pos", id, true);
                User("Password", f =>
                {
                    Get<TextBox>(f, "tbOldKey1").Text = oldKey1;
                    Get<TextBox>(f, "tbOldKey2").Text = oldKey2;
                    Get<TextBox>(f, "tbNewKey1").Text = Get<TextBox>(f, "tbNewKeyConfirm1").Text = "Register2025";
                    Get<TextBox>(f, "tbNewKey2").Text = Get<TextBox>(f, "tbNewKeyConfirm2").Text = "till";
                    // The universal value is set while the dialog is already open, so the value in
                    // force at OK can differ from the one in force when the dialog opened.
                    setUniversal(universalAtOk);
                    User("Change Password", box => box.Close());
                    Get<Button>(f, "btnOK").PerformClick();
                    // Cancel is clicked after the refusal, so Show returns the cancel result and
                    // not the OK result.
                    Get<Button>(f, "btnCancel").PerformClick();
                });
                uint shown = dialog.Show();
                dialog.CleanUp();
                return shown;
            };
            try
            {
                // The stored key cannot be decrypted when the dialog opens: not even its stored text passes.
                setUniversal("broken");
                // The refusal shown as the dialog opens happens before the handler queued inside
                // change is registered, so its handler is queued here first.
                User("Change Password", box => box.Close());
                // The stored ciphertext itself, split at character 20 into the two old-key boxes,
                // is offered as the old passphrase. The universal value is set back to the real
                // one at OK. A result of 2 means the dialog was cancelled.
                Assert.Equal(2u, change(stored.Substring(0, 20), stored.Substring(20), universal));
                Assert.Equal(stored, Scalar("pos", "pos", "select ParamValue from SystemParameters where SysParamID = @v", id));

                // The right old passphrase, but the new one cannot be encrypted: nothing is stored, in plain text least of all.
                Assert.Equal(2u, change("ledger2019", "vault", "broken"));
                Assert.Equal(stored, Scalar("pos", "pos", "select ParamValue from SystemParameters where SysParamID = @v", id));
                Assert.Null(Scalar("pos", "pos", "select Password from OldPassword where RecordId = @v", id));
            }
            finally
            {
                // Restores the universal passphrase first, since the restores after it do not
                // depend on it.
                setUniversal(universal);
                Scalar("pos", "pos", "delete from OldPassword where RecordId = @v", id);
                Scalar("pos", "pos", "update SystemParameters set ParamValue = @v where ParamType = 2013", stored);
            }
        }
    }
}
