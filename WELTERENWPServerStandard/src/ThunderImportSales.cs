/*
 * Collects a register file's sales into five in-memory DataTables and sends them to SQL Server
 * stored procedures as table-valued parameters. The tables are shared state: CreateImportTable
 * must define their columns before LoadSale can add rows by position, and loading must finish
 * before the validate and apply overrides send them. Validation only reports duplicates and lets
 * processing go on, while the apply step passes all five tables in a single call. Every failure is
 * logged through LogException, adds one to ErrorCount and makes the override return false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Imports the sales of one register's file: the sales, their items, tenders, taxes and
    /// discounts go into tables in memory, are checked for sales already imported, and are handed
    /// to ThunderImportSale as table-valued parameters.
    /// </summary>
    class ThunderImportSales : ThunderImportBase
    {
        /// <summary>
        /// Optional; when present with a CheckPoint of "Code", ApplyImportTable returns true
        /// without sending anything.
        /// </summary>
        private readonly ThunderImportExport.FitData _fitData;

        /// <summary>
        /// Filled by the caller before LoadImportTable runs; null entries are skipped by LoadSale.
        /// </summary>
        public List<ImportSale> Sales = new List<ImportSale>();
        #region Methods

        /// <summary>
        /// DataRowCollection.Add fills columns by position, so the column order set up in
        /// CreateImportTable must match the argument order used in LoadSale.
        /// </summary>
        private readonly DataTable _importTableSale = new DataTable("ThunderSale");
        private readonly DataTable _importTableSaleItem = new DataTable("ThunderSaleItem");
        private readonly DataTable _importTableSaleTender = new DataTable("ThunderSaleTender");
        private readonly DataTable _importTableSaleTax = new DataTable("ThunderSaleTax");
        private readonly DataTable _importTableSaleDiscount = new DataTable("ThunderSaleDiscount");

        public ThunderImportSales(ThunderConfig config, string fileName, ThunderImportExport.FitData fitData)
            : base(config, fileName)
        {
            _fitData = fitData;
        }

        protected override Boolean CreateImportTable()
        {
            try
            {
                // Adding columns again would throw because the names already exist, so this
                // override can succeed only once per instance; the exception is caught and logged
                // below.
                _importTableSale.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("UniqueId", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("PosId", typeof(Int32)) {AllowDBNull = false},
                    new DataColumn("Name", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Cashier", typeof(String)) {AllowDBNull = true},
                    new DataColumn("RegisterUniqueId", typeof(String)) {AllowDBNull = true},
                    new DataColumn("CreateDate", typeof(DateTime)) {AllowDBNull = false},
                    new DataColumn("IsAborted", typeof(Boolean)) {AllowDBNull = false},
                    new DataColumn("TransactionType", typeof(String)) {AllowDBNull = true},
                    new DataColumn("PostVoidName", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Note", typeof(String)) {AllowDBNull = true},
                    new DataColumn("TaxExemptNumber", typeof(String)) {AllowDBNull = true},
                    new DataColumn("CashDrawer", typeof(Int32)) {AllowDBNull = false},
                    new DataColumn("CustomerNumber", typeof(String)) {AllowDBNull = true}
                });

                // Nullable columns here accept DBNull.Value from LoadSale when the item has no
                // SKU, DCC sale, non-merch or gift card.
                _importTableSaleItem.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("SaleUniqueId", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("UniqueId", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("Sku", typeof(Int32)) {AllowDBNull = true},
                    new DataColumn("Qty", typeof(Int32)) {AllowDBNull = false},
                    new DataColumn("Price", typeof(Decimal)) {AllowDBNull = false},
                    new DataColumn("IsPriceOverride", typeof(Boolean)) {AllowDBNull = true},
                    new DataColumn("TaxItemOverrideId", typeof(Int32)) {AllowDBNull = true},
                    new DataColumn("DccId", typeof(Int32)) {AllowDBNull = true},
                    new DataColumn("NonMerchId", typeof(String)) {AllowDBNull = true},
                    new DataColumn("GiftCardNumber", typeof(String)) {AllowDBNull = true},
                    new DataColumn("SerialXref", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Note", typeof(String)) {AllowDBNull = true}
                });

                _importTableSaleTender.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("SaleUniqueId", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("PosTenderUniqueId", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Amount", typeof(Decimal)) {AllowDBNull = false},
                    new DataColumn("ChangeDue", typeof(Decimal)) {AllowDBNull = false},
                    new DataColumn("IsGuarantee", typeof(Boolean)) {AllowDBNull = false},
                    new DataColumn("AccountNumber", typeof(String)) {AllowDBNull = true},
                    new DataColumn("ReferenceNumber", typeof(String)) {AllowDBNull = true},
                    new DataColumn("CheckNumber", typeof(String)) {AllowDBNull = true},
                    new DataColumn("AuthorizationCode", typeof(String)) {AllowDBNull = true}
                });

                _importTableSaleTax.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("SaleUniqueId", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("TaxCodeUniqueId", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Amount", typeof(Decimal)) {AllowDBNull = false}
                });

                // ItemUniqueId allows DBNull because sale-level discounts share this table with
                // item discounts; only item discounts fill it.
                _importTableSaleDiscount.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("SaleUniqueId", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("ItemUniqueId", typeof(Guid)) {AllowDBNull = true},
                    new DataColumn("DiscountUniqueId", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Amount", typeof(Decimal)) {AllowDBNull = false}
                });

                return true;
            }
            catch (Exception e)
            {
                LogException(e);
                ErrorCount++;
                return false;
            }
        }

        protected override Boolean LoadImportTable()
        {
            try
            {
                // An exception in one sale stops the loop; rows already added for earlier sales
                // stay in the tables.
                foreach (ImportSale sale in Sales)
                {
                    LoadSale(sale);
                }

                return true;
            }
            catch (Exception e)
            {
                LogException(e);
                ErrorCount++;
                return false;
            }
        }

        /// <summary>
        /// Sales already imported are reported as duplicates and count as an error; the apply step
        /// leaves them out and imports the rest.
        /// </summary>
        protected override Boolean ValidateImportTable()
        {
            try
            {
                // CommandTimeout 0 means the command waits with no time limit; only the sale table
                // is sent, as item, tender, tax and discount rows are not needed to find
                // duplicates.
                SqlCommand command = new SqlCommand("ThunderImportSaleValidate", Config.GetSqlConnection())
                                         {
                                             CommandType = CommandType.StoredProcedure,
                                             CommandTimeout = 0
                                         };
                // A DataTable value makes ADO.NET send the parameter as a table-valued
                // (Structured) parameter.
                command.Parameters.Add(new SqlParameter("@ImportSale", _importTableSale));

                // Convert.ToInt32 turns a null result into 0, so only a scalar of exactly 1
                // triggers the duplicate report; a DBNull result would throw and be caught below.
                if (Convert.ToInt32(command.ExecuteScalar()) == 1)
                {
                    Config.Log.LogError(FileName);
                    Config.Log.LogError("-Duplicate Transaction/s Found");
                    Config.Log.LogError("-Duplicate Transaction/s Ignored");
                    Config.Log.LogError("-Duplicate List:");

                    // Sends the same sale table again to fetch the duplicates themselves, one per
                    // row.
                    command = new SqlCommand("ThunderImportSaleGetDuplicates", Config.GetSqlConnection())
                                  {
                                      CommandType = CommandType.StoredProcedure,
                                      CommandTimeout = 0
                                  };
                    command.Parameters.Add(new SqlParameter("@ImportSale", _importTableSale));

                    SqlDataReader dataReader = command.ExecuteReader();
                    while (dataReader.Read())
                    {
                        // Reads the first column as a string; a null or non-string value there
                        // throws and ends the report through the catch.
                        Config.Log.LogError("-" + dataReader.GetString(0));
                    }
                    dataReader.Close();

                    Config.Log.LogError("-Any remaining Transactions processed.");
                    // Duplicates count as one error in total, however many there are, yet the
                    // method still returns true so the apply step runs.
                    ErrorCount++;
                }
                return true;
            }
            catch (Exception e)
            {
                LogException(e);
                ErrorCount++;
                return false;
            }
        }

        protected override Boolean ApplyImportTable()
        {
            // Skips the apply step when the fit data is at the "Code" checkpoint; a null _fitData
            // always proceeds to the import.
            if (_fitData != null && _fitData.CheckPoint == "Code")
                return true;

            try
            {
                SqlCommand command = new SqlCommand("ThunderImportSale", Config.GetSqlConnection())
                                         {
                                             CommandType = CommandType.StoredProcedure,
                                             CommandTimeout = 0
                                         };

                // All five tables go in one call, so the procedure can tie items, tenders, taxes
                // and discounts to their sale through SaleUniqueId.
                command.Parameters.Add(new SqlParameter("@ImportSale", _importTableSale));
                command.Parameters.Add(new SqlParameter("@ImportSaleItem", _importTableSaleItem));
                command.Parameters.Add(new SqlParameter("@ImportSaleTender", _importTableSaleTender));
                command.Parameters.Add(new SqlParameter("@ImportSaleTax", _importTableSaleTax));
                command.Parameters.Add(new SqlParameter("@ImportSaleDiscount", _importTableSaleDiscount));

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                LogException(e);
                ErrorCount++;
                return false;
            }
            return true;
        }

        protected void LoadSale(ImportSale sale)
        {
            // A null sale adds no rows at all, neither the sale nor its children.
            if (sale == null) return;

            // A null argument takes the column's default, which is DBNull for these columns; this
            // is why a missing Customer can pass plain null.
            _importTableSale.Rows.Add(sale.UniqueId, sale.PosId, sale.Name, sale.Cashier, sale.RegisterUniqueId,
                sale.CreateDate, sale.IsAborted, sale.TransactionType, sale.PostVoidName, sale.Note,
                sale.TaxExemptNumber, sale.CashDrawer, sale.Customer == null ? null : sale.Customer.Number);

            // A null collection is replaced by an empty array so the loop simply runs zero times;
            // the same pattern guards each loop below.
            foreach (ImportSaleItem item in sale.Items ?? new ImportSaleItem[0])
            {
                // Casting to Object boxes the value, and a Nullable with no value boxes to null,
                // which ?? turns into DBNull.Value; the DccSale cast gives both branches of the
                // conditional the type Object.
                _importTableSaleItem.Rows.Add(sale.UniqueId, item.UniqueId, (Object)item.Sku ?? DBNull.Value, item.Qty,
                    item.Price, (Object)item.IsPriceOverride ?? DBNull.Value, (Object)item.TaxItemOverrideId ?? DBNull.Value,
                    item.DccSale == null ? DBNull.Value : (Object)item.DccSale.DccId,
                    item.NonMerch == null ? null : item.NonMerch.NonMerchId,
                    item.GiftCard == null ? null : item.GiftCard.Number, item.SerialXref, item.Note);

                // Item discounts go into the shared discount table with both the sale and the item
                // key, and carry AmountOff.
                foreach (ImportSaleItemDiscount discount in item.Discounts ?? new ImportSaleItemDiscount[0])
                {
                    _importTableSaleDiscount.Rows.Add(sale.UniqueId, item.UniqueId, discount.DiscountUniqueId, discount.AmountOff);
                }
            }

            foreach (ImportSaleTender tender in sale.Tenders ?? new ImportSaleTender[0])
            {
                // Only the first authorization of a tender is kept; any further ones are dropped.
                ImportSaleTenderAuth auth = (tender.SaleTenderAuths ?? new ImportSaleTenderAuth[0]).FirstOrDefault();
                // The account number is taken only when both Ar and its Balance are present;
                // otherwise null becomes DBNull.
                _importTableSaleTender.Rows.Add(sale.UniqueId, tender.PosTenderUniqueId, tender.Amount, tender.ChangeDue,
                    tender.IsGuarantee,
                    tender.Ar == null || tender.Ar.Balance == null ? null : tender.Ar.Balance.Number,
                    tender.Ar == null ? null : tender.Ar.ReferenceNumber,
                    tender.Check == null ? null : tender.Check.CheckNumber,
                    auth == null ? null : auth.AuthorizationCode);
            }

            foreach (ImportSaleTax tax in sale.Taxes ?? new ImportSaleTax[0])
            {
                _importTableSaleTax.Rows.Add(sale.UniqueId, tax.TaxCodeUniqueId, tax.Amount);
            }

            foreach (ImportSaleDiscount discount in sale.Discounts ?? new ImportSaleDiscount[0])
            {
                // Sale-level discounts leave ItemUniqueId as DBNull and carry TotalOff, which
                // tells them apart from item discounts in the same table.
                _importTableSaleDiscount.Rows.Add(sale.UniqueId, DBNull.Value, discount.DiscountUniqueId, discount.TotalOff);
            }
        }

        protected void LogException(Exception e)
        {
            // Carriage returns, line feeds and tabs are stripped so every log entry is one line;
            // the text is then logged in 250-character pieces.
            String xLine = e.Message.Replace("\r", "").Replace("\n", "").Replace("\t", "");
            // For a 600-character message this logs characters 0 to 249, 250 to 499 and 500 to
            // 599; an empty message logs nothing.
            for (Int32 p = 0; p < xLine.Length; p += 250)
            {
                Config.Log.LogError(xLine.Substring(p, Math.Min(250, xLine.Length - p)));
            }
        }
        #endregion
    }
}
