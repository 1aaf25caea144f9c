/*
 * Turns a flat table of cashier, security-group, location and terminal rows into a list of
 * ExportCashier objects, each holding roles with their location and terminal ids. GetData reads
 * the table and prepares an AESRijndael encryptor in two stages from system parameters. It then
 * walks the rows in order, using running indexes to track which cashier and which role the current
 * row extends. A row with a nonzero CashierId opens a new cashier, and rows with CashierId 0 add
 * to the last one. The result is stored in the public Cashiers field and also returned.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using WELTEREN.WPServer.Common;
using SelvaNix;
using WELTEREN.Utility;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderExportCashier : ThunderExportBase
    {
        /// <summary>
        /// Ordinal positions of the columns in the table returned for ThunderExportType.Cashier.
        /// Rows are read by these numbers, so this order must match the column order of that
        /// result.
        /// </summary>
        private enum Column
        {
            CashierId = 0,
            Name,
            DisplayName,
            Sha256Password,
            SecGroupId,
            SecGroupName,
            SecGroupDescription,
            EditPrice,
            EditTax,
            EditCustomerName,
            EditCustomerAddress,
            InsertCustomer,
            InsertCustomerAccount,
            LocationId,
            Posid,
            IsDelete
        }

        /// <summary>
        /// Rebuilt from scratch on each GetData call, so it holds only the cashiers of the last
        /// run.
        /// </summary>
        public List<ExportCashier> Cashiers;

        public ThunderExportCashier(ThunderConfigPos config) : base(config) { }

        #region GetData

        public override object GetData()
        {
            var table = GetWinPrismData(ThunderExportType.Cashier);
            // A missing or empty table gives null without logging or raising ErrorCount.
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }

            // These hold the index of the current cashier and of its current role, location and
            // terminal; -1 means none yet. lastSecGroupId and lastLocationId keep the previous
            // row's values, so a group or location repeated on consecutive rows is not added
            // twice.
            int cashierIndex = -1;
            int userRoleIndex = -1, locationIndex = -1, posIndex = -1;
            int lastSecGroupId = 0, lastLocationId = 0;
            Cashiers = new List<ExportCashier>();

            // The encryptor setup sits outside the try block, so a failure here reaches the caller
            // instead of being logged.
            AESRijndael encryptorUtil = new AESRijndael {PassPhrase = GlobalFunctions.GetDecryptor(Config.GetSqlConnection(), false)};

            // First stage: the decryptor passphrase combined with the SHA-256 salt, used only to
            // decrypt the stored universal password below.
            var sha256SaltValue = GlobalFunctions.GetSystemParameter(Config.GetSqlConnection(), (int)WELTERENPreferences.SHA256_SALT, 0);
            encryptorUtil.SaltValue = sha256SaltValue; // uses the original salt for sha 256 so that it will stay the same as the one stored in the db
            encryptorUtil.PCI = true;
            encryptorUtil.Init();

            // Second stage: the decrypted universal password becomes the passphrase, with no salt.
            // Init must run again for this to take effect, and every Encrypt call below uses this
            // setup.
            encryptorUtil.PassPhrase = encryptorUtil.Decrypt(GlobalFunctions.GetSystemParameter(Config.GetSqlConnection(), (int) WELTERENPreferences.UNIVERSAL_PW, 0));
            encryptorUtil.PCI = true;
            encryptorUtil.SaltValue = null;
            encryptorUtil.Init();

            try
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    int cashierId = Convert.ToInt32(table.Rows[i][(int) Column.CashierId].ToString());

                    if (cashierId != 0 && cashierId != 0)
                    {
                        // The text encrypted for the password is the cashier name followed by the
                        // stored password column.
                        Cashiers.Add(new ExportCashier
                                     {
                                         Name = table.Rows[i][(int) Column.Name].ToString(),
                                         DisplayName = table.Rows[i][(int) Column.DisplayName].ToString(),
                                         Sha256Password = encryptorUtil.Encrypt(table.Rows[i][(int) Column.Name].ToString() + table.Rows[i][(int) Column.Sha256Password].ToString())
                                     });

                        cashierIndex++;
                        // Resetting the role index makes the first group row of each cashier start
                        // a new role, even when its group id equals the previous cashier's last
                        // group.
                        userRoleIndex = -1;
                    }

                    // This is set on every row, so the value on the cashier's last row wins.
                    Cashiers[cashierIndex].IsDelete = Convert.ToInt32(table.Rows[i][(int)Column.IsDelete].ToString()) == 1;

                    #region User Role
                    // A DBNull group is treated as 0, meaning no group.
                    int secGroupId = 0;
                    if (table.Rows[i][(int)Column.SecGroupId] != DBNull.Value)
                    {
                        if (table.Rows[i][(int) Column.SecGroupId].ToString() != null)
                        {
                            secGroupId = Convert.ToInt32(table.Rows[i][(int) Column.SecGroupId].ToString());
                        }
                    }

                    // add user roles for cashiers
                    if ((secGroupId != 0 && (userRoleIndex == -1 || secGroupId != lastSecGroupId)) || (secGroupId == 0 && Cashiers[cashierIndex].IsDelete))
                    {
                        // A role is added when the group is nonzero and is either the cashier's
                        // first or differs from the previous row's group, or when a deleted
                        // cashier has no group. The rights text encrypted is the cashier name
                        // followed by the six permission columns in a fixed order; the leading ""
                        // makes + join the column values as text.
                        Cashiers[cashierIndex].Roles.Add(new ExportWelterenUserRole
                                                         {
                                                             Name = table.Rows[i][(int) Column.SecGroupName].ToString(),
                                                             Description = table.Rows[i][(int) Column.SecGroupDescription].ToString(),
                                                             UserRights = encryptorUtil.Encrypt(
                                                                 "" + table.Rows[i][(int) Column.Name] + table.Rows[i][(int) Column.EditPrice]
                                                                 + table.Rows[i][(int) Column.EditTax] + table.Rows[i][(int) Column.EditCustomerName]
                                                                 + table.Rows[i][(int) Column.EditCustomerAddress] + table.Rows[i][(int) Column.InsertCustomer]
                                                                 + table.Rows[i][(int) Column.InsertCustomerAccount])
                                                         });
                        // Example: rows (5, group 3, location 1), (0, group 3, location 2) and (0,
                        // group 4, location 1) give cashier 5 two roles. The group 3 role gets
                        // locations 1 and 2, and the group 4 role gets location 1.
                        userRoleIndex++;
                        lastSecGroupId = secGroupId;
                        // A new role starts its location list afresh, so its first location is
                        // always added.
                        locationIndex = -1;
                    }
                    
                    int locationId = Convert.ToInt32(table.Rows[i][(int)Column.LocationId].ToString());

                    // Only a repeat of the immediately preceding row's location is skipped, so
                    // locations 1, 2, 1 give 1, 2, 1. Location 0 means none, and locations seen
                    // before any role exists for the cashier are dropped.
                    if (locationId != 0 && ((locationIndex == -1) || (locationId != lastLocationId)))
                    {
                        if (userRoleIndex != -1)
                        {
                            Cashiers[cashierIndex].Roles[userRoleIndex].LocationIds.Add(locationId);
                            locationIndex++;
                            lastLocationId = locationId;
                        }
                    }

                    #endregion

                    #region Pos Ids

                    // add pos ids for cashiers
                    int posId = Convert.ToInt32(table.Rows[i][(int) Column.Posid].ToString());

                    // Terminal 0 means none; like a location, a terminal is added only once some
                    // role exists for the cashier.
                    if (posId != 0 && ((posIndex == -1) || (posId != 0)))
                    {
                        if (userRoleIndex != -1)
                        {
                            Cashiers[cashierIndex].Roles[userRoleIndex].PosIds.Add(posId);
                            posIndex++;
                        }
                    }
                }
                #endregion

                return Cashiers;
            }
            catch (Exception ex)
            {
                // Any conversion or indexing error discards the whole result: it is logged and
                // counted, and null is returned, while Cashiers keeps the partly built list.
                Config.Log.LogError("ThunderExportCashier Exception in GetPosUpdateData()");
                Config.Log.LogError(ex);
                ErrorCount++;
                return null;
            }
        }

        #endregion
    }
}
