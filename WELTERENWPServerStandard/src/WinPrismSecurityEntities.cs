/*
 * Follows the same pattern for the PrismSecurity database: the named connection string is loaded
 * from configuration, then overwritten with the POS or main string chosen by server.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace WELTEREN.WPServer.Standard
{
    public class WinPrismSecurityEntities : DbContext
    {
        public WinPrismSecurityEntities(ThunderConnection db, ThunderConnection.Server server)
            : base("name=WinPrismSecurityEntities")
        {
            // Any Server value other than Pos selects the main server.
            base.Database.Connection.ConnectionString = server == ThunderConnection.Server.Pos
                ? db.GetConnectionStringPOS(ThunderConnection.Database.PrismSecurity)
                : db.GetConnectionStringMain(ThunderConnection.Database.PrismSecurity);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    }
}
