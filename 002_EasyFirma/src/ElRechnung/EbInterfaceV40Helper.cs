/*
 * Builds an electronic invoice object from a stored document and turns it into XML, either as a
 * file or as a string, or reads such XML back into an object. The central builder loads the
 * document through a data context and recalculates it. It then generates a report and copies
 * seller settings, customer data, line items, tax groups and the two discount or surcharge kinds
 * into the invoice. Finally it compares the computed gross total with the report's total. The file
 * and string writers both call that builder and differ only in where the serialized text goes and
 * in how they handle a failure.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EasyFirma.Dal;
using EasyFirma.Konfig;

#endregion

namespace EasyFirma.ElRechnung {
  #region

  #endregion

  internal class EbInterfaceV40Helper {
    /// <summary>
    /// Builds the invoice and serializes it to pFileName, replacing any existing file. Any failure,
    /// whether while building or while writing, is rethrown as a new exception whose message names
    /// the document and the path and which carries the original as its inner exception.
    /// </summary>
    internal static void WriteEbInterface(UserControls.ViewItems.DokumentViewItem pItem, string pFileName) {
      try {
        var invoice = MakeEbInterface_Invoice(pItem);

        var serializer = new XmlSerializer(typeof (InvoiceType));
        using (TextWriter writer = new StreamWriter(pFileName)) {
          serializer.Serialize(writer, invoice);
          writer.Close();
        }
      } catch (Exception ex) {
        var msg = string.Format("Fehlerhaftes Dokument: {0}\nPfad: {1}\n\n", pItem.Name, pFileName);
        throw new Exception(msg, ex);
      }
    }

    /// <summary>
    /// Same serialization as the file writer, but into memory, returning the XML text. On any
    /// failure it returns the exception's ToString() instead of throwing, so callers receive a
    /// string in every case.
    /// </summary>
    internal static string MakeEbInterfaceString(UserControls.ViewItems.DokumentViewItem pItem) {
      try {
        using (var memStream = new MemoryStream()) {
          var invoice = MakeEbInterface_Invoice(pItem);

          var serializer = new XmlSerializer(typeof (InvoiceType));
          TextWriter writer = new StreamWriter(memStream);
          serializer.Serialize(writer, invoice);
          // The stream is rewound so the reader starts at the first serialized byte rather than at
          // the end, where writing left it.
          memStream.Position = 0;
          var sr = new StreamReader(memStream);
          var ebXml = sr.ReadToEnd();
          writer.Close();

          return ebXml;
        }
      } catch (Exception ex) {
        return ex.ToString();
      }
    }

    /// <summary>
    /// Returns null when pItem is null or the document yields no report; otherwise returns a filled
    /// invoice even when the gross total check fails. pShowException only adds a message box on a
    /// total mismatch; the mismatch is logged either way.
    /// </summary>
    internal static InvoiceType MakeEbInterface_Invoice(UserControls.ViewItems.DokumentViewItem pItem
                                                      , bool pShowException = false) {
      InvoiceType invoice = null;

      if (pItem != null) {
        // The data context is disposed when the block ends, so every value the invoice needs is
        // read from the document and report inside it.
        using (var dal = new DalContainer()) {
          var dokument = pItem.GetDokument(dal);
          // Both recalculations run before GenerateReportDokument, so the report is generated from
          // the freshly calculated document.
          dokument.Calc();
          dokument.CalcZahlungen(true);

          var report = dokument.GenerateReportDokument();
          if (report != null) {
            invoice = new InvoiceType {
                                        GeneratingSystem = "CyriVel"
                                      , DocumentType = DocumentTypeType.Invoice
                                      , ManualProcessing = true
                                      , DocumentTitle = pItem.Betreff
                                      , InvoiceCurrency = CurrencyType.EUR
                                      , Language = LanguageType.deu
                                      , InvoiceNumber = pItem.Name
                                      , InvoiceDate = pItem.Datum ?? DateTime.Now
                                      };

            invoice.Biller
              = new BillerType {
                                 VATIdentificationNumber = EinstellungCache.MandantUid
                               , InvoiceRecipientsBillerID = EinstellungCache.MandantLieferantennummer
                               , Address
                                   = new AddressType {
                                                       Name = EinstellungCache.MandantName
                                                     , Street = EinstellungCache.MandantAnschrift
                                                     , POBox = EinstellungCache.MandantPostfach
                                                     , Town = EinstellungCache.MandantOrt
                                                     , ZIP = EinstellungCache.MandantPlz
                                                     , Email = EinstellungCache.MandantEmail
                                                     , Phone = EinstellungCache.MandantTelefon
                                                     , Country
                                                         = new CountryType {
                                                                             CountryCodeSpecified = false
                                                                           , Text = new[] { EinstellungCache.MandantLand }
                                                                           , CountryCode = CountryCodeType.AT
                                                                           }
                                                     }
                               };

            invoice.PaymentMethod = new UniversalBankTransactionType {
                                                                       BeneficiaryAccount
                                                                         = new[] {
                                                                                   new AccountType {
                                                                                                     IBAN = EinstellungCache.MandantIBAN
                                                                                                   , BIC = EinstellungCache.MandantBIC
                                                                                                   , BankAccountOwner = EinstellungCache.MandantName
                                                                                                   }
                                                                                 }
                                                                     };

            invoice.InvoiceRecipient
              = new InvoiceRecipientType {
                                           BillersInvoiceRecipientID = EinstellungCache.MandantLieferantennummer
                                         , VATIdentificationNumber = report.Kunde.Uid
                                         , OrderReference = new OrderReferenceType {
                                                                                      OrderID = report.Kunde.Kundenreferenz.WhitespaceToNullString()
                                                                                                ?? report.Dokument.Referenz
                                                                                    , ReferenceDate = report.Dokument.Leistungsdatum
                                                                                                      ?? report.Dokument.Datum
                                                                                                      ?? DateTime.Now
                                                                                    , Description = report.Dokument.Referenz.WhitespaceToNullString()
                                                                                                    ?? report.Kunde.Kundenreferenz
                                                                                    }
                                         , Address
                                             = new AddressType {
                                                                 Salutation = report.Kunde.Anrede
                                                               , Contact = report.Kunde.TitelName
                                                               , Name = report.Kunde.Firma.WhitespaceToNullString()
                                                                        ?? report.Kunde.TitelName
                                                               , Street = report.Kunde.ReAd.Strasse
                                                               , POBox = report.Kunde.ReAd.Postfach
                                                               , Town = report.Kunde.ReAd.Ort
                                                               , ZIP = report.Kunde.ReAd.Plz
                                                               , Country
                                                                   = new CountryType {
                                                                                       CountryCodeSpecified = false
                                                                                     , Text = new[] { report.Kunde.ReAd.Land }
                                                                                     }
                                                               }
                                         };

            invoice.Delivery
              = new DeliveryType { Item = report.Dokument.Leistungsdatum ?? report.Dokument.Datum };

            invoice.Details = new DetailsType {
                                                HeaderDescription = report.Dokument.Betreff
                                              };

            // Header and footer are each two RTF texts reduced to plain text and joined by a line
            // break; the footer's second part comes from pItem, not from the report.
            invoice.Details.HeaderDescription = string.Concat(
              report.Kopftext.GetPlainTextFromRtf()
            , Environment.NewLine
            , report.Haupttext.GetPlainTextFromRtf());
            invoice.Details.FooterDescription = string.Concat(
              report.Extratext.GetPlainTextFromRtf()
            , Environment.NewLine
            , pItem.Schlusstext.GetPlainTextFromRtf());

            var listLineItem = new List<ListLineItemType>();
            foreach (var position in report.ArtikelPositionen) {
              // Description holds two entries: the name, then the first non-blank of description,
              // name and position index.
              var newLine = new ListLineItemType {
                                                   PositionNumber = position.Index.ToNullString()
                                                 , Description
                                                     = new[] {
                                                               position.Name
                                                             , position.Beschreibung.WhitespaceToNullString()
                                                               ?? position.Name.WhitespaceToNullString()
                                                               ?? position.PositonIndex
                                                             }
                                                 , InvoiceRecipientsOrderReference
                                                     = new OrderReferenceDetailType {
                                                                                      OrderID
                                                                                        = report.Dokument.Referenz.WhitespaceToNullString()
                                                                                          ?? report.Kunde.Kundenreferenz
                                                                                    , OrderPositionNumber = position.Index.ToNullString()
                                                                                    }
                                                   };
              // An article number is added only when the position's product ID matches an entry in
              // the cached product list; otherwise the line has none.
              var produkt = EinstellungCache.ProduktListe.FirstOrDefault(pX => pX.ID == position.ProduktId);
              if (produkt != null) {
                newLine.ArticleNumber
                  = new[] {
                            new ArticleNumberType {
                                                    ArticleNumberType1
                                                      = ArticleNumberTypeType.InvoiceRecipientsArticleNumber
                                                  , ArticleNumberType1Specified = true
                                                  , Text = new[] { produkt.Artikelnummer }
                                                  }
                          };
              }

              // A blank unit becomes "Stk." and a missing quantity becomes 1.
              newLine.Quantity = new UnitType {
                                                Unit = string.IsNullOrWhiteSpace(position.Einheit)
                                                         ? "Stk."
                                                         : position.Einheit
                                              , Value = position.Menge ?? (decimal) 1.0
                                              };
              // The unit price keeps four decimals; a null amount becomes 0.
              newLine.UnitPrice = position.NettoBetrag.RoundTo4Decimal() ?? 0;
              // The stored rate is a fraction scaled to a percentage, e.g. 0.2 becomes 20; a null
              // rate gives 0.
              newLine.TaxRate = new TaxRateType {
                                                  Value = (position.MwStProzent * 100) ?? 0
                                                };
              // Line total is rounded to two decimals, e.g. 12.3456 × 3 = 37.0368 gives 37.04.
              newLine.LineItemAmount
                = Helpers.RoundTo2Decimal(newLine.UnitPrice * newLine.Quantity.Value) ?? 0;

              listLineItem.Add(newLine);
            }

            invoice.Details.ItemList = new[] {
                                               new ItemListType {
                                                                  ListLineItem = listLineItem.ToArray()
                                                                }
                                             };

            invoice.Tax = new TaxType { VAT = new VATType { Items = new ItemType[] { } } };

            var listItem = new List<ItemType>();
            // Only the single item list built above exists, so index 0 covers every line.
            var groupBy = invoice.Details.ItemList[0].ListLineItem.GroupBy(x => x.TaxRate.Value);
            // Groups are ordered by rising rate and summed from the unrounded price times
            // quantity, not from the rounded line totals. Example: lines of 37.0368 and 10.00 at
            // 20 give 47.0368.
            var itemListe
              = groupBy.OrderBy(g => g.Key)
                       .Select(g => new { Prozent = g.Key, SummeAmount = g.Sum(pX => pX.UnitPrice * pX.Quantity.Value) })
                       .ToList();
            foreach (var itemTaxe in itemListe) {
              // Continuing the example, the taxed amount rounds to 47.04.
              var newItem = new ItemType {
                                           TaxedAmount = Helpers.RoundTo2Decimal(itemTaxe.SummeAmount) ?? 0
                                           , TaxRate = new TaxRateType { Value = itemTaxe.Prozent }
                                         };
              // The rate is divided back to a fraction: 47.04 × 0.2 = 9.408, rounded to 9.41.
              newItem.Amount
                = Helpers.RoundTo2Decimal(newItem.TaxedAmount * (newItem.TaxRate.Value / 100))
                  ?? 0;
              listItem.Add(newItem);
            }

            invoice.Tax.VAT.Items = listItem.ToArray();

            // Accumulates the signed net change from both adjustment kinds; it is added to the
            // gross total at the end because the line totals there stay unadjusted.
            var rabattAufschlag = 0M;
            //Rabatt und Aufschläge der Positionen auf die Steuer aufrechnen
            if (report.Summen.ZuAbschlagBetrag1 != null || report.Summen.ZuAbschlagBetrag2 != null) {
              // The adjustment element is created only when at least one of the two amounts is
              // present; otherwise it stays null.
              invoice.ReductionAndSurchargeDetails = new ReductionAndSurchargeDetailsType();
              var listRabAuf = new List<ReductionAndSurchargeType>();
              var listRabAufElementNames = new List<ItemsChoiceType4>();
              if (report.Summen.ZuAbschlagBetrag1 != null) {
                foreach (var item in invoice.Tax.VAT.Items) {
                  // First kind: one percentage entry per tax group, using the absolute value of
                  // ZuAbschlagProzent1 × 100; the sign of ZuAbschlagBetrag1 alone decides between
                  // surcharge and reduction.
                  var rabAuf = new ReductionAndSurchargeType {
                                                               BaseAmount = item.TaxedAmount
                                                               ,
                                                               Percentage = Math.Abs(
                                                                              report.Summen.ZuAbschlagProzent1 ?? 0)
                                                                            * 100
                                                               , AmountSpecified = false
                                                               , PercentageSpecified = true
                                                               , TaxRate = new TaxRateType {
                                                                                             TaxCode = "ATXXX"
                                                                                           , Value = item.TaxRate.Value
                                                                                           }
                                                               };
                  if (report.Summen.ZuAbschlagBetrag1 > 0) {
                    listRabAufElementNames.Add(ItemsChoiceType4.Surcharge);
                    // The change is taken from the taxed amount before it is scaled in the next
                    // line; swapping the two lines would compute it from the already adjusted
                    // base.
                    rabattAufschlag += item.TaxedAmount * (rabAuf.Percentage / 100);
                    item.TaxedAmount *= (1 + (rabAuf.Percentage / 100));
                    item.Amount *= (1 + (rabAuf.Percentage / 100));
                  }
                  else {
                    listRabAufElementNames.Add(ItemsChoiceType4.Reduction);
                    // Example: taxed 100, VAT 20, 5 percent reduction gives rabattAufschlag −5,
                    // taxed 95 and VAT 19; the scaled values are not rounded here.
                    rabattAufschlag -= item.TaxedAmount * (rabAuf.Percentage / 100);
                    item.TaxedAmount *= (1 - (rabAuf.Percentage / 100));
                    item.Amount *= (1 - (rabAuf.Percentage / 100));
                  }
                  listRabAuf.Add(rabAuf);
                }
              }

              if (report.Summen.ZuAbschlagBetrag2 != null) {
                // Uses the taxed amounts as already changed by the first kind, so the second kind
                // is spread over the adjusted bases.
                var summeSteuerbetraege = invoice.Tax.VAT.Items.Sum(pX => pX.TaxedAmount);

                // divide is ZuAbschlagBetrag2 as a fraction of all taxed amounts and keeps its
                // sign; it is 0 when Divide yields null.
                var divide = Helpers.Divide(report.Summen.ZuAbschlagBetrag2, summeSteuerbetraege, 0) ?? 0;

                foreach (var item in invoice.Tax.VAT.Items) {
                  // Each group's share is the absolute, rounded base × divide. Example: bases 100
                  // and 50 with ZuAbschlagBetrag2 −15 give divide −0.1 and amounts 10 and 5.
                  var rabAuf = new ReductionAndSurchargeType {
                                                               BaseAmount = item.TaxedAmount,
                                                               Amount
                                                                 = Math.Abs(
                                                                     Helpers.RoundTo2Decimal(item.TaxedAmount * divide)
                                                                     ?? 0)
                                                               , AmountSpecified = true
                                                               , PercentageSpecified = false
                                                               , TaxRate = new TaxRateType {
                                                                                             TaxCode = "ATXXX"
                                                                                           , Value = item.TaxRate.Value
                                                                                           }
                                                               };
                  // Both branches scale by 1 + divide, because divide is already negative for a
                  // reduction; they differ only in the element kind and the sign applied to
                  // rabattAufschlag. In the example the bases become 90 and 45.
                  if (report.Summen.ZuAbschlagBetrag2 > 0) {
                    listRabAufElementNames.Add(ItemsChoiceType4.Surcharge);
                    rabattAufschlag += rabAuf.Amount;
                    item.TaxedAmount = Helpers.RoundTo2Decimal(item.TaxedAmount * (1 + divide)) ?? 0.0M;
                    item.Amount = Helpers.RoundTo2Decimal(item.Amount * (1 + divide)) ?? 0.0M;
                  }
                  else {
                    listRabAufElementNames.Add(ItemsChoiceType4.Reduction);
                    rabattAufschlag -= rabAuf.Amount;
                    item.TaxedAmount = Helpers.RoundTo2Decimal(item.TaxedAmount * (1 + divide)) ?? 0.0M;
                    item.Amount = Helpers.RoundTo2Decimal(item.Amount * (1 + divide)) ?? 0.0M;
                  }
                  listRabAuf.Add(rabAuf);
                }
              }


              // Items and ItemsElementName are parallel arrays: each entry is paired by index with
              // its surcharge or reduction kind, which is why both lists are always appended
              // together.
              invoice.ReductionAndSurchargeDetails.Items = listRabAuf.ToArray();
              invoice.ReductionAndSurchargeDetails.ItemsElementName = listRabAufElementNames.ToArray();
            }

            // Gross total = rounded line totals + adjusted VAT amounts + net adjustment, rounded
            // to two decimals. Without adjustments the example gives 47.04 + 9.41 = 56.45.
            var summeZeilen = invoice.Details.ItemList[0].ListLineItem.Sum(pX => pX.LineItemAmount);
            var summeUst = invoice.Tax.VAT.Items.Sum(x => x.Amount);

            invoice.TotalGrossAmount = Helpers.RoundTo2Decimal(summeZeilen + summeUst + rabattAufschlag) ?? 0;

            // A mismatch with the report's gross total only logs and optionally shows a message;
            // the invoice is still returned.
            if (invoice.TotalGrossAmount != report.Summen.GesamtBruttoBetrag) {
              var msg = string.Format(
                "totalGrossAmount: {0:n2} <> GesamtBruttoBetrag: {1:n2} bei {2}", invoice.TotalGrossAmount
              , report.Summen.GesamtBruttoBetrag, invoice.DocumentTitle);
              Common.WriteToLogfile(msg, string.Empty);
              if (pShowException) {
                System.Windows.MessageBox.Show(msg);
              }
            }
          }
        }
      }

      return invoice;
    }

    /// <summary>
    /// Reads invoice XML back into an object. Unlike the writers it catches nothing, so a null
    /// string or invalid XML throws to the caller.
    /// </summary>
    internal static InvoiceType MakeEbInterface_Invoice(string pEbInterfaceXml) {
      InvoiceType invoice = null;

      var serializer = new XmlSerializer(typeof (InvoiceType));
      TextReader reader = new StringReader(pEbInterfaceXml);
      invoice = (InvoiceType) serializer.Deserialize(reader);
      reader.Close();

      return invoice;
    }
  }
}
