/*
 * Turns the sales-event rows from GetWinPrismData into ExportSalesEvent objects. Each event holds
 * a price modification, a location selection and items keyed by SKU, and each item holds its
 * locations. Rows are grouped by comparing each id with the previous row's, so an event's rows
 * must be contiguous, and inside an event each item's rows must be too. The event fields, price
 * modification and selected location come only from the event's first row. Any conversion failure
 * is logged, counted in ErrorCount and makes GetData return null.
 */
using System;
using System.Collections.Generic;
using WELTEREN.IntegrationService.Contract;

namespace WELTEREN.WPServer.Standard
{
    class ThunderExportSaleEvent : ThunderExportBase
    {
        /// <summary>
        /// Each member's ordinal is the column index it reads, so the order must follow the
        /// exported columns. For instance, SalesEventId is 8.
        /// </summary>
        private enum Column
        {
            Name,
            Start,
            End,
            IsPosSource,
            IsAutogen,
            IsMembershipSale,
            IsWebPrism,
            IsDelete,
            SalesEventId,
            ChangeDirection,
            FixedChange,
            PercentChange,
            RoundingDirectionId,
            RoundingTarget,
            UsesFixedEnding,
            SelectedLocationId,
            Sku,
            IsActiveItem,
            WasAutoAddedItem,
            LocationId,
            IsActiveLocation,
            WasAutoAddedLocation,
            OverridePrice,
        }

        /// <summary>
        /// Holds the result of the latest GetData call. It is replaced on each call that finds rows
        /// and stays partly filled if a row throws.
        /// </summary>
        public List<ExportSalesEvent> SalesEvents;

        public ThunderExportSaleEvent(ThunderConfigPos config)
            : base(config)
        {
        }
        public override object GetData()
        {
            var dt = GetWinPrismData(ThunderExportType.SalesEvent);
            if (dt == null || dt.Rows.Count == 0)
                return null;

            SalesEvents = new List<ExportSalesEvent>();

            // curr starts at 0, so a first row whose SalesEventId is 0 opens no event. eventIndex
            // then stays -1, and the item step throws into the catch.
            int curr = 0;
            int eventIndex = -1;

            // saleItem and saleLoc hold the previous row's SKU and location id. itemIndex and
            // locationIndex point at the current event's last item and the current item's last
            // location.
            int saleItem = 0;
            int itemIndex = -1;

            int saleLoc = 0;
            int locationIndex = -1;

            try
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int newCurr = Convert.ToInt32(dt.Rows[i][(int) Column.SalesEventId].ToString());
                    if (newCurr != curr)
                    {
                        // UniqueId is the SalesEventId text itself, not a separate key column.
                        SalesEvents.Add(new ExportSalesEvent
                        {
                            Name = dt.Rows[i][(int)Column.Name].ToString(),
                            Start = Convert.ToDateTime(dt.Rows[i][(int)Column.Start].ToString()),
                            End = Convert.ToDateTime(dt.Rows[i][(int)Column.End].ToString()),
                            IsPosSource = Convert.ToInt32(dt.Rows[i][(int) Column.IsPosSource].ToString()) == 1,
                            IsAutogen = Convert.ToInt32(dt.Rows[i][(int) Column.IsAutogen].ToString()) == 1,
                            IsMembershipSale = Convert.ToInt32(dt.Rows[i][(int) Column.IsMembershipSale].ToString()) == 1,
                            IsWebPrism = Convert.ToInt32(dt.Rows[i][(int)Column.IsWebPrism].ToString()) == 1,
                            IsDelete = Convert.ToInt32(dt.Rows[i][(int)Column.IsDelete].ToString()) == 1,
                            UniqueId = dt.Rows[i][(int) Column.SalesEventId].ToString(),
                            PriceModification = new ExportPriceModification
                            {
                                ChangeDirection = Convert.ToInt32(dt.Rows[i][(int) Column.ChangeDirection].ToString()),
                                FixedChange = Convert.ToDecimal(dt.Rows[i][(int) Column.FixedChange].ToString()),
                                PercentChange = Convert.ToDecimal(dt.Rows[i][(int) Column.PercentChange].ToString()),
                                RoundingDirectionId =
                                    Convert.ToInt32(dt.Rows[i][(int) Column.RoundingDirectionId].ToString()),
                                RoundingTarget = Convert.ToDecimal(dt.Rows[i][(int) Column.RoundingTarget].ToString()),
                                UsesFixedEnding = Convert.ToInt32(dt.Rows[i][(int) Column.UsesFixedEnding].ToString()) == 1
                            }
                        });
                        curr = newCurr;
                        // eventIndex++ keeps eventIndex equal to SalesEvents.Count - 1, because
                        // events are only added here.
                        eventIndex++;
                        itemIndex = -1;

                        // Only this first row's SelectedLocationId is recorded, so each event's
                        // LocationSelectionLocations holds exactly one entry.
                        SalesEvents[eventIndex].LocationSelection = new ExportLocationSelection();
                        SalesEvents[eventIndex].LocationSelection.LocationSelectionLocations.Add(
                            new ExportLocationSelectionLocation
                            {
                                LocationId = Convert.ToInt32(dt.Rows[i][(int) Column.SelectedLocationId].ToString())
                            });
                    }

                    int newSaleItem = Convert.ToInt32(dt.Rows[i][(int)Column.Sku].ToString());
                    // itemIndex is -1 right after a new event, which forces the first item even
                    // when its SKU equals the previous event's last SKU.
                    if (itemIndex == -1 || newSaleItem != saleItem)
                    {
                        // The item's flags come from the row that opens it. Later rows with the
                        // same SKU do not change them.
                        SalesEvents[eventIndex].SalesEventItems.Add(
                            new ExportSalesEventItem
                            {
                                Sku = Convert.ToInt32(dt.Rows[i][(int) Column.Sku].ToString()),
                                IsActive = Convert.ToInt32(dt.Rows[i][(int) Column.IsActiveItem].ToString()) == 1,
                                WasAutoAdded = Convert.ToInt32(dt.Rows[i][(int) Column.WasAutoAddedItem].ToString()) == 1
                            });
                        saleItem = newSaleItem;
                        itemIndex++;
                        // locationIndex resets to -1, so the new item's first location is added
                        // even when its id equals saleLoc.
                        locationIndex = -1;
                    }

                    // Example: rows (event 5, SKU 10, loc 1), (5, 10, 2), (5, 10, 2) and (5, 11,
                    // 2) give event 5 with item 10 holding locations 1 and 2, and item 11 holding
                    // location 2.
                    int newSaleLoc = Convert.ToInt32(dt.Rows[i][(int)Column.LocationId].ToString());
                    if (newSaleItem != saleItem) continue;
                    {
                        // A location is added when the item is new (locationIndex == -1) or the
                        // location id changes. Consecutive duplicate rows collapse into one.
                        if (locationIndex == -1 || newSaleLoc != saleLoc)
                        {
                            // OverridePrice is read with Convert.ToDecimal, so an empty or DBNull
                            // cell throws and ends the export.
                            SalesEvents[eventIndex].SalesEventItems[itemIndex].SalesEventItemLocations.Add(
                                new ExportSalesEventItemLocation
                                {
                                    LocationId = Convert.ToInt32(dt.Rows[i][(int) Column.LocationId].ToString()),
                                    IsActive = Convert.ToInt32(dt.Rows[i][(int) Column.IsActiveLocation].ToString()) == 1,
                                    WasAutoAdded =
                                        Convert.ToInt32(dt.Rows[i][(int) Column.WasAutoAddedLocation].ToString()) == 1,
                                    OverridePrice =
                                        Convert.ToDecimal(dt.Rows[i][(int) Column.OverridePrice].ToString())
                                });
                            saleLoc = newSaleLoc;
                            locationIndex++;
                        }
                    }
                }
                // The returned list is the same object stored in the SalesEvents field.
                return SalesEvents;
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportSaleEvent Exception in GetPosUpdateData()");  
                Config.Log.LogError(e);
                // ErrorCount rises once per failed call, since the first exception ends the loop.
                ErrorCount++;
                return null;
            }
        }
    }
}
