/*
 * Sends every Sales_Event as a SalesEvent DTO carrying its price rule and its event items at the
 * filtered location. ExportAll reads all events, whatever their location. ExportChanges follows
 * this location's sales-event updates, emits a delete marker or the current event, and drops live
 * updates whose event is gone. Items are eager-loaded through LoadOptions and filtered by location
 * in memory by Map.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the sales events with their price change and their items at the filtered location.
    /// </summary>
    public class SaleEventExport
    {
        private readonly PosUpdateFilters _filters;

        public SaleEventExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<SalesEvent> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // ToList runs the query, items included, before the using block disposes the
                // context; Map then runs in memory.
                return db.Sales_Events.OrderBy(e => e.SalesEventID).ToList().Select(Map).ToList();
            }
        }

        /// <summary>
        /// Events changed (type 10, Code the SalesEventID); a deleted one is sent by its id.
        /// </summary>
        public List<SalesEvent> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // A delete's UniqueId is Code written as a decimal string, the same form Map gives
                // SalesEventID, so 42 becomes "42".
                return db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.SalesEvent)
                    .GroupJoin(db.Sales_Events, u => u.Code, e => e.SalesEventID, (u, e) => new { u, e = e.FirstOrDefault() })
                    .ToList()
                    .Select(a => a.u.fDelete == 1
                        ? new SalesEvent { IsDelete = true, UniqueId = a.u.Code.ToString(), Name = "" }
                        : a.e == null ? null : Map(a.e))
                    .Where(x => x != null)
                    .ToList();
            }
        }

        /// <summary>
        /// Object tracking is off, which disables deferred loading. Without this LoadWith every
        /// Sales_Event_Items set would be empty and no items would be exported.
        /// </summary>
        private static DataLoadOptions LoadOptions()
        {
            var load = new DataLoadOptions();
            load.LoadWith<Sales_Event>(o => o.Sales_Event_Items);
            return load;
        }

        /// <summary>
        /// This is an instance method because it reads _filters.LocationId. An event with no items
        /// at this location is still sent, with an empty item list.
        /// </summary>
        private SalesEvent Map(Sales_Event e)
        {
            // One id string is shared by the event, its PriceModification and each of its item
            // locations, which links the three parts to one another.
            var uniqueId = e.SalesEventID.ToString();
            return new SalesEvent
            {
                Name = (e.Description ?? "").Trim(),
                Start = e.StartDate,
                End = e.EndDate,
                IsPosSource = e.fPosSource == 1,
                IsAutogen = e.fAutoGen == 1,
                IsMembershipSale = e.fMembership == 1,
                IsWebPrism = e.fWebPrism == 1,
                UniqueId = uniqueId,
                PriceModification = new PriceModification
                {
                    ForeignUniqueId = uniqueId,
                    ChangeDirection = e.ChangeDirection,
                    FixedChange = e.FixedChange,
                    PercentChange = e.PercentChange,
                    RoundingDirection = e.RoundingDirectionID,
                    RoundingTarget = e.RoundingTarget,
                    UsesFixedEnding = e.fFixedEnding == 1
                },
                SalesEventItemLocations = e.Sales_Event_Items
                    .Where(i => i.LocationID == _filters.LocationId)
                    .Select(i => new SalesEventItemLocation
                    {
                        SalesEventUniqueId = uniqueId,
                        Sku = i.SKU,
                        LocationId = i.LocationID,
                        IsActive = i.fActive == 1,
                        WasAutoAdded = i.fAutoAdded == 1,
                        OverridePrice = i.OverridePrice
                    }).ToList()
            };
        }
    }
}
