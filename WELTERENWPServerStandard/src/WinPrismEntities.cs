/*
 * Provides the Entity Framework context for the Prism database, built from compiled model metadata
 * rather than from Code First. It points its connection at either the POS server or the main
 * server, as chosen by the caller. Each DbSet property exposes one table or view of that model for
 * LINQ queries.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace WELTEREN.WPServer.Standard
{
    public class WinPrismEntities : DbContext
    {
        /// <summary>
        /// The base string names the embedded conceptual, storage and mapping resources but gives
        /// an empty provider connection string. The body then sets the real connection string
        /// before any query can run. Server.Pos selects the POS string, and every other Server
        /// value falls through to the main one.
        /// </summary>
        public WinPrismEntities(ThunderConnection db, ThunderConnection.Server server)
            : base("metadata=res://*/WinPrismModel.csdl|res://*/WinPrismModel.ssdl|res://*/WinPrismModel.msl;provider=System.Data.SqlClient;provider connection string=\"\"")
        {
            base.Database.Connection.ConnectionString = server == ThunderConnection.Server.Pos
                ? db.GetConnectionStringPOS(ThunderConnection.Database.Prism)
                : db.GetConnectionStringMain(ThunderConnection.Database.Prism);
        }

        /// <summary>
        /// Because model metadata is supplied, EF builds the model from that metadata and does not
        /// call this method. If it is ever called, the exception stops EF from inferring a model
        /// from the entity classes instead.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// DbContext fills these public settable DbSet properties itself when the context is
        /// constructed, so they can be used without being assigned.
        /// </summary>
        public DbSet<Pos_Update> Pos_Update { get; set; }
        public DbSet<Location> Locations { get; set; }
        public DbSet<Store_Information_Table> Store_Information_Table { get; set; }
        public DbSet<ThunderPosTenderCodesVW> ThunderPosTenderCodesVW { get; set; }
        public DbSet<ThunderTenderCodesVW> ThunderTenderCodesVW { get; set; }
        public DbSet<POS_Receipt_Footer> POS_Receipt_Footer { get; set; }
        public DbSet<POS_Receipt_Header> POS_Receipt_Header { get; set; }
        public DbSet<ThunderReceiptVW> ThunderReceiptVW { get; set; }
        public DbSet<ThunderReceiptTemplateVW> ThunderReceiptTemplateVW { get; set; }
        public DbSet<ThunderRegisterTemplateVW> ThunderRegisterTemplateVW { get; set; }
        public DbSet<ThunderRegisterVW> ThunderRegisterVW { get; set; }
        public DbSet<POS_Receipt_Insert_Prompts> POS_Receipt_Insert_Prompts { get; set; }

        public DbSet<ThunderAgreementDigitalInstructionsVW> ThunderAgreementDigitalInstructionsVW { get; set; }
        public DbSet<ThunderAgreementWarrantyVW> ThunderAgreementWarrantyVW { get; set; }

        public DbSet<ThunderTenderCodeTemplateVW> ThunderTenderCodeTemplateVW { get; set; }

        public DbSet<ThunderCashierRoleVW> ThunderCashierRoleVW { get; set; }

        public DbSet<ThunderCashierVW> ThunderCashierVW { get; set; }

        public DbSet<ThunderCashierLocationVW> ThunderCashierLocationVW { get; set; }

        public DbSet<Acct_Memb_Setup> Acct_Memb_Setup { get; set; }

        public DbSet<ThunderMembershipAccountDCCVW> ThunderMembershipAccountDCCVW { get; set; }

        public DbSet<ThunderMembershipTierDetailVW> ThunderMembershipTierDetailVW { get; set; }

        public DbSet<ThunderMembershipTierVW> ThunderMembershipTierVW { get; set; }

        public DbSet<Discount_Codes_Location> Discount_Codes_Location { get; set; }

        public DbSet<ThunderAccountDCCVW> ThunderAccountDCCVW { get; set; }

        public DbSet<ThunderAccountVW> ThunderAccountVW { get; set; }

        public DbSet<ThunderMembershipAccountVW> ThunderMembershipAccountVW { get; set; }

        public DbSet<SystemParameters> SystemParameters { get; set; }

        public DbSet<Inventory_NonMerch> Inventory_NonMerch { get; set; }
    }
}
