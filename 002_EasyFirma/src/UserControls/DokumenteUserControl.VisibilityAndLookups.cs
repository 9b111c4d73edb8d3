/*
 * Fits the quote and invoice form to the current settings and fills its pick lists.
 * CheckVisibility reads EinstellungCache on every call, so calling it again after a settings
 * change applies the new state. DataBindProdukte rebuilds the product list, either from all
 * products or from those on the current customer's documents, and restores the earlier selection.
 * InitDataSources fills suggestion lists from lists the caller passes in.
 * InitDataSourcesOnlyFromEinstellungCache needs nothing but the cache and sets the tax-rate
 * choices.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;
using EinstellungCache = EasyFirma.Konfig.EinstellungCache;
using Position = EasyFirma.Dal.Position;
using System.Windows.Controls;
using System.Collections.Generic;

#endregion

namespace EasyFirma.UserControls
{
    /// <summary>
    ///     Interaction logic for DokumenteUserControl.xaml
    /// </summary>
    public partial class DokumenteUserControl : UserControl , INotifyPropertyChanged
    {
        #region Public Methods and Operators

        /// <summary>
        /// Pairs each optional form item and grid column with its flag in EinstellungCache.Aktuelle
        /// and passes both to Helpers.CheckVisibility, then gives the numeric custom columns a
        /// display format.
        /// </summary>
        private void CheckVisibility()
        {
            // Quantity and price editors get their masks from the cache, so the number formats
            // follow the settings.
            tbMenge.Mask=EinstellungCache.MengeMask;
            tbPreis.Mask = EinstellungCache.PreisMask;

            // The lc items sit in the detail form and the col items are grid columns. One customer
            // flag drives both lcKundenFeld1 and colKundeFeld1, so the form and the grid show the
            // same fields.
            Helpers.CheckVisibility(lcPosFeld1, EinstellungCache.Aktuelle.ProdukteFeld1);
            Helpers.CheckVisibility(lcPosFeld2, EinstellungCache.Aktuelle.ProdukteFeld2);
            Helpers.CheckVisibility(lcPosFeld3, EinstellungCache.Aktuelle.ProdukteFeld3);
            Helpers.CheckVisibility(lcPosFeld4, EinstellungCache.Aktuelle.ProdukteFeld4);
            Helpers.CheckVisibility(lcPosFeld5, EinstellungCache.Aktuelle.ProdukteFeld5);
            Helpers.CheckVisibility(lcPosZahl1, EinstellungCache.Aktuelle.ProduktZahl1);
            Helpers.CheckVisibility(lcPosZahl2, EinstellungCache.Aktuelle.ProduktZahl2);
            Helpers.CheckVisibility(lcPosZahl3, EinstellungCache.Aktuelle.ProduktZahl3);
            Helpers.CheckVisibility(lcPosZahl4, EinstellungCache.Aktuelle.ProduktZahl4);
            Helpers.CheckVisibility(lcPosZahl5, EinstellungCache.Aktuelle.ProduktZahl5);
            Helpers.CheckVisibility(lcKundenFeld1, EinstellungCache.Aktuelle.KundenFeld1);
            Helpers.CheckVisibility(lcKundenFeld2, EinstellungCache.Aktuelle.KundenFeld2);
            Helpers.CheckVisibility(lcKundenFeld3, EinstellungCache.Aktuelle.KundenFeld3);
            Helpers.CheckVisibility(lcKundenFeld4, EinstellungCache.Aktuelle.KundenFeld4);
            Helpers.CheckVisibility(lcKundenFeld5, EinstellungCache.Aktuelle.KundenFeld5);
            Helpers.CheckVisibility(lcKundenZahl1, EinstellungCache.Aktuelle.KundeZahl1);
            Helpers.CheckVisibility(lcKundenZahl2, EinstellungCache.Aktuelle.KundeZahl2);
            Helpers.CheckVisibility(lcKundenZahl3, EinstellungCache.Aktuelle.KundeZahl3);
            Helpers.CheckVisibility(lcKundenZahl4, EinstellungCache.Aktuelle.KundeZahl4);
            Helpers.CheckVisibility(lcKundenZahl5, EinstellungCache.Aktuelle.KundeZahl5);
            Helpers.CheckVisibility(colKundeFeld1, EinstellungCache.Aktuelle.KundenFeld1);
            Helpers.CheckVisibility(colKundeFeld2, EinstellungCache.Aktuelle.KundenFeld2);
            Helpers.CheckVisibility(colKundeFeld3, EinstellungCache.Aktuelle.KundenFeld3);
            Helpers.CheckVisibility(colKundeFeld4, EinstellungCache.Aktuelle.KundenFeld4);
            Helpers.CheckVisibility(colKundeFeld5, EinstellungCache.Aktuelle.KundenFeld5);
            Helpers.CheckVisibility(colKundeZahl1, EinstellungCache.Aktuelle.KundeZahl1);
            Helpers.CheckVisibility(colKundeZahl2, EinstellungCache.Aktuelle.KundeZahl2);
            Helpers.CheckVisibility(colKundeZahl3, EinstellungCache.Aktuelle.KundeZahl3);
            Helpers.CheckVisibility(colKundeZahl4, EinstellungCache.Aktuelle.KundeZahl4);
            Helpers.CheckVisibility(colKundeZahl5, EinstellungCache.Aktuelle.KundeZahl5);

            // Each column gets its own new TextEditSettings instance. The DisplayFormat lines
            // below write into EditSettings, so this assignment has to come first. It also
            // replaces any edit settings the column already had.
            colKundeZahl1.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colKundeZahl2.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colKundeZahl3.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colKundeZahl4.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colKundeZahl5.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();

            // The numeric customer columns use the price mask, not the quantity mask, so their
            // values display like prices.
            colKundeZahl1.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colKundeZahl2.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colKundeZahl3.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colKundeZahl4.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colKundeZahl5.EditSettings.DisplayFormat = EinstellungCache.PreisMask;

            // The document-level fields follow the same pattern: layout items and grid columns
            // share one flag each.
            Helpers.CheckVisibility(lcFeld1, EinstellungCache.Aktuelle.DokumenteFeld1);
            Helpers.CheckVisibility(lcFeld2, EinstellungCache.Aktuelle.DokumenteFeld2);
            Helpers.CheckVisibility(lcFeld3, EinstellungCache.Aktuelle.DokumenteFeld3);
            Helpers.CheckVisibility(lcFeld4, EinstellungCache.Aktuelle.DokumenteFeld4);
            Helpers.CheckVisibility(lcFeld5, EinstellungCache.Aktuelle.DokumenteFeld5);
            Helpers.CheckVisibility(lcZahl1, EinstellungCache.Aktuelle.DokumentZahl1);
            Helpers.CheckVisibility(lcZahl2, EinstellungCache.Aktuelle.DokumentZahl2);
            Helpers.CheckVisibility(lcZahl3, EinstellungCache.Aktuelle.DokumentZahl3);
            Helpers.CheckVisibility(lcZahl4, EinstellungCache.Aktuelle.DokumentZahl4);
            Helpers.CheckVisibility(lcZahl5, EinstellungCache.Aktuelle.DokumentZahl5);
            Helpers.CheckVisibility(colFeld1, EinstellungCache.Aktuelle.DokumenteFeld1);
            Helpers.CheckVisibility(colFeld2, EinstellungCache.Aktuelle.DokumenteFeld2);
            Helpers.CheckVisibility(colFeld3, EinstellungCache.Aktuelle.DokumenteFeld3);
            Helpers.CheckVisibility(colFeld4, EinstellungCache.Aktuelle.DokumenteFeld4);
            Helpers.CheckVisibility(colFeld5, EinstellungCache.Aktuelle.DokumenteFeld5);
            Helpers.CheckVisibility(colZahl1, EinstellungCache.Aktuelle.DokumentZahl1);
            Helpers.CheckVisibility(colZahl2, EinstellungCache.Aktuelle.DokumentZahl2);
            Helpers.CheckVisibility(colZahl3, EinstellungCache.Aktuelle.DokumentZahl3);
            Helpers.CheckVisibility(colZahl4, EinstellungCache.Aktuelle.DokumentZahl4);
            Helpers.CheckVisibility(colZahl5, EinstellungCache.Aktuelle.DokumentZahl5);

            // The document number columns, like the customer ones, get fresh settings before their
            // display format is set.
            colZahl1.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colZahl2.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colZahl3.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colZahl4.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            colZahl5.EditSettings=new DevExpress.Xpf.Editors.Settings.TextEditSettings();

            colZahl1.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colZahl2.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colZahl3.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colZahl4.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            colZahl5.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
        }

        /// <summary>
        /// produkteDesKunden limits the list to products on the current customer's documents.
        /// pOldItem is the product to reselect after rebinding, or null to clear the selection.
        /// </summary>
        private void DataBindProdukte(bool produkteDesKunden, Produkt pOldItem)
        {
            List<Produkt> produkte;
            // The handler is detached so that replacing DataContext and setting SelectedItem below
            // do not raise ProdukteListBox_OnSelectionChanged. It is attached again as the last
            // step.
            produkteListBox.SelectionChanged -= ProdukteListBox_OnSelectionChanged;

            // If no document is current, the else branch runs and lists all products, even when
            // produkteDesKunden is true.
            var current = GetCurrentDokumentViewItem();
            if (produkteDesKunden && current != null)
            {              
                // This chain goes from the customer's documents to their positions via DokumentID,
                // then to products via ProduktID. The key is cast to Guid? so it matches the
                // position's key, and a position with a null ProduktID never matches. Join yields
                // one product per matching position, and Distinct then keeps each product
                // only once.
                var dokumente = EinstellungCache.DokumentenListe.Where(x => x.KundeID == current.KundeID).ToList();
                var positionen = EinstellungCache.PositonenListe.Join(dokumente, pos => pos.DokumentID, dok => dok.ID, (pos, dok) => pos).ToList();
                var tmp = EinstellungCache.ProduktListe.Join(positionen, prod => (Guid?)prod.ID, pos => pos.ProduktID, (prod, pos) => prod).Distinct().ToList();
                // Sorted by Nummer descending, the same order as the full list in the else branch.
                produkte = tmp.OrderByDescending(x => x.Nummer).ToList();
            }
            else
            {
                produkte = EinstellungCache.ProduktListe.OrderByDescending(x => x.Nummer).ToList();
            }
            
            // Only products whose Verfügbar is true are kept; a null Verfügbar counts as
            // unavailable. Helpers.SearchInProdukte then applies the search box text to that list,
            // and the result is turned into a list and set as the list box's DataContext.
            produkteListBox.DataContext = Helpers.SearchInProdukte(tbProdukteSearch.Text, produkte.Where(x => x.Verfügbar.GetValueOrDefault(false)).ToList()).ToList();
            if (pOldItem != null)
            {
                // The earlier product is matched by ID, not by reference, within the list just set
                // as DataContext. If the filter or search removed it, FirstOrDefault returns null
                // and the selection stays empty.
                produkteListBox.SelectedItem = (produkteListBox.DataContext as IEnumerable<Produkt>).FirstOrDefault(x => x.ID == pOldItem.ID);
                if (produkteListBox.SelectedItem != null)
                {
                    // Scrolls only when a match exists, so the reselected product is visible in a
                    // long list.
                    produkteListBox.ScrollIntoView(produkteListBox.SelectedItem);
                }
            }
            else
            {
                // With no earlier product, any old selection is cleared explicitly while the
                // handler is still detached.
                produkteListBox.SelectedItem = null;
            }
            produkteListBox.SelectionChanged += ProdukteListBox_OnSelectionChanged;
        }

        /// <summary>
        /// Works on the lists it is given, not on the cache lists. Address suggestions draw on both
        /// customers and documents, so values typed only on a document are offered too.
        /// </summary>
        private void InitDataSources(List<Kunde> pKundenListe, List<Produkt> pProduktListe, List<Dokument> dokumentListe,List<Position> pPositonenListe)
        {
            //Listeneinträge initialisieren
            tbAnrede.ItemsSource = EinstellungCache.GetAnreden(pKundenListe, dokumentListe);
            tbTitel.ItemsSource = EinstellungCache.GetTitel(pKundenListe, dokumentListe);
            tbLiefPlz.ItemsSource = EinstellungCache.GetPlz(pKundenListe, dokumentListe);
            // The delivery-address and main-address boxes share one list instance each for postal
            // code, city and country. Each list is computed once and both boxes show the same
            // entries.
            tbAdrPlz.ItemsSource = tbLiefPlz.ItemsSource;
            tbLiefOrt.ItemsSource = EinstellungCache.GetOrt(pKundenListe, dokumentListe);
            tbAdrOrt.ItemsSource = tbLiefOrt.ItemsSource;
            tbLiefLand.ItemsSource = EinstellungCache.GetLand(pKundenListe, dokumentListe);
            tbAdrLand.ItemsSource = tbLiefLand.ItemsSource;

            // Clerk suggestions come only from the documents.
            tbSachbearbeiter.ItemsSource = EinstellungCache.GetSachbearbeiter(dokumentListe);

            // Units and categories come from both the products and the positions, so values
            // entered only on a position are offered too.
            tbEinheit.ItemsSource = EinstellungCache.GetEinheiten(pProduktListe, pPositonenListe);
            tbHauptgruppe.ItemsSource = EinstellungCache.GetKategorien(pProduktListe, pPositonenListe);

            // The document custom fields draw only on documents, while the position fields below
            // draw on products and positions.
            cbFeld1.ItemsSource = EinstellungCache.GetFeld1(dokumentListe);
            cbFeld2.ItemsSource = EinstellungCache.GetFeld2(dokumentListe);
            cbFeld3.ItemsSource = EinstellungCache.GetFeld3(dokumentListe);
            cbFeld4.ItemsSource = EinstellungCache.GetFeld4(dokumentListe);
            cbFeld5.ItemsSource = EinstellungCache.GetFeld5(dokumentListe);

            cbFeldPos1.ItemsSource = EinstellungCache.GetFeld1Positionen(pProduktListe, pPositonenListe);
            cbFeldPos2.ItemsSource = EinstellungCache.GetFeld2Positionen(pProduktListe, pPositonenListe);
            cbFeldPos3.ItemsSource = EinstellungCache.GetFeld3Positionen(pProduktListe, pPositonenListe);
            cbFeldPos4.ItemsSource = EinstellungCache.GetFeld4Positionen(pProduktListe, pPositonenListe);
            cbFeldPos5.ItemsSource = EinstellungCache.GetFeld5Positionen(pProduktListe, pPositonenListe);
        }

        /// <summary>
        /// Needs no passed-in lists, so it can run on its own from the cache.
        /// </summary>
        private void InitDataSourcesOnlyFromEinstellungCache()
        {
            cbUst.ItemsSource = EinstellungCache.GetMwst;
            // The default tax rate is chosen by index, so StandardMwstIndex has to refer to the
            // order of GetMwst.
            cbUst.SelectedIndex = EinstellungCache.StandardMwstIndex;
        }

        #endregion
    }
}
