using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// An enrollment term of a campus, with the locations that sell for it and its rental periods.
    /// </summary>
    public class Term
    {
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CampusUniqueId { get; set; }
        public List<TermLocation> TermLocations { get; set; }
        public List<TermRentalPeriod> TermRentalPeriods { get; set; }
        public bool IsDelete { get; set; }
    }
}
