/*
 * Builds the tender-code list exported to one point-of-sale and defines the row classes for the
 * database views behind it and related exports. ThunderExportTender.GetData opens a context on the
 * main server and picks either every tender code for Config.PosId or only those with a matching
 * type-20 update. It then maps each row, with its per-POS settings and receipt templates, into
 * ExportTender objects. The other classes are property bags whose constructors seed their
 * navigation collections with empty HashSets. Their flag columns, held as int or byte, become
 * booleans by comparison with 1.
 */
namespace WELTEREN.WPServer.Standard
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   /// <summary>
   /// Export step for tender codes; its result is a List&lt;ExportTender&gt; returned as object, or
   /// null.
   /// </summary>
   public class ThunderExportTender : ThunderExportBase
   {
      public ThunderExportTender(ThunderConfigPos config)
         : base(config) { }

      /// <summary>
      /// Returns null in three cases: the context's pos-tender set is null, the selected query
      /// finds no rows, or any exception occurs. Callers can tell a failure from the other cases
      /// only through ErrorCount.
      /// </summary>
      public override object GetData()
      {
         try
         {
            // The whole list, nested lists included, is built inside this block, so every query
            // and navigation read runs while the context is still open.
            using (var ctx = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
            {
               if (ctx.ThunderPosTenderCodesVW == null)
                  // nothing to send
                  return null;

               IQueryable<ThunderTenderCodesVW> tenderCodes;
               // Any waiting update of type 100, 208 or 10000 forces a full export of every tender
               // code for this POS. For example, waiting types {20, 208} give the full list, while
               // {20} alone gives only the tender codes that have a type-20 update whose Code
               // equals their TenderCodeID.
               if (!Config.PosUpdatesWaiting.Any(posUpdateRow => posUpdateRow.Type == 100 || posUpdateRow.Type == 208 || posUpdateRow.Type == 10000))
               {
                  tenderCodes = (from tenderCodeRow in ctx.ThunderTenderCodesVW
                                 where tenderCodeRow.PosId == this.Config.PosId
                                       && tenderCodeRow.Pos_Update.Any(posUpdateRow => posUpdateRow.Type == 20 && posUpdateRow.Code == tenderCodeRow.TenderCodeID)
                                 select tenderCodeRow);
               }
               else
               {
                  tenderCodes = from tenderCodeRow in ctx.ThunderTenderCodesVW
                                where tenderCodeRow.PosId == Config.PosId
                                select tenderCodeRow;
               }
               // An empty selection returns null rather than an empty list, so a caller never
               // receives a list with no entries.
               if (!tenderCodes.Any())
                  // nothing to send
                  return null;

               List<ExportTender> d = new List<ExportTender>();
               foreach (ThunderTenderCodesVW tenderRow in tenderCodes)
               {
                  // Account is set only when fAcctRequired is 1. Convert.ToInt32 turns a null
                  // length into 0, so AcctMinLen null with AcctMaxLen 16 gives MinimumLength 0 and
                  // MaximumLength 16. Nullable flags such as IsCash are true only for a stored 1;
                  // null and every other value give false. PosTenders is filtered by PosId a
                  // second time, and each entry's ReceiptTemplates is null only when its template
                  // collection is null.
                  d.Add(new ExportTender
                           {
                              Name = tenderRow.Name,
                              UniqueId = tenderRow.UniqueId,
                              Account = tenderRow.fAcctRequired == 1
                                 ? new ExportTenderAccount
                                      {
                                         MinimumLength = Convert.ToInt32(tenderRow.AcctMinLen),
                                         MaximumLength = Convert.ToInt32(tenderRow.AcctMaxLen)
                                      }
                                 : null,
                              IsCash = tenderRow.IsCash == 1,
                              IsCheck = tenderRow.IsCheck == 1,
                              AllowAsRentalGuarantee = tenderRow.AllowAsRentalGuarantee == 1,
                              IsDelete = tenderRow.IsDelete == 1,
                              PosTenders = tenderRow.ThunderPosTenderCodesVW == null ? null
                                 : tenderRow.ThunderPosTenderCodesVW.Where(posTenderCodep => posTenderCodep.PosId == this.Config.PosId).Select(
                                    posTenderCode => new ExportPosTender
                                          {
                                            PosId = posTenderCode.PosId,
                                            TenderAuthorizationType = posTenderCode.TenderAuthorizationType,
                                            UniqueId = posTenderCode.UniqueId,
                                            IsTaxed = posTenderCode.IsTaxed == 1,
                                            IsDisabled = posTenderCode.IsDisabled == 1,
                                            RequiresDate = posTenderCode.RequiresDate == 1,
                                            RequiresCid = posTenderCode.RequiresCID == 1,
                                            RequiresAvs = posTenderCode.RequiresAvs == 1,
                                            RequiresSignature = posTenderCode.RequiresSignature == 1,
                                            RequiresAmountEntry = posTenderCode.RequiresAmountEntry == 1,
                                            OpensCashDrawer = posTenderCode.OpensCashDrawer == 1,
                                            AllowChangeDue = posTenderCode.AllowChangeDue == 1,
                                            MaxChangeDue = posTenderCode.MaxChangeDue,
                                            AuthorizationTimeout = posTenderCode.AuthorizationTimout,
                                            DisplayOrder = posTenderCode.DisplayOrder,
                                            RequiresMerchantReceipt = posTenderCode.RequiresMerchantReceipt == 1,
                                            ReceiptTemplates = posTenderCode.ThunderTenderCodeTemplateVW != null
                                                  ? posTenderCode.ThunderTenderCodeTemplateVW.Select(
                                                     templateRow => new ExportRegisterReceiptTemplate
                                                                   {
                                                                      TemplateType = templateRow.ReceiptTypeID,
                                                                      ReceiptUniqueId = templateRow.ReceiptUniqueId
                                                                   }).ToList()
                                                  : null
                                          }).ToList()
                           });
               }

               return d;
            }
         }
         catch (Exception e)
         {
            // The exception is logged and counted on the shared ErrorCount, then swallowed.
            Config.Log.LogError(e);
            ErrorCount++;
            return null;
         }
      }
   }

   /// <summary>
   /// Row linking a membership account (MemAcctId) to a DccId with a percent discount; IsActive is
   /// an int flag, not a bool.
   /// </summary>
   public class ThunderMembershipAccountDCCVW
   {
      public int MemAcctDCCID { get; set; }

      public int MemAcctId { get; set; }

      public int DccId { get; set; }

      public int? Filter { get; set; }

      public decimal PercentDiscount { get; set; }

      public int IsActive { get; set; }

      public virtual ThunderMembershipAccountVW ThunderMembershipAccountVW { get; set; }
   }

   public class ThunderMembershipAccountVW
   {
      /// <summary>
      /// Empty sets mean a newly built instance never has a null navigation collection.
      /// </summary>
      public ThunderMembershipAccountVW()
      {
         this.Pos_Update = new HashSet<Pos_Update>();
         this.ThunderMembershipAccountDCCVW = new HashSet<ThunderMembershipAccountDCCVW>();
      }

      public int MemAcctId { get; set; }

      public string Number { get; set; }

      public string Name { get; set; }

      public int IsActive { get; set; }

      public decimal? DefaultLimit { get; set; }

      public byte IsDelete { get; set; }

      public string Comment { get; set; }

      public string DiscountUniqueId { get; set; }

      public int? IsDccDiscountAboveCost { get; set; }

      public virtual ICollection<Pos_Update> Pos_Update { get; set; }
      public virtual ICollection<ThunderMembershipAccountDCCVW> ThunderMembershipAccountDCCVW { get; set; }
   }

   /// <summary>
   /// Dated detail row tying an AccountNumber to a membership tier via MemTierId; either date may
   /// be null.
   /// </summary>
   public class ThunderMembershipTierDetailVW
   {
      public int MemTierDtlId { get; set; }

      public int MemTierId { get; set; }

      public string AccountNumber { get; set; }

      public DateTime? StartDate { get; set; }

      public DateTime? EndDate { get; set; }

      public virtual ThunderMembershipTierVW ThunderMembershipTierVW { get; set; }
   }

   public class ThunderMembershipTierVW
   {
      public ThunderMembershipTierVW()
      {
         this.Pos_Update = new HashSet<Pos_Update>();
         this.ThunderMembershipTierDetailVW = new HashSet<ThunderMembershipTierDetailVW>();
      }

      public int MemTierId { get; set; }

      public string Code { get; set; }

      public string Name { get; set; }

      public int IsActive { get; set; }

      public virtual ICollection<Pos_Update> Pos_Update { get; set; }
      public virtual ICollection<ThunderMembershipTierDetailVW> ThunderMembershipTierDetailVW { get; set; }
   }

   /// <summary>
   /// Per-POS settings for one tender code; GetData reads these through
   /// ThunderTenderCodesVW.ThunderPosTenderCodesVW and keeps only rows whose PosId equals the
   /// configured POS.
   /// </summary>
   public class ThunderPosTenderCodesVW
   {
      public ThunderPosTenderCodesVW()
      {
         this.ThunderTenderCodeTemplateVW = new HashSet<ThunderTenderCodeTemplateVW>();
      }

      public int PosId { get; set; }

      public int TenderCodeId { get; set; }

      public int TenderAuthorizationType { get; set; }

      public string UniqueId { get; set; }

      public int IsTaxed { get; set; }

      /// <summary>
      /// Flags are mixed byte, byte? and int types; the export compares each with 1, so a null
      /// byte? flag reads as false.
      /// </summary>
      public byte IsDisabled { get; set; }

      public byte? RequiresDate { get; set; }

      public byte? RequiresCID { get; set; }

      public byte RequiresAvs { get; set; }

      public byte? RequiresSignature { get; set; }

      public byte RequiresAmountEntry { get; set; }

      public byte OpensCashDrawer { get; set; }

      public byte AllowChangeDue { get; set; }

      public decimal MaxChangeDue { get; set; }

      /// <summary>
      /// Copied as it stands into ExportPosTender.AuthorizationTimeout.
      /// </summary>
      public int AuthorizationTimout { get; set; }

      public int? DisplayOrder { get; set; }

      public int RequiresMerchantReceipt { get; set; }

      /// <summary>
      /// Same column name as ThunderTenderCodeTemplateVW.TenderCodeLocId, whose rows come back
      /// through ThunderTenderCodeTemplateVW below.
      /// </summary>
      public int TenderCodeLocId { get; set; }

      public virtual ThunderTenderCodesVW ThunderTenderCodesVW { get; set; }
      public virtual ICollection<ThunderTenderCodeTemplateVW> ThunderTenderCodeTemplateVW { get; set; }
   }

   /// <summary>
   /// One detail line of a receipt template; Justification and ReceiptDetailType may be null, and
   /// fincluded is a nullable byte flag.
   /// </summary>
   public class ThunderReceiptTemplateVW
   {
      public int Id { get; set; }

      public int ReceiptTemplateID { get; set; }

      public int? ReceiptDetailType { get; set; }

      public string ReceiptDetailName { get; set; }

      public int? Justification { get; set; }

      public string Text { get; set; }

      public int GiftReceiptOption { get; set; }

      public int ReceiptTypeID { get; set; }

      public int? WinPrismOptionID { get; set; }

      public string WinPrismDetailType { get; set; }

      public string JustificationName { get; set; }

      public byte? fincluded { get; set; }

      public virtual ThunderReceiptVW ThunderReceiptVW { get; set; }
   }

   public class ThunderReceiptVW
   {
      /// <summary>
      /// All five navigation collections start empty, so code may add to them without null checks.
      /// </summary>
      public ThunderReceiptVW()
      {
         this.Pos_Update = new HashSet<Pos_Update>();
         this.POS_Receipt_Header = new HashSet<POS_Receipt_Header>();
         this.POS_Receipt_Footer = new HashSet<POS_Receipt_Footer>();
         this.ThunderReceiptTemplateVW = new HashSet<ThunderReceiptTemplateVW>();
         this.POS_Receipt_Insert_Prompts = new HashSet<POS_Receipt_Insert_Prompts>();
      }

      public int ReceiptTemplateID { get; set; }

      public int ReceiptTypeId { get; set; }

      public string Name { get; set; }

      public int ReceiptType { get; set; }

      public string UniqueId { get; set; }

      public byte IsDelete { get; set; }

      public int HasGiftVersion { get; set; }

      public int? ReceiptTemplateType { get; set; }

      public virtual ICollection<Pos_Update> Pos_Update { get; set; }
      public virtual ICollection<POS_Receipt_Header> POS_Receipt_Header { get; set; }
      public virtual ICollection<POS_Receipt_Footer> POS_Receipt_Footer { get; set; }
      public virtual ICollection<ThunderReceiptTemplateVW> ThunderReceiptTemplateVW { get; set; }
      public virtual ICollection<POS_Receipt_Insert_Prompts> POS_Receipt_Insert_Prompts { get; set; }
   }

   /// <summary>
   /// Maps a register to a receipt template per ReceiptTypeID, carrying the template's
   /// ReceiptUniqueID.
   /// </summary>
   public class ThunderRegisterTemplateVW
   {
      public int RegisterID { get; set; }

      public int ReceiptTypeID { get; set; }

      public int ReceiptTemplateID { get; set; }

      public string ReceiptUniqueID { get; set; }

      public virtual ThunderRegisterVW ThunderRegisterVW { get; set; }
   }

   /// <summary>
   /// Register row; fActive and fFailSafe are byte flags, and the two DateTime fields are
   /// non-nullable.
   /// </summary>
   public class ThunderRegisterVW
   {
      public ThunderRegisterVW()
      {
         this.Pos_Update = new HashSet<Pos_Update>();
         this.ThunderRegisterTemplateVW = new HashSet<ThunderRegisterTemplateVW>();
      }

      public int RegisterID { get; set; }

      public string UniqueId { get; set; }

      public int RegTypeID { get; set; }

      public int POSID { get; set; }

      public int GroupingID { get; set; }

      public string RegisterName { get; set; }

      public string RegisterDescr { get; set; }

      public byte fActive { get; set; }

      public string TerminalId { get; set; }

      public int? KeyboardMappingGroup { get; set; }

      public string ReceiptKey { get; set; }

      public byte fFailSafe { get; set; }

      public DateTime LastUpdateCycle { get; set; }

      public DateTime LastARUpdateCycle { get; set; }

      public virtual ICollection<Pos_Update> Pos_Update { get; set; }
      public virtual ICollection<ThunderRegisterTemplateVW> ThunderRegisterTemplateVW { get; set; }
   }

   /// <summary>
   /// Tender code row read by GetData; PosId is filtered on directly in both queries, and
   /// Pos_Update supplies the type-20 rows used for the change-only selection.
   /// </summary>
   public class ThunderTenderCodesVW
   {
      public ThunderTenderCodesVW()
      {
         this.ThunderPosTenderCodesVW = new HashSet<ThunderPosTenderCodesVW>();
         this.Pos_Update = new HashSet<Pos_Update>();
      }

      public int TenderCodeID { get; set; }

      public string Name { get; set; }

      public string UniqueId { get; set; }

      /// <summary>
      /// Only the value 1 makes GetData build an Account; any other value leaves it null.
      /// </summary>
      public byte fAcctRequired { get; set; }

      /// <summary>
      /// Nullable lengths; a null becomes 0 in the exported account limits.
      /// </summary>
      public int? AcctMinLen { get; set; }

      public int? AcctMaxLen { get; set; }

      /// <summary>
      /// A null IsCash, IsCheck or AllowAsRentalGuarantee exports as false.
      /// </summary>
      public int? IsCash { get; set; }

      public int? IsCheck { get; set; }

      public int? AllowAsRentalGuarantee { get; set; }

      public int PosId { get; set; }

      public byte IsDelete { get; set; }

      public virtual ICollection<ThunderPosTenderCodesVW> ThunderPosTenderCodesVW { get; set; }
      public virtual ICollection<Pos_Update> Pos_Update { get; set; }
   }

   /// <summary>
   /// Receipt template reference for a per-POS tender; ReceiptTypeID may be null and is copied into
   /// TemplateType.
   /// </summary>
   public class ThunderTenderCodeTemplateVW
   {
      public int TenderCodeLocId { get; set; }

      public int? ReceiptTypeID { get; set; }

      public string ReceiptUniqueId { get; set; }

      public Guid Id { get; set; }

      public virtual ThunderPosTenderCodesVW ThunderPosTenderCodesVW { get; set; }
   }
}
