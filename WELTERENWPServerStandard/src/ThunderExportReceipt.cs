/*
 * Gathers receipt templates from database views and flattens each one into an ExportReceipt with
 * an ordered list of print details. GetData runs GetReceiptData twice over one shared list, gift
 * pass first, so every gift receipt comes before the regular ones. Each pass opens its own
 * WinPrismEntities context, filters templates by type and appends details in a fixed order: insert
 * prompts, the 129–135 block, leading blank lines, header, body items, footer. An exception is
 * logged through Config.Log and ends that pass, but receipts already added stay in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELTEREN.WPServer.Standard {
	public class ThunderExportReceipt : ThunderExportBase{

		public ThunderExportReceipt(ThunderConfigPos config):base(config) {
		}

		/// <summary>
		/// The list is returned as object. Entries appear in pass order: gift receipts first, then
		/// regular receipts.
		/// </summary>
		public override object GetData() {
			var receiptList = new List<ExportReceipt>();
			GetReceiptData(receiptList, true);
			GetReceiptData(receiptList, false);
			return receiptList;
		}

		/// <summary>
		/// The catch only logs, so a failure partway through a pass leaves the receipts from
		/// earlier rows in receiptList. The next pass still runs.
		/// </summary>
		private void GetReceiptData(ICollection<ExportReceipt> receiptList, bool gift) {
			try {
				using (var db = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main)) {
					if (db.ThunderReceiptVW == null) {
						return;
					}
					// When no waiting POS update has type 100 or 218, a template of type 13 is
					// kept only if it has its own Pos_Update of type 23 whose Code equals its
					// ReceiptTemplateID. When such an update is waiting, every type-13 template is
					// kept.
					var iQReceipts = (!Config.PosUpdatesWaiting.Any(posUpdateRow => posUpdateRow.Type==100 || posUpdateRow.Type == 218))
						? db.ThunderReceiptVW.Where(receiptRow => receiptRow.ReceiptTemplateType == 0 || receiptRow.ReceiptTemplateType == 1 || receiptRow.ReceiptTemplateType == 3 || receiptRow.ReceiptTemplateType == 4 || receiptRow.ReceiptTemplateType == 6 || receiptRow.ReceiptTemplateType == 10 || receiptRow.ReceiptTemplateType == 11 || receiptRow.ReceiptTemplateType == 12 || (receiptRow.ReceiptTemplateType == 13 && receiptRow.Pos_Update.Any(posUpdateRow => posUpdateRow.Type==23 && posUpdateRow.Code==receiptRow.ReceiptTemplateID)))
						: db.ThunderReceiptVW.Where(receiptRow => receiptRow.ReceiptTemplateType == 0 || receiptRow.ReceiptTemplateType == 1 || receiptRow.ReceiptTemplateType == 3 || receiptRow.ReceiptTemplateType == 4 || receiptRow.ReceiptTemplateType == 6 || receiptRow.ReceiptTemplateType == 10 || receiptRow.ReceiptTemplateType == 11 || receiptRow.ReceiptTemplateType == 12 || receiptRow.ReceiptTemplateType == 13);
					
					if (!iQReceipts.Any()) {
						return;
					}
					foreach (var receiptRow in iQReceipts) {
						// In the gift pass, templates with HasGiftVersion 0 produce nothing. The
						// suffixes below keep gift and regular Name and UniqueId distinct.
						if (gift && receiptRow.HasGiftVersion == 0) {
							continue;
						}
						var exportReceipt = new ExportReceipt {
							Name = gift ? receiptRow.Name + "_G" : receiptRow.Name,
							ReceiptType = (ReceiptTypes)receiptRow.ReceiptType,
							UniqueId = gift ? receiptRow.UniqueId + "G" : receiptRow.UniqueId,
							IsDelete = receiptRow.IsDelete == 1,
							ReceiptTemplateType = (ReceiptTemplateTypes)receiptRow.ReceiptTemplateType.Value,
							Details = null
						};

						exportReceipt.Details = new List<ExportReceiptDetail>();
						// Insert prompts are added only when the template contains a type-72
						// detail, and only prompts with fInsert 1. A prompt with null text falls
						// back to "Insert Document".
						if (receiptRow.ThunderReceiptTemplateVW.Any(mapRow => mapRow.ReceiptDetailType==72)) {
							exportReceipt.Details.AddRange(from promptRow in receiptRow.POS_Receipt_Insert_Prompts
															where promptRow.fInsert==1
															select new ExportReceiptDetail {
																DetailType = ReceiptDetailType.InsertPrompt,
																Justification = ReceiptJustification.Left,
																Text = promptRow.PromptText != null ? promptRow.PromptText.Trim() : "Insert Document"
															});
						}

						// Types 129–135 form one block. They are emitted in view order and closed
						// with a single ContainerEnd. The ContainerEnd is added only when at least
						// one such row exists.
						var details = receiptRow.ThunderReceiptTemplateVW.Where(detailRow => detailRow.ReceiptDetailType == 129 || detailRow.ReceiptDetailType == 130 || detailRow.ReceiptDetailType == 131 || detailRow.ReceiptDetailType == 132 || detailRow.ReceiptDetailType == 133 || detailRow.ReceiptDetailType == 134 || detailRow.ReceiptDetailType == 135).ToList();
						if (details.Any()) {
							foreach (var detailRow in details) {
								if (detailRow.ReceiptDetailType == 130 || detailRow.ReceiptDetailType == 131) {
									// For types 130 and 131, the text is normalized as an integer
									// and written back onto the row itself. For example, " 007 "
									// becomes "7" and an empty text becomes "0". Non-numeric text
									// throws, which ends the pass.
									detailRow.Text = (detailRow.Text.Length>0 ? Convert.ToInt32(detailRow.Text.Trim()) : 0).ToString();
								}
								exportReceipt.Details.Add(new ExportReceiptDetail {
									DetailType = (ReceiptDetailType)detailRow.ReceiptDetailType.Value,
									Justification = ReceiptJustification.Left,
									Text = detailRow.Text.Length > 0 ? detailRow.Text.Trim() : null
								});
							}
							exportReceipt.Details.Add(new ExportReceiptDetail {
								DetailType = ReceiptDetailType.ContainerEnd,
								Justification = ReceiptJustification.Left,
								Text = null
							});
						}
						// The first type-10002 row gives a count of leading blank lines. For
						// example, a Text of "3" adds three NewLine details.
						var newRowDetail = receiptRow.ThunderReceiptTemplateVW.FirstOrDefault(detailRow => detailRow.ReceiptDetailType == 10002);
						if (newRowDetail != null) {
							for (var i=0; i< Convert.ToInt32(newRowDetail.Text); i++) {
								exportReceipt.Details.Add(new ExportReceiptDetail {
									DetailType = ReceiptDetailType.NewLine,
									Justification = ReceiptJustification.Left,
									Text = null
								});
							}
						}
						// Each header line becomes a centered label followed by a NewLine. After
						// the header block, one extra NewLine separates it from the body.
						var receiptHeaderRow = receiptRow.POS_Receipt_Header.ToList();
						if (receiptHeaderRow.Any()) {
							foreach (var headerRow in receiptRow.POS_Receipt_Header) {
								exportReceipt.Details.Add(new ExportReceiptDetail {
									DetailType = ReceiptDetailType.Label,
									Justification = ReceiptJustification.Center,
									Text = headerRow.Line.Trim()
								});
								exportReceipt.Details.Add(new ExportReceiptDetail {
									DetailType = ReceiptDetailType.NewLine,
									Justification = ReceiptJustification.Center,
									Text = null
								});
							}
							exportReceipt.Details.Add(new ExportReceiptDetail {
								DetailType = ReceiptDetailType.NewLine,
								Justification = ReceiptJustification.Center,
								Text = null
							});
						}

						// Types handled elsewhere (72, 10002, 129–135) and types 10000, 10001 and
						// 138 are left out of the body. The gift pass also keeps only rows with
						// GiftReceiptOption 1.
						List<ThunderReceiptTemplateVW> items;
						if (gift) {
							items = receiptRow.ThunderReceiptTemplateVW.Where(detailRow => detailRow.GiftReceiptOption==1 && (detailRow.ReceiptDetailType != 72 && detailRow.ReceiptDetailType != 10002 && detailRow.ReceiptDetailType != 10000 && detailRow.ReceiptDetailType != 10001 && detailRow.ReceiptDetailType != 129 && detailRow.ReceiptDetailType != 130 && detailRow.ReceiptDetailType != 131 && detailRow.ReceiptDetailType != 132 && detailRow.ReceiptDetailType != 133 && detailRow.ReceiptDetailType != 134 && detailRow.ReceiptDetailType != 135 && detailRow.ReceiptDetailType != 138)).ToList();
						
						} else {
							items = receiptRow.ThunderReceiptTemplateVW.Where(detailRow => detailRow.ReceiptDetailType != 72 && detailRow.ReceiptDetailType != 10002 && detailRow.ReceiptDetailType != 10000 && detailRow.ReceiptDetailType != 10001 && detailRow.ReceiptDetailType != 129 && detailRow.ReceiptDetailType != 130 && detailRow.ReceiptDetailType != 131 && detailRow.ReceiptDetailType != 132 && detailRow.ReceiptDetailType != 133 && detailRow.ReceiptDetailType != 134 && detailRow.ReceiptDetailType != 135 && detailRow.ReceiptDetailType != 138).ToList();
						}
						// This flag records whether content has been emitted since the last 10003
						// or 10005 marker. It decides whether a 10004 marker produces a line
						// break.
						var newLine = false;
						foreach (var detailRow in items) {
							// This parameter is read again for every item. Single throws unless
							// exactly one type-171 row exists. When its value is below 8, detail
							// types 156 and 157 are dropped.
							var resetBaseWidth = Convert.ToInt32(db.SystemParameters.Single(paramRow => paramRow.ParamType==171).ParamValue);
							if (resetBaseWidth < 8 && (detailRow.ReceiptDetailType==156 || detailRow.ReceiptDetailType==157)) {
								continue;
							}
							switch (detailRow.ReceiptDetailType) {
								case 10006 : {
									continue;
								}
								case 10003 :
								case 10005 : {
									newLine = false;
									continue;
								}
								// A 10004 marker adds a NewLine only after content. For example,
								// content followed by 10004 gives a break, but 10003 followed by
								// 10004 gives nothing.
								case 10004 : {
									if (!newLine) {
										continue;
									}
									exportReceipt.Details.Add(new ExportReceiptDetail {
										DetailType = ReceiptDetailType.NewLine,
										Justification = ReceiptJustification.Left,
										Text = null
									});
									continue;
								}
							}

							// Any other type is copied with its own justification.
							// Justification.Value throws if the column is null. Empty text is
							// exported as null.
							exportReceipt.Details.Add(new ExportReceiptDetail {
								DetailType = (ReceiptDetailType)detailRow.ReceiptDetailType.Value,
								Justification = (ReceiptJustification)detailRow.Justification.Value,
								Text = detailRow.Text.Length > 0 ? detailRow.Text.Trim() : null
							});
							newLine = true;
						}

						// The footer mirrors the header: a centered label and a NewLine per line,
						// but with no extra trailing NewLine.
						var receiptFooterRow = receiptRow.POS_Receipt_Footer.ToList();
						if (receiptFooterRow.Any()) {
							foreach (var footerRow in receiptRow.POS_Receipt_Footer) {
								exportReceipt.Details.Add(new ExportReceiptDetail {
									DetailType = ReceiptDetailType.Label,
									Justification = ReceiptJustification.Center,
									Text = footerRow.Line.Trim()
								});
								exportReceipt.Details.Add(new ExportReceiptDetail {
									DetailType = ReceiptDetailType.NewLine,
									Justification = ReceiptJustification.Center,
									Text = null
								});
							}
						}
						// A receipt is added only after all of its details are built, so a row
						// that throws adds nothing.
						receiptList.Add(exportReceipt);
					}
				}
			} catch (Exception e) {
				Config.Log.LogError(e);
			}
		}
	}
}
