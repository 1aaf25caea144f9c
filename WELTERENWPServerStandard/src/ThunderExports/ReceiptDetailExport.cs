/*
 * Builds one flat, ordered list of receipt detail rows for each requested receipt template, read
 * through the Prism data context. Each id is parsed into a template id and a gift flag. Sections
 * are then appended in a fixed order: insert prompts, sale-page settings closed by a ContainerEnd
 * row, an optional blank line, header lines, the template's own detail rows, and footer lines. A
 * per-id position counter numbers the rows across all sections, so the order of these steps is the
 * order in which the rows come out. MapJustification and the private ReceiptDetailType enum supply
 * the codes written to each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class ReceiptDetailExport
    {
        /// <summary>
        /// Only Connection is read from these filters here.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public ReceiptDetailExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// Returns the rows for all ids in one list, in the order the ids are given. Each row
        /// carries its id in ReceiptTemplateUniqueId so callers can group the rows again. An empty
        /// list of ids gives an empty list.
        /// </summary>
        public List<Dto.ReceiptDetail> ExportAll(List<string> uniqueIds)
        {
            var resultItems = new List<Dto.ReceiptDetail>();
            // One data context serves every id and is disposed once the loop ends, before the list
            // is returned.
            using (var dx = new PrismDataContext(this._filters.Connection))
            {
                // The rows are only read, so LINQ to SQL change tracking is switched off.
                dx.ObjectTrackingEnabled = false;
                // Ids are handled one after another and their rows are appended to the same result
                // list, so a duplicate id adds its rows a second time.
                foreach (var uniqueId in uniqueIds)
                {
                    // An id ending in "G" asks for the gift-receipt version of the template. For
                    // example, "12G" gives template 12 with isGiftReceipt true, while "12" gives
                    // template 12 with it false. A remainder that is not an integer makes
                    // int.Parse throw.
                    var isGiftReceipt = uniqueId.EndsWith("G");
                    var receiptTemplateId = int.Parse(isGiftReceipt ? uniqueId.Remove(uniqueId.LastIndexOf("G")) : uniqueId);
                    // Positions restart at 0 for every id and grow by one for each row added,
                    // across every section below.
                    var index = 0;
                    // detailQuery stays an unexecuted query. Each Any, Where and FirstOrDefault
                    // below runs it again against the view with its own extra filter.
                    var detailQuery = dx.ThunderReceiptTemplateVWs.Where(t => t.ReceiptTemplateID == receiptTemplateId);
                    // Prompt rows come from the separate prompts table, but only when the
                    // template's view rows include at least one InsertPrompt row.
                    if (detailQuery.Any(r => r.ReceiptDetailType == (int)ReceiptDetailType.InsertPrompt))
                    {
                        var promptRows = dx.POS_Receipt_Insert_Prompts.Where(p => p.ReceiptTemplateID == receiptTemplateId);
                        foreach (var promptRow in promptRows)
                        {
                            // A null prompt text is treated as empty, and empty text becomes the
                            // default "Insert Document". Text made only of spaces passes the
                            // length test and ends up as an empty string after Trim.
                            var promptText = promptRow.PromptText ?? "";
                            resultItems.Add(new Dto.ReceiptDetail
                            {
                                DetailType = (int)ReceiptDetailType.InsertPrompt,
                                Justification = 0,
                                Text = promptText.Length > 0 ? promptText.Trim() : "Insert Document",
                                Positiion = index++,
                                ReceiptTemplateUniqueId = uniqueId
                            });
                        }
                    }

                    // Collects the sale-page settings rows. ToList runs the query once, so the Any
                    // check and the loop below work on the same rows.
                    var rentalAgreementDetails = detailQuery.Where(r => r.ReceiptDetailType == (int)ReceiptDetailType.SalePageContainer
                            || r.ReceiptDetailType == (int)ReceiptDetailType.SalePageLinesToSkip
                            || r.ReceiptDetailType == (int)ReceiptDetailType.SalePageLength
                            || r.ReceiptDetailType == (int)ReceiptDetailType.SalePageNumberLabel
                            || r.ReceiptDetailType == (int)ReceiptDetailType.SalePageNumberWhenOnePage
                            || r.ReceiptDetailType == (int)ReceiptDetailType.SalePageNumberWhenMultiPage
                            || r.ReceiptDetailType == (int)ReceiptDetailType.SalePageOfPageLabel).ToList();
                    if (rentalAgreementDetails.Any())
                    {
                        foreach (var rentalAgreementDetailRow in rentalAgreementDetails)
                        {
                            var rentalAgreementText = rentalAgreementDetailRow.Text.Trim();
                            switch (rentalAgreementDetailRow.ReceiptDetailType)
                            {
                                // Lines-to-skip and page-length values are normalised as integers.
                                // For example, " 05 " becomes "5" and empty text becomes "0".
                                // Non-numeric text makes Convert.ToInt32 throw.
                                case (int)ReceiptDetailType.SalePageLinesToSkip:
                                case (int)ReceiptDetailType.SalePageLength:
                                    rentalAgreementText = (rentalAgreementText.Length > 0 ? Convert.ToInt32(rentalAgreementText) : 0).ToString();
                                    break;
                            }

                            resultItems.Add(new Dto.ReceiptDetail
                            {
                                DetailType = (int)(rentalAgreementDetailRow.ReceiptDetailType ?? 0),
                                Justification = 0,
                                Text = rentalAgreementText,
                                Positiion = index++,
                                ReceiptTemplateUniqueId = uniqueId
                            });
                        }
                        // The sale-page rows are closed by one synthetic ContainerEnd row, added
                        // only when at least one such row exists. Stored SalePageContainerEnd rows
                        // are excluded from the detail rows below, so this is the only end marker
                        // for the block.
                        resultItems.Add(new Dto.ReceiptDetail
                        {
                            DetailType = (int)ReceiptDetailType.ContainerEnd,
                            Justification = 0,
                            Text = null,
                            Positiion = index++,
                            ReceiptTemplateUniqueId = uniqueId
                        });
                    }

                    // A LinesToSkip row is not copied itself. Its presence only adds one blank
                    // NewLine row (type 0), however many such rows exist and whatever their text
                    // is.
                    var thunderReceiptTemplateVW = detailQuery.FirstOrDefault(r => r.ReceiptDetailType == (int)ReceiptDetailType.LinesToSkip);
                    if (thunderReceiptTemplateVW != null)
                    {
                        resultItems.Add(new Dto.ReceiptDetail
                        {
                            DetailType = 0,
                            Justification = 0,
                            Text = null,
                            Positiion = index++,
                            ReceiptTemplateUniqueId = uniqueId
                        });
                    }

                    // Each header line becomes a Label row followed by a NewLine row, both with
                    // justification 1, and one extra NewLine closes the block. Two header lines
                    // therefore yield five rows. A template without header lines gets none of
                    // these rows, not even the closing NewLine.
                    var lines = dx.POS_Receipt_Headers.Where(h => h.ReceiptTemplateID == receiptTemplateId).ToList();
                    if (lines.Any())
                    {
                        foreach (var line in lines)
                        {
                            resultItems.Add(new Dto.ReceiptDetail
                            {
                                DetailType = (int)ReceiptDetailType.Label,
                                Justification = 1,
                                Text = line.Line.Trim(),
                                Positiion = index++,
                                ReceiptTemplateUniqueId = uniqueId
                            });
                            resultItems.Add(new Dto.ReceiptDetail
                            {
                                DetailType = (int)ReceiptDetailType.NewLine,
                                Justification = 1,
                                Text = null,
                                Positiion = index++,
                                ReceiptTemplateUniqueId = uniqueId
                            });
                        }
                        resultItems.Add(new Dto.ReceiptDetail
                        {
                            DetailType = (int)ReceiptDetailType.NewLine,
                            Justification = 1,
                            Text = null,
                            Positiion = index++,
                            ReceiptTemplateUniqueId = uniqueId
                        });
                    }

                    // Both branches keep the template rows except the types already emitted above
                    // and the Header and Footer markers. A gift receipt also keeps only the rows
                    // whose GiftReceiptOption equals 1.
                    IEnumerable<ThunderReceiptTemplateVW> resultRows;
                    if (isGiftReceipt)
                    {
                        resultRows = detailQuery.Where(detailRow => detailRow.GiftReceiptOption == 1 &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.InsertPrompt &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.LinesToSkip &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.Header &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.Footer &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageContainer &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageLinesToSkip &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageLength &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageNumberLabel &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageNumberWhenOnePage &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageNumberWhenMultiPage &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageOfPageLabel &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageContainerEnd).ToList();
                    }
                    else
                    {
                        resultRows = detailQuery.Where(detailRow => detailRow.ReceiptDetailType != (int)ReceiptDetailType.InsertPrompt &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.LinesToSkip &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.Header &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.Footer &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageContainer &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageLinesToSkip &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageLength &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageNumberLabel &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageNumberWhenOnePage &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageNumberWhenMultiPage &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageOfPageLabel &&
                                detailRow.ReceiptDetailType != (int)ReceiptDetailType.SalePageContainerEnd).ToList();
                    }

                    // The receipt details are currently divided between non-repeatable header/footer formatting rows and regular containers with repeatable rows. Since we don't (yet) have a way to process
                    // the containers independently of the surrounding formatting rows, we need to add some fake rows at the beginning and/or end of the page to indicate where the start and stop tags for 
                    // each container should go.

                    var containerStart = false;
                    // Marker rows are never written themselves. containerStart records whether a
                    // row has been written since the most recent LineStart or ContainerStart, and
                    // it starts as false for each id.
                    foreach (var detailRow in resultRows)
                    {
                        switch (detailRow.ReceiptDetailType)
                        {
                            // ContainerStop markers are dropped without changing the flag.
                            case (int)ReceiptDetailType.ContainerStop:
                                continue;
                            // LineStart and ContainerStart only reset the flag.
                            case (int)ReceiptDetailType.LineStart:
                            case (int)ReceiptDetailType.ContainerStart:
                                containerStart = false;
                                continue;
                            // A LineStop adds a blank NewLine row only if something was written
                            // since the last start marker, so an empty line produces nothing. For
                            // example, LineStart, ItemQty, LineStop gives ItemQty then NewLine,
                            // while LineStart, LineStop gives no row.
                            case (int)ReceiptDetailType.LineStop:
                                if (containerStart)
                                {
                                    resultItems.Add(new Dto.ReceiptDetail
                                    {
                                        DetailType = 0,
                                        Justification = 0,
                                        Text = null,
                                        Positiion = index++,
                                        ReceiptTemplateUniqueId = uniqueId
                                    });
                                }
                                continue;
                        }

                        // Other rows are copied with their own type, with a null type becoming 0.
                        // Their justification is passed through MapJustification. Their text is
                        // trimmed, and empty text is stored as null.
                        resultItems.Add(new Dto.ReceiptDetail
                        {
                            DetailType = (int)(detailRow.ReceiptDetailType ?? 0),
                            Justification = detailRow.Justification != null ? this.MapJustification(detailRow.Justification.Value) : 0,
                            Text = detailRow.Text.Length > 0 ? detailRow.Text.Trim() : null,
                            Positiion = index++,
                            ReceiptTemplateUniqueId = uniqueId
                        });

                        containerStart = true;
                    }

                    // Footer lines are emitted like header lines, each as a Label row then a
                    // NewLine row, but with no extra closing NewLine after the last one.
                    var footers = dx.POS_Receipt_Footers.Where(f => f.ReceiptTemplateID == receiptTemplateId).ToList();
                    if (footers.Any())
                    {
                        foreach (var line in footers)
                        {
                            resultItems.Add(new Dto.ReceiptDetail
                            {
                                DetailType = (int)ReceiptDetailType.Label,
                                Justification = 1,
                                Text = line.Line.Trim(),
                                Positiion = index++,
                                ReceiptTemplateUniqueId = uniqueId
                            });
                            resultItems.Add(new Dto.ReceiptDetail
                            {
                                DetailType = (int)ReceiptDetailType.NewLine,
                                Justification = 1,
                                Text = null,
                                Positiion = index++,
                                ReceiptTemplateUniqueId = uniqueId
                            });
                        }
                    }
                }
            }
            return resultItems;
        }

        /// <summary>
        /// Swaps justification codes 1 and 2 between the view's numbering and the exported one, so
        /// 1 becomes 2 and 2 becomes 1. Any other value, such as 0 or 3, passes through unchanged.
        /// </summary>
        private int MapJustification(int p)
        {
            if (p == 1)
            {
                p = 2;
            }
            else if (p == 2)
            {
                p = 1;
            }
            return p;
        }

        /// <summary>
        /// These codes are compared with the view's ReceiptDetailType column and written to
        /// DetailType, so each value must equal the stored number. Detail rows whose type is not
        /// listed here are still copied through as plain integers.
        /// </summary>
        private enum ReceiptDetailType
        {
            NewLine = 0,
            Label = 1,
            LocationShortName = 2,
            LocationAddress = 3,
            LocationCityStateZip = 4,
            LocationPhone = 5,
            PageCut = 6,
            SaleName = 7,
            SaleStoreNumber = 8,
            SalePosNumber = 9,
            SaleCashier = 10,
            SaleCreateDate = 11,
            SaleNote = 12,
            HorizontalRule = 13,
            Indent = 14,
            ItemContainer = 15,
            ItemQty = 16,
            ContainerEnd = 17,
            ItemDescription = 18,
            ItemSku = 19,
            ItemCatIsbn = 20,
            ItemTaxIndicator = 21,
            ItemSaleIndicator = 22,
            ItemPrice = 23,
            ItemSalesEventContainer = 24,
            ItemSalesEventName = 25,
            ItemSalesEventAmount = 26,
            ItemDiscountContainer = 27,
            ItemDiscountAmount = 28,
            ItemDiscountName = 29,
            ItemRentalContainer = 30,
            ItemRentalXref = 31,
            ItemRentalNonReturnCost = 32,
            ItemRentalNonReturnFee = 33,
            ItemRentalDueDate = 34,
            ItemNote = 35,
            SaleDiscountContainer = 36,
            SaleDiscountName = 37,
            SaleDiscountAmount = 38,
            SaleSubtotal = 39,
            SaleTaxContainer = 40,
            TaxCode = 41,
            TaxCodeAmount = 42,
            SaleTaxTotal = 43,
            SolidLine = 44,
            SaleTotal = 45,
            SaleTenderContainer = 46,
            TenderName = 47,
            TenderAmount = 48,
            TenderDisplayDetail = 49,
            TenderDisplayDetailLabel = 50,
            TenderDisplayDetailLine = 51,
            TenderArTaxExemptLabel = 52,
            TenderArTaxExempt = 53,
            TenderArTaxExemptLine = 54,
            TenderArBalanceLabel = 55,
            TenderArBalance = 56,
            TenderArBalanceLine = 57,
            TenderAuthorizationCodeLabel = 58,
            TenderAuthorizationCode = 59,
            TenderAuthorizationCodeLine = 60,
            TenderAuthNotes = 61,
            SaleChangeDue = 62,
            SalePosSignature = 63,
            SaleNameBarcode = 64,
            JumpbookInstruction = 65,
            SalePostVoidedLine = 66,
            SalePostVoidedLabel = 67,
            SaleReprintedLine = 68,
            SaleReprintedLabel = 69,
            SaleSuspendedLine = 70,
            SaleSuspendedLabel = 71,
            InsertPrompt = 72,
            RentalAgreement = 73,
            RentalAgreementItem = 74,
            SaleCustomerContainer = 75,
            SaleCustomerId = 76,
            SaleCustomerName = 77,
            SaleCustomerEmail = 78,
            SaleRegisterDescription = 79,
            SalePosDescription = 80,
            SignatureContainer = 81,
            CreditCardName = 82,
            TaxExemptLabel = 83,
            SaleCustomerCreateDate = 84,
            SaleCustomerActiveDate = 85,
            SaleCustomerStudentAcctNum = 86,
            SaleCustomerAcctNum = 87,
            SaleCustomerSalutation = 88,
            SaleCustomerFirstName = 89,
            SaleCustomerLastName = 90,
            SaleCustomerAlias = 91,
            SaleCustomerAddrDesc = 92,
            SaleCustomerAddress = 93,
            SaleCustomerCity = 94,
            SaleCustomerState = 95,
            SaleCustomerZip = 96,
            SaleCustomerCountry = 97,
            SaleCustomerPhone1 = 98,
            SaleCustomerPhone2 = 99,
            SaleCustomerPhone3 = 100,
            SaleCustomerPhoneExt1 = 101,
            SaleCustomerPhoneExt2 = 102,
            SaleCustomerPhoneExt3 = 103,
            SaleAcctContainer = 104,
            SaleAcctName = 105,
            SaleAcctNumber = 106,
            SaleAcctTaxExemptNumber = 107,
            SaleAcctContact = 108,
            SaleAcctComment = 109,
            SaleAcctAddress = 110,
            SaleAcctCity = 111,
            SaleAcctState = 112,
            SaleAcctZip = 113,
            SaleAcctCountry = 114,
            SaleAcctPhone1 = 115,
            SaleAcctPhone2 = 116,
            SaleAcctPhone3 = 117,
            SaleAcctPhoneExt1 = 118,
            SaleAcctPhoneExt2 = 119,
            SaleAcctPhoneExt3 = 120,
            SaleAcctCommentLabel = 121,
            SaleDateofRequisitionLabel = 122,
            SaleDateofVoucherLabel = 123,
            SaleDateofChargeLabel = 124,
            SaleDateofRequisition = 125,
            SaleDateofVoucher = 126,
            SaleDateofCharge = 127,
            SaleCampusAccountBalance = 128,
            SalePageContainer = 129,
            SalePageLinesToSkip = 130,
            SalePageLength = 131,
            SalePageNumberLabel = 132,
            SalePageNumberWhenOnePage = 133,
            SalePageNumberWhenMultiPage = 134,
            SalePageOfPageLabel = 135,
            SalePaddingCharacter = 136,
            SalePageGap = 137,
            SalePageContainerEnd = 138,
            SaleNonMerchItemContainer = 139,
            SaleCancelledLine = 140,
            SaleCancelledLabel = 141,
            NonMerchItemContainer = 142,
            MembershipContainer = 143,
            MembershipSpent = 144,
            SaleAcctArBalance = 145,
            SaleCheckAccountNumber = 146,
            ItemDcc = 147,
            SerialWarranty = 155,
            SerialNumberLabel = 156,
            SerialNumber = 157,
            // Added by Prism to try to fit other data into the export data set
            Header = 10000,
            Footer = 10001,
            LinesToSkip = 10002,
            LineStart = 10003,
            LineStop = 10004,
            ContainerStart = 10005,
            ContainerStop = 10006,
        }
    }
}
