/*
 * Builds the cashier list sent to one POS from the security database's user records. ExportAll
 * maps every user, while ExportChanges maps only users reached through pending cashier update rows
 * that match the location, POS flag and last-record filter. Both paths open the two data contexts,
 * build one AES helper with InitAes and hand each user to Map. Map asks GetCashierRoles for the
 * user's permission groups and drops users that have none. Password and role rights leave this
 * class only in encrypted form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WELTEREN.Utility;
using WELTEREN.WPServer.Common.Dto;
using WELTEREN.WPServer.Standard.Services;
using WELTEREN.WPServer.Standard.ThunderExports;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;
using SelvaNix;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CashierExport
    {
        /// <summary>
        /// Supplies the connections, location, POS id and bitmask, and last-record point that every
        /// query here depends on.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public CashierExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Cashier> ExportAll()
        {
            using (var securityContext = new Prism_SecurityDataContext(_filters.SecurityConnection))
            {
                using (var prismContext = new PrismDataContext(_filters.Connection))
                {
                    // LINQ to SQL requires tracking to be switched off before the first query on a
                    // context, so these lines must stay ahead of the queries.
                    securityContext.ObjectTrackingEnabled = false;
                    prismContext.ObjectTrackingEnabled = false;

                    AESRijndael aes = InitAes();

                    // The ordering runs in the database, and ToList loads the users before Map
                    // runs its own queries against prismContext. Users that Map rejects come back
                    // as null and are removed.
                    return securityContext.PrismUsers
                     .OrderBy(p => p.UserName)
                     .ToList()
                     .Select(c => Map(c, prismContext, aes))
                     .Where(c => c != null).ToList();
                }
            }
        }

        public List<Cashier> ExportChanges()
        {
            List<PrismUser> allUsers;
            List<Cashier> cashiers;

            using (var securityContext = new Prism_SecurityDataContext(_filters.SecurityConnection))
            {
                using (var prismContext = new PrismDataContext(_filters.Connection))
                {
                    securityContext.ObjectTrackingEnabled = false;
                    prismContext.ObjectTrackingEnabled = false;

                    AESRijndael aes = InitAes();

                    // Loaded into memory so the later join by SUID runs against a list rather than
                    // a second query.
                    allUsers = securityContext.PrismUsers.ToList();

                    // Keeps non-deleted cashier updates whose Pos_Flag shares a bit with PosNum.
                    // Each one is joined to the register access whose RegAccessID equals its Code.
                    // An update with no matching access adds nothing.
                    var users =
                       prismContext.Pos_Updates.Where(
                           u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0).Where(u => u.Type == (int)ThunderExportType.Cashier && u.fDelete == 0)
                               .GroupJoin(prismContext.POS_Register_Accesses, u => u.Code, a => a.RegAccessID, (u, a) => a).SelectMany(a => a);

                    // Grouping by UserID exports each user once even when several accesses
                    // changed. Access rows whose UserID has no matching SUID become null and are
                    // dropped.
                    cashiers =
                        users.GroupBy(a => a.UserID).Select(a => a.First()).ToList()
                            .GroupJoin(allUsers, a => a.UserID, u => u.SUID, (a, u) => u.FirstOrDefault())
                        .Where(u => u != null)
                        .Select(u => Map(u, prismContext,aes))
                        .Where(u => u != null).ToList();
                }
            }
            return cashiers;
        }

        private Cashier Map(PrismUser c, PrismDataContext prismContext, AESRijndael aes)
        {
            var roles = GetCashierRoles(c, prismContext,aes);

            // A user with no permission groups is left out of the export entirely.
            if (!roles.Any())
            {
                return null;
            }

            // The filter on the configured PosId means Distinct leaves at most one entry, so
            // PosList holds zero or one item.
            var posList = prismContext.POS_Register_Accesses.Where(x => x.UserID == c.SUID)
               .Join(prismContext.POS_Registers, a => a.RegisterID, r => r.RegisterID, (a, r) => r)
               .Where(r => r.POSID == _filters.PosId)
               .Select(r => r.POSID)
               .Distinct();

            return new Cashier
            {
                Name = (c.UserName ?? "").TrimEnd(),
                DisplayName = (c.Name ?? "").TrimEnd(),
                Roles = roles,
                IsDisabled = c.fDisabled == 1,
                Password = aes.Encrypt( (c.Name ?? "").TrimEnd() + (c.Password??"").TrimEnd()),
                IsRequirePasswordReset = c.fMustChange != null && c.fMustChange.Value == 1,
                PosList = posList.Select(p => new CashierPos()
                {
                    UserName = (c.UserName ?? "").TrimEnd(),
                    PosId = p
                }).ToList()
            };
        }

        private List<CashierRoleImport> GetCashierRoles(PrismUser c, PrismDataContext prismContext, AESRijndael aes)
        {
            var rows = new List<CashierRoleImport>();

            // Returns one result row per permission group the user has at this location and POS,
            // and each row becomes one role.
            List<fnThunderCashierGetPermissionsResult> cashierPermissionsList = prismContext.fnThunderCashierGetPermissions(_filters.LocationId, _filters.PosId, (int)c.SUID).ToList();

            foreach (var cashierPermissions in cashierPermissionsList)
            {
                StringBuilder userRightsBuilder = new StringBuilder();

                // The user's trimmed name comes first, followed by the six permission values in
                // their default text form. The whole string is encrypted, so the rights text
                // differs from one user to another.
                userRightsBuilder.Append((c.Name ?? "").TrimEnd());
                userRightsBuilder.Append(cashierPermissions.CanEditPrice);
                userRightsBuilder.Append(cashierPermissions.CanEditTax);
                userRightsBuilder.Append(cashierPermissions.CanEditCustomerName);
                userRightsBuilder.Append(cashierPermissions.CanEditCustomerAddress);
                userRightsBuilder.Append(cashierPermissions.CanInsertCustomer);
                userRightsBuilder.Append(cashierPermissions.CanInsertCustomerAccount);

                string userRights = aes.Encrypt(userRightsBuilder.ToString());
                rows.Add(new CashierRoleImport
                {
                    Description = (cashierPermissions.GroupDesc ?? "").TrimEnd(),
                    Name = (cashierPermissions.GroupName ?? "").TrimEnd(),
                    UserRights = (userRights ?? "").TrimEnd()
                });
            }

            return rows;
        }

        private AESRijndael InitAes()
        {
            // The first setup uses the stored decryptor phrase and salt, and only to decrypt the
            // stored universal password.
            var aes = new AESRijndael()
            {
                PassPhrase = GlobalFunctions.GetDecryptor(_filters.Connection, false),
                SaltValue = GlobalFunctions.GetSystemParameter(_filters.Connection, (int)WELTERENPreferences.SHA256_SALT, 0),
                PCI = true
            };
            aes.Init();
            // The decrypted value becomes the final passphrase with no salt. Init runs again so
            // that later Encrypt calls use this second setup.
            aes.PassPhrase = aes.Decrypt(GlobalFunctions.GetSystemParameter(_filters.Connection, (int)WELTERENPreferences.UNIVERSAL_PW, 0));
            aes.PCI = true;
            aes.SaltValue = null;
            aes.Init();
            return aes;
        }
    }
}
