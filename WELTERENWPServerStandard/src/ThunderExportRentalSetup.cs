/*
 * Builds the single ExportRentalSetup from the first row of the rental setup table fetched through
 * GetWinPrismData, ignoring any later rows. Null or empty data returns null, as does any
 * conversion error, which is also logged and counted in ErrorCount.
 */
using System;
using System.Data;

namespace WELTEREN.WPServer.Standard
{
    internal class ThunderExportRentalSetup : ThunderExportBase
    {
        private enum Column
        {
            DynamicRental = 0,
            TaxItemUniqueId,
            AllowDiscounts,
            AllowNullXref
        }

        public virtual ExportRentalSetup RentalSetup { get; set; }

        public ThunderExportRentalSetup( ThunderConfigPos config )
            : base( config ) { }

        public override Object GetData()
        {
            DataTable rentalSetup = GetWinPrismData( ThunderExportType.RentalSetup );
            if ( rentalSetup == null )
            {
                return null;
            }

            if ( rentalSetup.Rows.Count == 0 )
            {
                return null;
            }

            try
            {
                // Each flag column is parsed as an integer and is true only for exactly 1, so "0"
                // or "2" give false. An empty or non-numeric value throws and lands in the catch
                // below. TaxItemUniqueId is copied as text.
                RentalSetup = new ExportRentalSetup
                              {
                                  DynamicRental = Convert.ToInt32( rentalSetup.Rows[0][(Int32)Column.DynamicRental].ToString() ) == 1,
                                  TaxItemUniqueId = rentalSetup.Rows[0][(Int32)Column.TaxItemUniqueId].ToString(),
                                  AllowDiscounts = Convert.ToInt32( rentalSetup.Rows[0][(Int32)Column.AllowDiscounts].ToString() ) == 1,
                                  AllowNullXref = Convert.ToInt32( rentalSetup.Rows[0][(Int32)Column.AllowNullXref].ToString() ) == 1
                              };
                return RentalSetup;
            }
            catch ( Exception e )
            {
                Config.Log.LogError( "ThunderExportRentalSetup Exception in GetPosUpdateData()" );
                Config.Log.LogError( e );
                ErrorCount++;
                return null;
            }
        }
    }
}
