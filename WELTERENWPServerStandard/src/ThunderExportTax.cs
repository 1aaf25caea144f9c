/*
 * Turns the tax rows from GetWinPrismData into ExportTaxItem objects. Each item, one per
 * ItemTaxTypeId, holds tax groups; each group holds one tax code per row; and a code may carry a
 * tax table whose brackets are read from a binary column. Rows are grouped by comparing ids with
 * the previous row, so a type's rows must be contiguous, and inside a type each group's rows must
 * be too. The open item and group live in the locals item and itemGrp. An item joins TaxItems only
 * when the next type starts or the loop ends.
 */
using System;
using System.Collections.Generic;
using WELTEREN.IntegrationService.Contract;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderExportTax : ThunderExportBase
    {
        /// <summary>
        /// Ordinals double as column indexes. For example, TaxTable is 15 and holds the bracket
        /// bytes.
        /// </summary>
        private enum Column
        {
            TypeName,
            IsDisabled,
            PosId,
            ItemTaxTypeId,
            GroupName,
            TaxGroupId, 
            CodeName,
            Rate,
            StateAbbr,
            RoundType,
            StartDate,
            EndDate,
            TaxCodeId,
            TableName,
            TaxTableId,
            TaxTable,
            IsBracketSystemTax,
        }
        
        public List<ExportTaxItem> TaxItems;

        public ThunderExportTax(ThunderConfigPos config) : base(config)
        {
        }
        public override object GetData()
        {
            var dt = GetWinPrismData(ThunderExportType.Tax);
            if (dt == null || dt.Rows.Count == 0)
                return null;

            TaxItems = new List<ExportTaxItem>();
            var item = new ExportTaxItem();
            var itemGrp = new ExportTaxGroup();

            // The text "0" in itId means no type has been read yet, so the first change of type
            // does not add the empty starting item. grpId starts null, so the first group id
            // always counts as new.
            String itId = "0";
            int taxCodeIndex = -1;
            String grpId = null;
            
            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var newItId = dt.Rows[i][(int)Column.ItemTaxTypeId].ToString();
                    if (newItId != itId)
                    {
                        if(itId != "0")
                            TaxItems.Add(item);

                        item = new ExportTaxItem()
                        {
                            Name = dt.Rows[i][(int)Column.TypeName].ToString(),
                            IsDisabled = Convert.ToInt32(dt.Rows[i][(int)Column.IsDisabled].ToString()) == 1,
                            PosId = Convert.ToInt32(dt.Rows[i][(int)Column.PosId].ToString()),
                            UniqueId = dt.Rows[i][(int)Column.ItemTaxTypeId].ToString()
                        };
                        // grpId is cleared so the new type's first group is created even when its
                        // TaxGroupId matches the previous type's last group.
                        grpId = null;
                    }

                    var newItGrpId = dt.Rows[i][(int)Column.TaxGroupId].ToString();
                    // A group is created whenever the TaxGroupId changes within a type. Rows with
                    // the same TaxGroupId add their codes to that group.
                    if (newItGrpId != "-1" && newItGrpId != grpId)
                    {
                        grpId = newItGrpId;
                        itemGrp = new ExportTaxGroup()
                        {
                            Name = dt.Rows[i][(int)Column.GroupName].ToString(),
                            UniqueId = dt.Rows[i][(int)Column.TaxGroupId].ToString()
                        };
                        item.TaxGroups.Add(itemGrp);
                        taxCodeIndex = -1;
                    }

                    // A TaxGroupId of "-1" marks a row with no group or code. Such a row only
                    // contributes the type itself, which can then have no groups.
                    if (newItGrpId != "-1")
                    {
                        // StartDate and EndDate stay null for DBNull. IsBracketSystemTax is true
                        // only when the cell is neither null nor DBNull and its integer value is
                        // 1. A TaxTable is created only when TaxTableId is above 0.
                        var ret = new ExportTaxCode()
                                      {
                                          Name = dt.Rows[i][(int) Column.CodeName].ToString(),
                                          Rate = Convert.ToDecimal(dt.Rows[i][(int) Column.Rate].ToString()),
                                          StateAbbr = ThunderExportStateAbbreviationMapping(dt.Rows[i]
                                                                                                [(int) Column.StateAbbr].
                                                                                                ToString()),
                                          RoundType = Convert.ToInt32(dt.Rows[i][(int) Column.RoundType].ToString()),
                                          StartDate = (dt.Rows[i][(int)Column.StartDate] != DBNull.Value) ? (DateTime?)Convert.ToDateTime(dt.Rows[i][(int)Column.StartDate].ToString()) : null,
                                          EndDate = (dt.Rows[i][(int)Column.EndDate] != DBNull.Value) ? (DateTime?)Convert.ToDateTime(dt.Rows[i][(int)Column.EndDate].ToString()) : null,
                                          UniqueId = dt.Rows[i][(int) Column.TaxCodeId].ToString(),
                                          TaxTable =
                                              Convert.ToInt32(dt.Rows[i][(int) Column.TaxTableId].ToString()) > 0
                                                  ? new ExportTaxTable
                                                        {
                                                            Name = dt.Rows[i][(int) Column.TableName].ToString(),
                                                            UniqueId = dt.Rows[i][(int) Column.TaxTableId].ToString()
                                                        }
                                                  : null,
                                          IsBracketSystemTax = dt.Rows[i][(int)Column.IsBracketSystemTax] != null && dt.Rows[i][(int)Column.IsBracketSystemTax] != DBNull.Value && Convert.ToInt32(dt.Rows[i][(int)Column.IsBracketSystemTax].ToString()) == 1
                                      };
                        // taxCodeIndex indexes the code just added. It is reset to -1 only when a
                        // new group is created.
                        itemGrp.TaxCodes.Add(ret);
                        taxCodeIndex++;

                        // Brackets are built only for a code whose tax table has an id above 0.
                        if (itemGrp.TaxCodes[taxCodeIndex].TaxTable != null &&
                            Convert.ToInt32(itemGrp.TaxCodes[taxCodeIndex].TaxTable.UniqueId) > 0)
                        {
                            decimal total = new decimal(0);
                            // The byte column is read as up to 100 consecutive doubles of 8 bytes
                            // each, starting at offset j*8. A zero amount ends the list early. A
                            // missing or too-short array makes BitConverter throw into the catch.
                            for (int j = 0; j < 1*100; j++)
                            {
                                decimal amt =
                                    Convert.ToDecimal(
                                        BitConverter.ToDouble(dt.Rows[i][(int) Column.TaxTable] as byte[], j*8));
                                if (amt == new decimal(0.00)) break;
                                // Each bracket's SaleAmount is the running sum of the amounts read
                                // so far, and its Tax is j/100. For example, amounts 0.10, 0.20, 0
                                // give brackets (0.10, 0.00) and (0.30, 0.01) and then stop.
                                total += amt;
                                itemGrp.TaxCodes[taxCodeIndex].TaxTable.TaxBrackets.Add(new ExportTaxTableBracket
                                {
                                    SaleAmount = total,
                                    Tax = Convert.ToDecimal(j)/100
                                });
                            }
                        }
                    }
                    // Records this row's type id for the next row's comparison. It holds the same
                    // text as newItId.
                    itId = dt.Rows[i][(int) Column.ItemTaxTypeId].ToString();
                }
                // Adds the type still open after the last row. The table has rows here, so at
                // least one item is returned.
                TaxItems.Add(item);
                return TaxItems;
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportTax Exception in GetPosUpdateData()");  
                Config.Log.LogError(e);
                // ErrorCount rises once per failed call, and the partly filled TaxItems field is
                // left as it was when the exception hit.
                ErrorCount++;
                return null;
            }
        }
    }
}
