/*
 * Assembles one "Special Items" profile from two tables. Fee codes are grouped by fee code type
 * into pay-in, pay-out and non-merchandise items, and shortcuts go into a trailing QuickSku group
 * as either DCC or SKU entries. Fee code rows are walked in order and a new group opens whenever
 * the type id changes from the previous row, so rows must come sorted by type for each type to
 * form one group. The result is a one-element Profiles list. It is null when both tables are empty
 * or missing, or when any row fails to convert, in which case the error is logged and counted.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace WELTEREN.WPServer.Standard
{
    internal class ThunderExportSpecialItems : ThunderExportBase
    {
        /// <summary>
        /// Column ordinals in the fee code table, from FeeCodeTypeId at 0 to LocationId at 14; the
        /// query must return its columns in this order.
        /// </summary>
        private enum ColumnFeecode
        {
            FeeCodeTypeId = 0,
            TypeName,
            FeeCodeId,
            TaxItemUniqueId,
            AllowDiscounts,
            IsRefundable,
            CodeName,
            RequiresPrice,
            Price,
            DetailPrompt,
            IsActive,
            ReceiptUniqueId,
            RequiresMerchantReceipt,
            RequiresAccount,
            LocationId
        }

        /// <summary>
        /// Column ordinals in the shortcut table: the shortcut number at 0 and the SKU-or-DCC text
        /// at 1.
        /// </summary>
        private enum ColumnShortcut
        {
            Shortcut = 0,
            SkuDcc
        }

        public List<ExportSpecialItemProfile> Profiles;

        public ThunderExportSpecialItems( ThunderConfigPos config )
            : base( config ) { }

        public override Object GetData()
        {
            try
            {
                DataTable table = GetWinPrismData( ThunderExportType.FeeCode );
                DataTable table2 = GetWinPrismData( ThunderExportType.Shortcut );

                // Returns null only when both tables are null or empty. If either has rows the
                // method goes on, and the loops below skip a missing or empty table.
                if ( table == null || table.Rows.Count == 0 )
                {
                    if ( table2 == null || table2.Rows.Count == 0 )
                    {
                        return null;
                    }
                }

                Profiles = new List<ExportSpecialItemProfile>();

                // Index into profile.SpecialItemGroups of the group being filled. It starts at -1
                // and is raised each time a group is appended, so it stays equal to the index of
                // the last group added.
                Int32 currentGroupIndex = -1;
                // Type id of the previous fee code row; a row with a different id opens a new
                // group.
                Int32 previousGroupId = 0;

                // totalItemCount counts fee code rows from 0 and becomes a new group's
                // DisplayOrder, while displayOrderCount restarts in each group and orders the
                // items inside it. Example: rows of types 1, 1, 2 give group one DisplayOrder 0
                // with items 0 and 1, and group two DisplayOrder 2 with item 0.
                Int32 totalItemCount = -1;
                Int32 displayOrderCount = -1;

                // Generic Profile Information
                var profile = new ExportSpecialItemProfile { Name = "Special Items" };

                // Special Prices and Shortcuts
                for ( Int32 i = 0; table != null && i < table.Rows.Count; i++ )
                {
                    totalItemCount++;

                    Int32 feeCodeTypeId = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.FeeCodeTypeId].ToString() );
                    if ( feeCodeTypeId != previousGroupId )
                    {
                        profile.SpecialItemGroups.Add( new ExportSpecialItemGroup
                                                       {
                                                           Name = table.Rows[i][(Int32)ColumnFeecode.TypeName].ToString(),
                                                           DisplayOrder = totalItemCount
                                                       } );

                        previousGroupId = feeCodeTypeId;
                        currentGroupIndex++;
                        // Reset to -1 so the increment below gives the group's first item
                        // DisplayOrder 0.
                        displayOrderCount = -1;
                    }

                    displayOrderCount++;

                    // Only type ids 1, 2 and 4 produce an item. Any other id still opens its group
                    // and advances the counters but adds nothing to it.
                    switch ( feeCodeTypeId )
                    {
                        case 1: // Special Pay In
                            // RequiresPrice, RequiresMerchantReceipt and RequiresAccount are
                            // parsed as integers and are true only for 1, and an empty value there
                            // throws. IsActive is instead a text comparison with "1", so an empty
                            // IsActive just gives false.
                            var pi = new ExportSpecialItemPayIn
                                     {
                                         UniqueId = table.Rows[i][(Int32)ColumnFeecode.FeeCodeId].ToString(),
                                         Name = table.Rows[i][(Int32)ColumnFeecode.CodeName].ToString().Trim(),
                                         RequiresPrice = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.RequiresPrice].ToString() ) == 1,   

                                         // Need the check because we can't convert from and empty string to decimal.
                                         Price = table.Rows[i][(Int32)ColumnFeecode.Price].ToString().Length > 0 ? new Decimal?( Convert.ToDecimal( table.Rows[i][(Int32)ColumnFeecode.Price].ToString() ) ) : null,
                                         DetailPrompt = table.Rows[i][(Int32)ColumnFeecode.DetailPrompt].ToString(),
                                         DisplayOrder = displayOrderCount,
                                         IsActive = table.Rows[i][(Int32)ColumnFeecode.IsActive].ToString() == "1",
                                         ReceiptUniqueId = table.Rows[i][(Int32)ColumnFeecode.ReceiptUniqueId].ToString(),
                                         RequiresMerchantReceipt = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.RequiresMerchantReceipt].ToString() ) == 1,
                                         RequiresAccount = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.RequiresAccount].ToString() ) == 1
                                     };

                            profile.SpecialItemGroups[currentGroupIndex].SpecialItemPayIn.Add( pi );
                            break;

                        case 2: // Special Pay Out
                            // Same column mapping as the pay-in case; only the target list
                            // differs.
                            var po = new ExportSpecialItemPayOut
                                     {
                                         UniqueId = table.Rows[i][(Int32)ColumnFeecode.FeeCodeId].ToString(),
                                         Name = table.Rows[i][(Int32)ColumnFeecode.CodeName].ToString().Trim(),
                                         RequiresPrice = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.RequiresPrice].ToString() ) == 1,

                                         // Need the check because we can't convert from and empty string to decimal.
                                         Price = table.Rows[i][(Int32)ColumnFeecode.Price].ToString().Length > 0 ? new Decimal?( Convert.ToDecimal( table.Rows[i][(Int32)ColumnFeecode.Price].ToString() ) ) : null,
                                         DetailPrompt = table.Rows[i][(Int32)ColumnFeecode.DetailPrompt].ToString(),
                                         DisplayOrder = displayOrderCount,
                                         IsActive = table.Rows[i][(Int32)ColumnFeecode.IsActive].ToString() == "1",
                                         ReceiptUniqueId = table.Rows[i][(Int32)ColumnFeecode.ReceiptUniqueId].ToString(),
                                         RequiresMerchantReceipt = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.RequiresMerchantReceipt].ToString() ) == 1,
                                         RequiresAccount = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.RequiresAccount].ToString() ) == 1
                                     };

                            profile.SpecialItemGroups[currentGroupIndex].SpecialItemPayOut.Add( po );
                            break;

                        case 4: // Special Nonmerchandise
                            // Unlike pay-ins and pay-outs, non-merchandise items also carry
                            // TaxItemUniqueId, AllowsDiscounts, IsRefundable and LocationId, and
                            // leave out the merchant receipt and account flags. LocationId is
                            // converted from the column value itself rather than from its text.
                            var nm = new ExportSpecialItemNonMerch
                                     {
                                         UniqueId = table.Rows[i][(Int32)ColumnFeecode.FeeCodeId].ToString(),
                                         TaxItemUniqueId = table.Rows[i][(Int32)ColumnFeecode.TaxItemUniqueId].ToString(),
                                         AllowsDiscounts = table.Rows[i][(Int32)ColumnFeecode.AllowDiscounts].ToString() == "1",
                                         IsRefundable = table.Rows[i][(Int32)ColumnFeecode.IsRefundable].ToString() == "1",
                                         Name = table.Rows[i][(Int32)ColumnFeecode.CodeName].ToString().Trim(),
                                         RequiresPrice = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.RequiresPrice].ToString() ) == 1,  
                                          
                                         // Need the check because we can't convert from and empty string to decimal.
                                         Price = table.Rows[i][(Int32)ColumnFeecode.Price].ToString().Length > 0 ? new Decimal?( Convert.ToDecimal( table.Rows[i][(Int32)ColumnFeecode.Price].ToString() ) ) : null,
                                         DetailPrompt = table.Rows[i][(Int32)ColumnFeecode.DetailPrompt].ToString(),
                                         DisplayOrder = displayOrderCount,
                                         IsActive = table.Rows[i][(Int32)ColumnFeecode.IsActive].ToString() == "1",
                                         ReceiptUniqueId = table.Rows[i][(Int32)ColumnFeecode.ReceiptUniqueId].ToString(),
                                         LocationId = Convert.ToInt32( table.Rows[i][(Int32)ColumnFeecode.LocationId] )
                                     };

                            profile.SpecialItemGroups[currentGroupIndex].SpecialItemNonMerchandise.Add( nm );
                            break;
                    }
                }
                // Shortcuts
                if ( table2 != null && table2.Rows.Count > 0 )
                {
                    // The QuickSku group is appended after all fee code groups with DisplayOrder
                    // 0. The increment below makes currentGroupIndex point at it: from -1 to 0
                    // when there were no fee codes, otherwise one past the last fee code group.
                    profile.SpecialItemGroups.Add( new ExportSpecialItemGroup
                                                   {
                                                       Name = "QuickSku",
                                                       DisplayOrder = 0
                                                   } );

                    currentGroupIndex++;

                    // Each shortcut value is classified by length after removing hyphens and
                    // trimming: fewer than 8 characters makes it a DCC, 8 or more a SKU. Example:
                    // "12-34-56" becomes "123456", which has 6 characters and is a DCC, while
                    // "10012345" has 8 and is a SKU.
                    for ( Int32 i = 0; i < table2.Rows.Count; i++ )
                    {
                        /////////////////////
                        // This is a DCC
                        /////////////////////
                        if ( table2.Rows[i][(Int32)ColumnShortcut.SkuDcc].ToString().Replace( "-", "" ).Trim().Length < 8 )
                        {
                            // The DCC text keeps its hyphens and is only trimmed. Name, Shortcut
                            // and DisplayOrder all come from the shortcut column, and a
                            // non-numeric shortcut throws.
                            var dcc = new ExportSpecialItemDcc
                                      {
                                          Dcc = table2.Rows[i][(Int32)ColumnShortcut.SkuDcc].ToString().Trim(),
                                          Name = table2.Rows[i][(Int32)ColumnShortcut.Shortcut].ToString().Trim(),
                                          Shortcut = Convert.ToInt32( table2.Rows[i][(Int32)ColumnShortcut.Shortcut].ToString() ),
                                          DisplayOrder = Convert.ToInt32( table2.Rows[i][(Int32)ColumnShortcut.Shortcut].ToString() ),
                                          IsActive = true
                                      };
                            profile.SpecialItemGroups[currentGroupIndex].SpecialItemDcc.Add( dcc );
                        }
                        /////////////////////
                        // This is an SKU
                        /////////////////////
                        else
                        {
                            // The SKU text is parsed to an integer. A value of 8 or more
                            // characters that is not a number, or is too large for Int32, throws
                            // and discards the whole result.
                            var sku = new ExportSpecialItemSku
                                      {
                                          Sku = Convert.ToInt32( table2.Rows[i][(Int32)ColumnShortcut.SkuDcc].ToString().Trim() ),
                                          Name = table2.Rows[i][(Int32)ColumnShortcut.Shortcut].ToString().Trim(),
                                          Shortcut = Convert.ToInt32( table2.Rows[i][(Int32)ColumnShortcut.Shortcut].ToString() ),
                                          DisplayOrder = Convert.ToInt32( table2.Rows[i][(Int32)ColumnShortcut.Shortcut].ToString() ),
                                          IsActive = true
                                      };
                            profile.SpecialItemGroups[currentGroupIndex].SpecialItemSku.Add( sku );
                        }
                    }
                }

                // Profiles gets its only entry here, after both tables are processed. If anything
                // above throws, the field keeps the empty list created earlier and null is
                // returned.
                Profiles.Add( profile );

                return Profiles;
            }
            catch ( Exception e )
            {
                Config.Log.LogError( "ThunderExportSpecialItems Exception in GetData()" );
                Config.Log.LogError( e );
                ErrorCount++;
                return null;
            }
        }
    }
}
