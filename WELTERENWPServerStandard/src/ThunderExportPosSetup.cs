/*
 * Reads the point-of-sale setup table through the inherited GetWinPrismData call and turns it into
 * a list of ExportPos objects, one per distinct PosId. Rows are read by column position using the
 * Column enum, so the query's column order must match it. A null or empty table yields null. Any
 * conversion failure also yields null, and that failure is logged and counted in ErrorCount.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace WELTEREN.WPServer.Standard
{
    internal class ThunderExportPosSetup : ThunderExportBase
    {
        /// <summary>
        /// Ordinals of the columns in each row, from PosId at column 0 up to Number at column 5;
        /// the values follow one another because only the first is set.
        /// </summary>
        private enum Column
        {
            PosId = 0,
            LocationId,
            Name,
            StateAbbreviation,
            PostalCode,
            Number
        }

        public List<ExportPos> Pos;

        public ThunderExportPosSetup( ThunderConfigPos config )
            : base( config ) { }

        public override Object GetData()
        {
            DataTable posInformation = GetWinPrismData( ThunderExportType.PosSetup );
            if ( posInformation == null )
            {
                return null;
            }

            if ( posInformation.Rows.Count == 0 )
            {
                return null;
            }

            Pos = new List<ExportPos>();

            // Holds the PosId of the last row added. A row is added only when its PosId differs
            // from the previous row's, so repeated ids collapse only when they are adjacent. A
            // PosId of 0 equals this starting value and is not added.
            int tempPosId = 0;
            try
            {
                for ( int i = 0; i < posInformation.Rows.Count; i++ )
                {
                    int posId = Convert.ToInt32( posInformation.Rows[i][0].ToString() );
                    if ( posId != tempPosId )
                    {
                        Pos.Add( new ExportPos
                                 {
                                     PosId = Convert.ToInt32( posInformation.Rows[i][(Int32)Column.PosId].ToString() ),
                                     LocationId = Convert.ToInt32( posInformation.Rows[i][(Int32)Column.LocationId].ToString() ),
                                     Name = posInformation.Rows[i][(Int32)Column.Name].ToString(),
                                     StateAbbreviation = ThunderExportStateAbbreviationMapping( posInformation.Rows[i][(Int32)Column.StateAbbreviation].ToString() ),
                                     PostalCode = posInformation.Rows[i][(Int32)Column.PostalCode].ToString(),
                                     Number = Convert.ToInt32( posInformation.Rows[i][(Int32)Column.Number].ToString() )
                                 } );

                        tempPosId = posId;
                    }
                }
                return Pos;
            }
            catch ( Exception e )
            {
                Config.Log.LogError( "ThunderExportPosSetup Exception in GetPosUpdateData()" );
                Config.Log.LogError( e );
                ErrorCount++;
                return null;
            }
        }
    }
}
