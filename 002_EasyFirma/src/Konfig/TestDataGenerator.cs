/*
 * Builds one unsaved sample document of the requested type for previewing layout settings. It
 * fills in a fixed recipient, a fixed subject and the current date. Ordinary types get five
 * product positions at 100 net each, using the default VAT rate and the first three configured
 * rates. The three reminder types instead get one open invoice of 2500 gross, the fee of every
 * reminder stage up to the requested one, and an interest position when both a rate and a term are
 * set. Calc runs once before the interest step, which reads the gross total, and once at the end
 * so the returned totals include every position.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using EasyFirma.Dal;

namespace EasyFirma.Konfig
{
    public class TestDataGenerator
    {
        /// <summary>
        /// Each optional text replaces the matching document text only when it is not null. Null
        /// keeps what DokumentDal.Generate put there, while an empty string blanks the text. The
        /// result is always a list holding exactly one document, and nothing here saves it.
        /// </summary>
        public static List<Dokument> GetDokumente(DokumentTyp dokumentTyp, string pKopftext = null,
            string pHaupttext = null, string pExtratext = null, string pSchlusstext = null)
        {
            // The sample's fields are overwritten one by one below, so any address, name or date
            // that Generate sets is replaced by the fixed sample values.
            Dokument dokument = DokumentDal.Generate(false, dokumentTyp);
            dokument.AdrLand = "Deutschland";
            dokument.AdrOrt = "Berlin";
            dokument.AdrPlz = "12345";
            dokument.AdrStrasse = "Hauptstraße 123/1";
            dokument.Anrede = "Frau";
            dokument.Vorname = "Sabine";
            dokument.Nachname = "Maier";

            dokument.Betreff = "Betreff - hier steht der Betreff";
            // Datum is set here and never cleared afterwards, so the later
            // GetValueOrDefault(DateTime.Now) calls always get this value rather than the
            // fallback.
            dokument.Datum = DateTime.Now;

            dokument.Firma = "Kunden GmbH.";
            // The currency comes from the current settings in EinstellungCache, so the preview
            // shows the configured currency.
            dokument.Waehrung = EinstellungCache.Aktuelle.Waehrung;

            if (pKopftext != null) dokument.Kopftext = pKopftext;
            if (pHaupttext != null) dokument.Haupttext = pHaupttext;
            if (pExtratext != null) dokument.Extratext = pExtratext;
            if (pSchlusstext != null) dokument.Schlusstext = pSchlusstext;

            // Assigning a new collection replaces whatever positions Generate created. The last
            // three positions read GetMwst[0], [1] and [2], so at least three VAT rates must be
            // configured, or the indexer fails before any document is returned.
            dokument.Positionen = new EntityCollection<Position>
            {
                new Position
                {
                    // The quantities 1, 2, 1, 1 and 1 at 100 net each give 600 net across the five
                    // positions, counted as quantity times net price.
                    Index = 1,
                    Name = "Produkt A (Beispiel)",
                    Beschreibung = "Dieses Produkt dient als Bespiel um die richtigen Einstellung zu setzen.",
                    Kategorie = "Produkte",
                    Subkategorie = String.Empty,
                    Menge = 1,
                    Einheit = "Stk.",
                    IstPreisBrutto = false,
                    Netto = 100,
                    Ustprozent = EinstellungCache.StandardMwst
                },
                new Position
                {
                    Index = 2,
                    Name = "Produkt B",
                    Beschreibung = "Beschreibung von Produkt B. Text Text Text",
                    Kategorie = "Produkte",
                    Subkategorie = String.Empty,
                    Menge = 2,
                    Einheit = "Stk.",
                    IstPreisBrutto = false,
                    Netto = 100,
                    Ustprozent = EinstellungCache.StandardMwst
                },
                new Position
                {
                    Index = 4,
                    Name = "Produkt mit MwSt. Satz 0",
                    Beschreibung = "Beschreibung Produkt mit MwSt. Satz 1.",
                    Kategorie = "MwSt. Sätze",
                    Subkategorie = String.Empty,
                    IstPreisBrutto = false,
                    Menge = 1,
                    Netto = 100,
                    Ustprozent = EinstellungCache.GetMwst[0].Prozent
                },
                new Position
                {
                    Index = 5,
                    Name = "Produkt mit MwSt. Satz 1",
                    Beschreibung = "Beschreibung Produkt mit MwSt. Satz 2.",
                    Kategorie = "MwSt. Sätze",
                    Subkategorie = String.Empty,
                    IstPreisBrutto = false,
                    Menge = 1,
                    Netto = 100,
                    Ustprozent = EinstellungCache.GetMwst[1].Prozent
                },
                new Position
                {
                    Index = 6,
                    Name = "Produkt mit MwSt. Satz 2",
                    Beschreibung = "Beschreibung Produkt mit MwSt. Satz 3.",
                    Kategorie = "MwSt. Sätze",
                    Subkategorie = String.Empty,
                    IstPreisBrutto = false,
                    Menge = 1,
                    Netto = 100,
                    Ustprozent = EinstellungCache.GetMwst[2].Prozent
                }
            };


            //Für Mahnungen muss noch die Mahnpositionen eingefügt werden
            if (dokumentTyp == DokumentTyp.Zahlungserinnerung ||
                dokumentTyp == DokumentTyp.ErsteMahnung ||
                dokumentTyp == DokumentTyp.LetzteMahnung)
            {
                // A reminder refers to an earlier invoice, so a reference number is filled in,
                // along with a service date one day before the document date.
                dokument.Referenz = "Re 2/2013";
                dokument.Leistungsdatum = dokument.Datum.GetValueOrDefault(DateTime.Now).AddDays(-1);

                // The product positions above are dropped, because a reminder lists only the open
                // invoice, the fees and the interest.
                dokument.Positionen.Clear();

                // index counts the positions added so far. Each optional fee or interest position
                // takes ++index, so the numbering has no gaps whichever settings are null. For
                // example, a first reminder with both fees and interest set gets 1 for the
                // invoice, 2 and 3 for the fees, and 4 for the interest.
                int index = 1;
                // The open invoice is given as a gross amount with Ustprozent 0, the same way as
                // the fee and interest positions that follow.
                dokument.Positionen.Add(new Position
                {
                    Index = index,
                    Name = "Offene Rechnung: Re 2/2013 - Sanierung Wohnzimmer",
                    Beschreibung = "Betreff, Lieferung oder Dienstleistung z.B. Sanierung Wohnzimmer",
                    Subkategorie = String.Empty,
                    Menge = 1,
                    IstPreisBrutto = true,
                    Brutto = 2500,
                    Ustprozent = 0
                });

                // Fees build up stage by stage. Every reminder type gets the payment-reminder fee,
                // first and last reminders add the first-reminder fee, and only the last reminder
                // adds its own fee.
                if (dokumentTyp == DokumentTyp.Zahlungserinnerung ||
                    dokumentTyp == DokumentTyp.ErsteMahnung ||
                    dokumentTyp == DokumentTyp.LetzteMahnung)
                {
                    // A null fee setting skips both the position and the index increment, so a
                    // missing setting leaves no empty line.
                    if (EinstellungCache.MahnungZahlungserinnerungGebühr != null)
                        dokument.Positionen.Add(new Position
                        {
                            Index = ++index,
                            Name = "Mahnkosten " + EinstellungCache.MahnungZahlungserinnerungBez,
                            Beschreibung = "Mahnkosten und Gebühren",
                            Subkategorie = String.Empty,
                            Menge = 1,
                            IstPreisBrutto = true,
                            Brutto = EinstellungCache.MahnungZahlungserinnerungGebühr,
                            Ustprozent = 0
                        });
                }

                if (dokumentTyp == DokumentTyp.ErsteMahnung ||
                    dokumentTyp == DokumentTyp.LetzteMahnung)
                {
                    if (EinstellungCache.MahnungErsteMahnungGebühr != null)
                        dokument.Positionen.Add(new Position
                        {
                            Index = ++index,
                            Name = "Mahnkosten " + EinstellungCache.MahnungErsteMahnungBez,
                            Beschreibung = "Mahnkosten und Gebühren",
                            Subkategorie = String.Empty,
                            Menge = 1,
                            IstPreisBrutto = true,
                            Brutto = EinstellungCache.MahnungErsteMahnungGebühr,
                            Ustprozent = 0
                        });
                }

                // Only the last reminder carries all three fee positions; for example, fees of 5,
                // 10 and 15 add three lines totalling 30 beside the 2500 invoice.
                if (dokumentTyp == DokumentTyp.LetzteMahnung)
                {
                    if (EinstellungCache.MahnungLetzteMahnungGebühr != null)
                        dokument.Positionen.Add(new Position
                        {
                            Index = ++index,
                            Name = "Mahnkosten " + EinstellungCache.MahnungLetzteMahnungBez,
                            Beschreibung = "Mahnkosten und Gebühren",
                            Subkategorie = String.Empty,
                            Menge = 1,
                            IstPreisBrutto = true,
                            Brutto = EinstellungCache.MahnungLetzteMahnungGebühr,
                            Ustprozent = 0
                        });
                }

                // Calc runs here so that GesamtPreisBrutto, which each interest block reads,
                // reflects the invoice and the fees. The interest position is added afterwards, so
                // it is never part of its own base.
                dokument.Calc();

                #region Zinsen

                // Interest needs both a rate and a term. If either is null, no interest position
                // is added and Nextmahnung keeps the value Generate gave it.
                if (dokumentTyp == DokumentTyp.Zahlungserinnerung)
                {
                    if (EinstellungCache.MahnungZahlungserinnerungZinsen != null)
                    {
                        if (EinstellungCache.MahnungZahlungserinnerungFrist != null)
                        {
                            // GetValueOrDefault(0) cannot fall back here, because the term was
                            // just checked for null.
                            int frist = EinstellungCache.MahnungZahlungserinnerungFrist.GetValueOrDefault(0);
                            // Helpers.CalculateZinsen gets the current gross total, the configured
                            // rate and the number of days.
                            decimal? brutto = Helpers.CalculateZinsen(
                                dokument.GesamtPreisBrutto,
                                EinstellungCache.MahnungZahlungserinnerungZinsen,
                                frist
                                );
                            // The next reminder date is the document date plus the term; for
                            // example, a 14-day term puts it 14 days after today.
                            dokument.Nextmahnung = dokument.Datum.GetValueOrDefault(DateTime.Now).AddDays(frist);

                            // The p2 format multiplies by 100 and shows two decimals, so a stored
                            // rate of 0.05 prints as 5.00 %. The decimal separator and the
                            // placement of the sign follow the current culture.
                            string bez = string.Format("Mahnzinsen in der Höhe von {0:p2} für {1} Tage Zahlungsverzug",
                                EinstellungCache.MahnungZahlungserinnerungZinsen,
                                frist);
                            dokument.Positionen.Add(new Position
                            {
                                Index = ++index,
                                Name = "Mahnzinsen",
                                Beschreibung = bez,
                                Subkategorie = String.Empty,
                                Menge = 1,
                                IstPreisBrutto = true,
                                Brutto = brutto,
                                Ustprozent = 0
                            });
                        }
                    }
                }

                #endregion

                #region Zinsen

                if (dokumentTyp == DokumentTyp.ErsteMahnung)
                {
                    if (EinstellungCache.MahnungErsteMahnungZinsen != null)
                    {
                        // Only the first reminder's own term is checked for null, but the days are
                        // counted across both stages, and a null payment-reminder term counts as
                        // 0.
                        int? frist = EinstellungCache.MahnungErsteMahnungFrist;
                        if (frist != null)
                        {
                            // Days add up across stages. With a payment-reminder term of 14 and a
                            // first-reminder term of 10, interest runs for 24 days and Nextmahnung
                            // falls 24 days after the document date.
                            int tage = frist.GetValueOrDefault(0) +
                                       EinstellungCache.MahnungZahlungserinnerungFrist.GetValueOrDefault(0);
                            decimal? brutto = Helpers.CalculateZinsen(
                                dokument.GesamtPreisBrutto,
                                EinstellungCache.MahnungErsteMahnungZinsen,
                                tage);
                            dokument.Nextmahnung = dokument.Datum.GetValueOrDefault(DateTime.Now).AddDays(tage);

                            string bez = string.Format("Mahnzinsen in der Höhe von {0:p2} für {1} Tage Zahlungsverzug",
                                EinstellungCache.MahnungErsteMahnungZinsen,
                                tage);
                            dokument.Positionen.Add(new Position
                            {
                                Index = ++index,
                                Name = "Mahnzinsen",
                                Beschreibung = bez,
                                Subkategorie = String.Empty,
                                Menge = 1,
                                IstPreisBrutto = true,
                                Brutto = brutto,
                                Ustprozent = 0
                            });
                        }
                    }
                }

                #endregion

                #region Zinsen

                if (dokumentTyp == DokumentTyp.LetzteMahnung)
                {
                    if (EinstellungCache.MahnungLetzteMahnungZinsen != null)
                    {
                        int? frist = EinstellungCache.MahnungLetzteMahnungFrist;
                        if (frist != null)
                        {
                            // The last reminder sums all three terms, each null counting as 0, so
                            // terms of 14, 10 and 7 give 35 days of interest.
                            int tage = EinstellungCache.MahnungZahlungserinnerungFrist.GetValueOrDefault(0) +
                                       EinstellungCache.MahnungErsteMahnungFrist.GetValueOrDefault(0) +
                                       EinstellungCache.MahnungLetzteMahnungFrist.GetValueOrDefault(0);
                            decimal? brutto = Helpers.CalculateZinsen(
                                dokument.GesamtPreisBrutto,
                                EinstellungCache.MahnungLetzteMahnungZinsen,
                                tage);
                            dokument.Nextmahnung = dokument.Datum.GetValueOrDefault(DateTime.Now).AddDays(tage);

                            string bez = string.Format("Mahnzinsen in der Höhe von {0:p2} für {1} Tage Zahlungsverzug",
                                EinstellungCache.MahnungLetzteMahnungZinsen,
                                tage);
                            dokument.Positionen.Add(new Position
                            {
                                Index = ++index,
                                Name = "Mahnzinsen",
                                Beschreibung = bez,
                                Subkategorie = String.Empty,
                                Menge = 1,
                                IstPreisBrutto = true,
                                Brutto = brutto,
                                Ustprozent = 0
                            });
                        }
                    }
                }

                #endregion
            }

            // This final Calc brings the interest position into the totals; for non-reminder types
            // it is the only Calc call.
            dokument.Calc();

            return new List<Dokument> {dokument};
        }
    }
}
