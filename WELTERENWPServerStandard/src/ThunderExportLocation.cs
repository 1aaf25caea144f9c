/*
 * Converts the WinPrism location result table into ExportLocation objects, each holding one
 * address and one phone. Rows are read by column position through the Column enum, so the enum
 * order must match the column order of the table returned for ThunderExportType.Location.
 * Consecutive rows with the same LocationId are collapsed, and only the first row's address and
 * phone are kept. The result is also stored in the public Locations field. Conversion errors are
 * logged and counted, and the caller receives null.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard
{
    internal class ThunderExportLocation : ThunderExportBase
    {
        /// <summary>
        /// Each member's numeric value is a column index, from LocationId at 0 to PhoneIsDefault at
        /// 15, so inserting or reordering a member shifts every later index.
        /// </summary>
        private enum Column
        {
            LocationId,
            Name,
            ShortName,
            Abbreviation,
            StoreNumber,

            AddrDescription,
            AddrAddress,
            AddrCity,
            AddrPostalCode,
            AddrStateAbbr,
            AddrUniqueId,
            AddrIsDefault,

            PhoneNumber,
            PhoneExtension,
            PhoneUniqueId,
            PhoneIsDefault
        };

        /// <summary>
        /// Replaced with a new list whenever GetData gets a non-empty table; a null or empty table
        /// returns early and leaves the previous list in place.
        /// </summary>
        public List<ExportLocation> Locations = new List<ExportLocation>();

        public ThunderExportLocation(ThunderConfigPos config) : base(config) { }

        public override object GetData()
        {
            var parentTable = GetWinPrismData(ThunderExportType.Location);
            // A missing or empty table returns null without logging and without raising
            // ErrorCount.
            if (parentTable == null || parentTable.Rows.Count == 0) return null;

            Locations = new List<ExportLocation>();
            // Because the tracker starts at 0, a first row whose LocationId is 0 counts as already
            // seen and is not added.
            int currentLocationId = 0;

            try
            {
                for (int i = 0; i < parentTable.Rows.Count; i++)
                {
                    int locationId = Convert.ToInt32(parentTable.Rows[i][(int)Column.LocationId].ToString());

                    // Only adjacent repeats are collapsed: LocationIds 5, 5, 7 give two locations,
                    // while 5, 7, 5 give three.
                    if (locationId != currentLocationId)
                    {
                        // Convert.ToInt32 and new Guid parse the cell text, so an empty or
                        // malformed value throws into the catch. The state abbreviation passes
                        // through ThunderExportStateAbbreviationMapping. IsDefault is true only
                        // for the value 1.
                        Locations.Add(new ExportLocation
                            {
                                LocationId = locationId,
                                Name = parentTable.Rows[i][(int) Column.Name].ToString(),
                                ShortName = parentTable.Rows[i][(int) Column.ShortName].ToString(),
                                Abbreviation = parentTable.Rows[i][(int) Column.Abbreviation].ToString(),
                                StoreNumber = Convert.ToInt32(parentTable.Rows[i][(int) Column.StoreNumber].ToString()),
                                Address = new ExportAddress
                                    {
                                        Description = parentTable.Rows[i][(int) Column.AddrDescription].ToString(),
                                        Address = parentTable.Rows[i][(int) Column.AddrAddress].ToString(),
                                        City = parentTable.Rows[i][(int) Column.AddrCity].ToString(),
                                        PostalCode = parentTable.Rows[i][(int) Column.AddrPostalCode].ToString(),
                                        StateAbbr = ThunderExportStateAbbreviationMapping(parentTable.Rows[i][(int) Column.AddrStateAbbr].ToString()),
                                        UniqueId = new Guid(parentTable.Rows[i][(int) Column.AddrUniqueId].ToString()),
                                        IsDefault = Convert.ToInt32(parentTable.Rows[i][(int) Column.AddrIsDefault].ToString()) == 1
                                    },

                                Phone = new ExportPhone
                                    {
                                        Number = parentTable.Rows[i][(int) Column.PhoneNumber].ToString(),
                                        Extension = parentTable.Rows[i][(int) Column.PhoneExtension].ToString(),
                                        UniqueId = new Guid(parentTable.Rows[i][(int) Column.PhoneUniqueId].ToString()),
                                        IsDefault = Convert.ToInt32(parentTable.Rows[i][(int) Column.PhoneIsDefault].ToString()) == 1
                                    }
                            });

                        // Updating the tracker only when a row is added is what makes the
                        // following rows for the same location skip.
                        currentLocationId = locationId;
                    }
                }

                return Locations;
            }
            catch (Exception e)
            {
                // One bad row makes the whole call return null, though Locations still holds the
                // rows added before the failure.
                Config.Log.LogError("ThunderExportLocation Exception in GetData()");
                Config.Log.LogError(e);
                ++ErrorCount;

                return null;
            }
        }
    }
}
