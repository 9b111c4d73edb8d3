/*
 * Drives a product dialog that either starts from a new product built from a document position via
 * Init(Position) or opens an existing one via Edit, and binds that product as DataContext. On
 * save, MapProdukt copies the editor values onto the product, and the product is written through a
 * fresh DalContainer. On cancel, a product started through Init(Position) is deleted again.
 * Suppliers and document history are loaded from their own short-lived contexts only when their
 * tabs are selected, and supplier changes are saved at once, independent of the Save button. The
 * _isEdit and _saveBild flags carry state from opening and picture handling through to cancel and
 * save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Core;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Forms
{
    /// <summary>
    /// Interaction logic for ProduktEditForm.xaml
    /// </summary>
    public partial class ProduktEditForm
    {
        /// <summary>
        /// One dialog instance serves every picture selection; the filter offers image extensions
        /// first and all files second.
        /// </summary>
        private readonly System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog()
            {
                Title = "Bitte wählen Sie ein Bild.",
                Filter = "Bilder |*.jpg;*.jpeg;*.bmp;*.png;| Alle Dateien|*.*"
            };

        /// <summary>
        /// Set by Init(Position) to false and by Edit to true; BtnAbbruchClick reads it to decide
        /// whether the product must be deleted on cancel.
        /// </summary>
        private bool _isEdit;

        /// <summary>
        /// Debounces the supplier search box: it is restarted on each edit and runs the search once
        /// on its first tick.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer kundenTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// All suppliers loaded by DataBindLieferanten, kept in memory so the search box can filter
        /// without another database query.
        /// </summary>
        private List<Kunde> kundenListe;

        /// <summary>
        /// True once a picture was chosen or removed; only then does MapProdukt overwrite Bild, so
        /// an untouched picture is kept as stored.
        /// </summary>
        private bool _saveBild;

        public ProduktEditForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The product being edited, and also the dialog's result: after a delete it is null while
        /// DialogResult is true.
        /// </summary>
        public Produkt EditProdukt { get; set; }

        public void Init(Position pPosition)
        {
            // Configures controls first so the masks and the VAT list exist before the binding
            // supplies the product's values.
            this.Init();

            Produkt newProdukt = ProduktDal.Generate();
            // The generated product is prefilled from the position before it becomes the
            // DataContext, so the bound editors show those values.
            newProdukt.OverwriteFromPos(pPosition);

            this.EditProdukt = newProdukt;
            this.DataContext = this.EditProdukt;

            this._isEdit = false;
            this._saveBild = false;
        }

        public void Edit(Produkt pProdukt)
        {
            this.Init();

            this.EditProdukt = pProdukt;
            this.DataContext = this.EditProdukt;

            this._isEdit = true;
        }

        /// <summary>
        /// After a confirmed delete the dialog closes with true and EditProdukt null; callers must
        /// check for null before using the result.
        /// </summary>
        private void BtnDeleteClick(object pSender, System.Windows.RoutedEventArgs pE)
        {
            try
            {
                string message = string.Format("Sind Sie sicher \"{0}\" mit der Nummer \"{1}\" zu löschen?",
                                               this.EditProdukt.Bezeichnung,
                                               this.EditProdukt.Nummer);
                var result = System.Windows.MessageBox.Show(
                    message,
                    "Produkt löschen?",
                    System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);

                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    ProduktDal.Delete(this.EditProdukt);
                    this.EditProdukt = null;
                    this.DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                Common.HandleException(ex);
                Common.ShowExcpeptionMessageBox(ex);
            }
        }

        private void BtnAbbruchClick(object pSender, System.Windows.RoutedEventArgs pE)
        {
            try
            {
                // A new product came from ProduktDal.Generate in Init(Position) and is passed to
                // ProduktDal.Delete here, so cancelling leaves nothing behind; an edited product
                // keeps its stored state.
                if (!this._isEdit)
                {
                    ProduktDal.Delete(this.EditProdukt);
                    this.EditProdukt = null;
                }

                // Settings are saved on cancel as well as on save.
                this.SaveEinstellungen();

                this.DialogResult = false;
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
                Common.ShowExcpeptionMessageBox(pEx);
            }
        }

        /// <summary>
        /// Closes the dialog with true once Save has run; when Save throws, the error is logged and
        /// shown and the dialog stays open.
        /// </summary>
        private void BtnExitClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                this.Save();
                this.DialogResult = true;
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
                Common.ShowExcpeptionMessageBox(pEx);
            }
        }


        /// <summary>
        /// The product is attached to a new context and marked Modified, so every scalar property
        /// is written whether or not it changed; MapProdukt returns true on every path, so the save
        /// always runs.
        /// </summary>
        private void Save()
        {
            Produkt newItem = this.EditProdukt;
            using (DalContainer dal = new DalContainer())
            {
                if (this.MapProdukt(newItem, this._saveBild))
                {
                    dal.Attach(newItem);
                    dal.ObjectStateManager.ChangeObjectState(newItem, System.Data.EntityState.Modified);
                    dal.SaveChanges();
                }
            }
            this.SaveEinstellungen();
        }

        /// <summary>
        /// The wait cursor is reset in finally, also when the dialog is cancelled or the image
        /// cannot be read.
        /// </summary>
        private void BtnAddBildClick(object pSender, System.Windows.RoutedEventArgs pE)
        {
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                if (this.ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.Windows.Media.Imaging.BitmapImage newImage = Helpers.MakeImageFromUri(this.ofd.FileName);
                    if (newImage != null)
                    {
                        this.bildImage.Source = newImage;
                        // Marks the picture for saving; it is written only when the user later saves.
                        this._saveBild = true;
                    }
                }
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
                Common.ShowExcpeptionMessageBox(
                    pEx,
                    "Bildformat Fehler. Diese Bild entspricht nicht dem Format.",
                    "Fehlerhaftes Format");
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        private void BtnDeleteBildClick(object pSender, System.Windows.RoutedEventArgs pE)
        {
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                this.bildImage.Source = null;
                // Clearing the source and flagging it makes MapProdukt write the converted empty
                // picture on the next save.
                this._saveBild = true;
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
                Common.ShowExcpeptionMessageBox(pEx);
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Adds the supplier current in the search grid to the product's suppliers and saves
        /// immediately, independent of the Save or Cancel buttons.
        /// </summary>
        private void BtnAddLieferantClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                Produkt selectedProdukt = this.EditProdukt;
                if (selectedProdukt == null)
                {
                    return;
                }

                Kunde selectedLieferant = this.GetCurrentLieferant();
                if (selectedLieferant == null)
                {
                    return;
                }

                // Product and supplier are loaded in the same context so the link added to
                // Lieferanten is tracked and saved; the Contains check keeps the same supplier
                // from being added twice.
                using (var dal = new DalContainer())
                {
                    Produkt prod = dal.Produkte.FirstOrDefault(x => x.ID == selectedProdukt.ID);
                    Kunde newKunde = dal.Kunden.FirstOrDefault(x => x.ID == selectedLieferant.ID);

                    if (newKunde != null)
                    {
                        if (prod != null && !prod.Lieferanten.Contains(newKunde))
                        {
                            prod.Lieferanten.Add(newKunde);
                        }
                    }

                    dal.SaveChanges();
                    // Rebinds with the same context, which already holds the saved link, so the
                    // product's supplier grid refreshes.
                    this.DataBindLieferanten(selectedProdukt, dal);
                }
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Removes the supplier current in the product's supplier grid and saves immediately;
        /// rebinding uses a second context so the grid shows the saved state.
        /// </summary>
        private void BtnRemoveLieferantClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                var selectedLieferant = this.lieferantenProduktGridControl.CurrentItem as Kunde;
                if (selectedLieferant == null)
                {
                    return;
                }

                Produkt selectedProdukt = this.EditProdukt;
                if (selectedProdukt == null)
                {
                    return;
                }

                using (var dal = new DalContainer())
                {
                    Produkt prod = dal.Produkte.FirstOrDefault(x => x.ID == selectedProdukt.ID);
                    Kunde newKunde = dal.Kunden.FirstOrDefault(x => x.ID == selectedLieferant.ID);

                    if (prod != null)
                    {
                        prod.Lieferanten.Remove(newKunde);
                    }
                    dal.SaveChanges();
                }

                using (var dal = new DalContainer())
                {
                    this.DataBindLieferanten(selectedProdukt, dal);
                }
                // Clears the selection so the removed supplier is no longer current.
                this.lieferantenProduktGridControl.CurrentItem = null;
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Tabs are indexed in XAML order: 0 Beschreibung, 1 Kommentar, 2 Lieferanten, 3 Historie,
        /// so supplier and history data are loaded only when their tab is opened.
        /// </summary>
        private void DetailTabChanged(object pSender, TabControlSelectionChangedEventArgs pE)
        {
            // The previous override cursor is kept and restored instead of being reset to null,
            // since this handler can run while another handler has set the wait cursor.
            System.Windows.Input.Cursor oldCur = System.Windows.Input.Mouse.OverrideCursor;
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                if (this.DetailTab.SelectedIndex == 2)
                {
                    using (var dal = new DalContainer())
                    {
                        this.DataBindLieferanten(this.EditProdukt, dal);
                    }
                }
                else if (this.DetailTab.SelectedIndex == 3)
                {
                    using (var dal = new DalContainer())
                    {
                        this.DataBindHistorie(this.EditProdukt, dal);
                    }
                }
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = oldCur;
            }
        }

        #region Helper

        private Kunde GetCurrentLieferant()
        {
            return this.lieferantenGridControl.CurrentItem as Kunde;
        }

        /// <summary>
        /// Builds one history row per position of the product, reloaded from the given context;
        /// with no product or no match the grid is bound to an empty array.
        /// </summary>
        private void DataBindHistorie(Produkt selectedProdukt, DalContainer dal)
        {
            List<ProduktPositionHistorieViewItem> items = new List<ProduktPositionHistorieViewItem>();
            if (selectedProdukt != null)
            {
                if (dal.Produkte != null)
                {
                    Produkt produkt = dal.Produkte.FirstOrDefault(x => x.ID == selectedProdukt.ID);

                    if (produkt != null)
                    {
                        var positionen = produkt.Positionen.ToList();

                        foreach (Position pos in positionen)
                        {
                            // Dokumente.Calc is run on each position's documents before the view
                            // item is built from that position.
                            pos.Dokumente.Calc();

                            // Index is 1-based in load order, e.g. three positions get 1, 2 and 3;
                            // it only breaks ties after date and type in the sort below.
                            items.Add(new ProduktPositionHistorieViewItem(pos, items.Count + 1));
                        }
                    }
                }
            }

            this.historieGrid.ItemsSource =
                items.OrderByDescending(x => x.DokumentDatum).ThenBy(x => x.Typ).ThenBy(x => x.Index).ToArray();
        }

        /// <summary>
        /// Loads all suppliers into kundenListe, reapplies the current search text, and binds the
        /// product's assigned suppliers sorted by Nummer descending.
        /// </summary>
        private void DataBindLieferanten(Produkt selectedProdukt, DalContainer dal)
        {
            Common.Dbg("DataBindLieferanten");
            // The current item of the search grid is read before the lists are replaced, because
            // new instances would otherwise lose the selection.
            Kunde selectedLieferant = this.GetCurrentLieferant();

            // Sorting by Nummer runs in the query; the IstLieferant filter runs in memory after
            // ToList.
            this.kundenListe = dal.Kunden.OrderByDescending(x => x.Nummer).ToList().Where(x => x.IstLieferant).ToList();
            this.SearchKundenInContext(this.tbKundenSearch.Text);

            if (selectedProdukt != null)
            {
                if (dal.Produkte != null)
                {
                    Produkt prod = dal.Produkte.FirstOrDefault(x => x.ID == selectedProdukt.ID);
                    if (prod != null)
                    {
                        this.lieferantenProduktGridControl.ItemsSource =
                            prod.Lieferanten.OrderByDescending(x => x.Nummer).ToList();
                    }
                }
            }

            // If the supplier that was current in the search grid is also assigned to the product,
            // it is made current in the product's supplier grid, matched by ID because the
            // instances come from a new context.
            if (selectedLieferant != null)
            {
                var itemsSource = this.lieferantenProduktGridControl.ItemsSource as IEnumerable<Kunde>;
                if (itemsSource != null)
                {
                    this.lieferantenProduktGridControl.CurrentItem = itemsSource.FirstOrDefault(x => x.ID == selectedLieferant.ID);
                }
            }
        }

        /// <summary>
        /// Each edit stops and restarts the timer, so the search runs only after the input has been
        /// quiet for the full interval.
        /// </summary>
        private void TbKundenSearchEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (this.kundenTimer != null)
            {
                this.kundenTimer.Stop();
                this.kundenTimer.Start();
            }
        }

        private void KundenTimerTick(object sender, EventArgs e)
        {
            if (this.kundenTimer != null)
            {
                // Stopping here makes the debounce fire once per pause instead of repeating every
                // interval.
                this.kundenTimer.Stop();
            }

            this.SearchKundenInContext(this.tbKundenSearch.Text);
        }

        /// <summary>
        /// Filters kundenListe with Helpers.SearchInKunden and rebinds the search grid, then
        /// restores the previous selection by ID and the previous cursor.
        /// </summary>
        private void SearchKundenInContext(string pSearch)
        {
            System.Windows.Input.Cursor oldCur = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            var selectedItem = this.lieferantenGridControl.CurrentItem as Kunde;

            var results = Helpers.SearchInKunden(pSearch, this.kundenListe);
            this.lieferantenGridControl.ItemsSource = results.ToList();

            if (selectedItem != null)
            {
                var itemsSource = this.lieferantenGridControl.ItemsSource as IList<Kunde>;
                this.lieferantenGridControl.CurrentItem = itemsSource.FirstOrDefault(x => x.ID == selectedItem.ID);
            }


            System.Windows.Input.Mouse.OverrideCursor = oldCur;
        }

        private void MarkAsDirtyEditValueChanged(
            object pSender,
            DevExpress.Xpf.Editors.EditValueChangedEventArgs pE)
        {
        }

        private void MarkAsDirtyCheckEditClick(object pSender, System.Windows.RoutedEventArgs pE)
        {
        }

        /// <summary>
        /// Clearing the text raises EditValueChanged, which restarts the timer, so the unfiltered
        /// supplier list returns after the delay.
        /// </summary>
        private void BtnKundenSearchClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                this.tbKundenSearch.Text = string.Empty;
            }
            catch (Exception pEx)
            {
                Common.HandleException(pEx);
            }
        }

        #endregion Helper

        #region Helper

        /// <summary>
        /// Shared setup for both opening paths; it runs before DataContext is set, so the product's
        /// bound Ust replaces the default VAT selection.
        /// </summary>
        private void Init()
        {
            this.CheckVisbility();

            this.tbUst.ItemsSource = EinstellungCache.GetMwst;
            this.tbUst.SelectedIndex = EinstellungCache.StandardMwstIndex;

            // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, so the
            // setting is read as milliseconds, e.g. 300 gives a 0.3 second debounce.
            this.kundenTimer.Interval = new TimeSpan(0, 0, 0, 0, Properties.Settings.Default.InputTimerDeleay);
            this.kundenTimer.Tick += this.KundenTimerTick;
        }

        /// <summary>
        /// Applies settings and version options: the price caption follows the gross or net
        /// setting, masks come from the cache, and each custom field is shown or hidden both as an
        /// editor and as a history column.
        /// </summary>
        private void CheckVisbility()
        {
            if (EinstellungCache.PreiseSindBrutto)
            {
                this.lCPreis.Caption = "Preis (Brutto)";
            }
            else
            {
                this.lCPreis.Caption = "Preis (Netto)";
            }

            this.tbPreis.Mask = EinstellungCache.PreisMask;
            this.tbEinkaufspreis.Mask = EinstellungCache.PreisMask;
            this.tbMaximalpreis.Mask = EinstellungCache.PreisMask;
            this.tbMinimalpreis.Mask = EinstellungCache.PreisMask;

            this.tbMinimalbestand.Mask = EinstellungCache.MengeMask;
            this.tbMaximalbestand.Mask = EinstellungCache.MengeMask;
            this.tbBestand.Mask = EinstellungCache.MengeMask;

            this.lgLager.Visibility = VersionCache.UsesLagerVisibility;
            this.lgFelder.Visibility = VersionCache.UsesFelderVisibility;
            this.TabItemLieferanten.Visibility = VersionCache.UsesLieferantenVisibility;

            Helpers.CheckVisibility(this.lcFeld1, EinstellungCache.Aktuelle.ProdukteFeld1);
            Helpers.CheckVisibility(this.lcFeld2, EinstellungCache.Aktuelle.ProdukteFeld2);
            Helpers.CheckVisibility(this.lcFeld3, EinstellungCache.Aktuelle.ProdukteFeld3);
            Helpers.CheckVisibility(this.lcFeld4, EinstellungCache.Aktuelle.ProdukteFeld4);
            Helpers.CheckVisibility(this.lcFeld5, EinstellungCache.Aktuelle.ProdukteFeld5);

            Helpers.CheckVisibility(this.lcZahl1, EinstellungCache.Aktuelle.ProduktZahl1);
            Helpers.CheckVisibility(this.lcZahl2, EinstellungCache.Aktuelle.ProduktZahl2);
            Helpers.CheckVisibility(this.lcZahl3, EinstellungCache.Aktuelle.ProduktZahl3);
            Helpers.CheckVisibility(this.lcZahl4, EinstellungCache.Aktuelle.ProduktZahl4);
            Helpers.CheckVisibility(this.lcZahl5, EinstellungCache.Aktuelle.ProduktZahl5);

            Helpers.CheckVisibility(this.hgFeld1, EinstellungCache.Aktuelle.ProdukteFeld1);
            Helpers.CheckVisibility(this.hgFeld2, EinstellungCache.Aktuelle.ProdukteFeld2);
            Helpers.CheckVisibility(this.hgFeld3, EinstellungCache.Aktuelle.ProdukteFeld3);
            Helpers.CheckVisibility(this.hgFeld4, EinstellungCache.Aktuelle.ProdukteFeld4);
            Helpers.CheckVisibility(this.hgFeld5, EinstellungCache.Aktuelle.ProdukteFeld5);

            Helpers.CheckVisibility(this.hgZahl1, EinstellungCache.Aktuelle.ProduktZahl1);
            Helpers.CheckVisibility(this.hgZahl2, EinstellungCache.Aktuelle.ProduktZahl2);
            Helpers.CheckVisibility(this.hgZahl3, EinstellungCache.Aktuelle.ProduktZahl3);
            Helpers.CheckVisibility(this.hgZahl4, EinstellungCache.Aktuelle.ProduktZahl4);
            Helpers.CheckVisibility(this.hgZahl5, EinstellungCache.Aktuelle.ProduktZahl5);

            // History number columns get their own edit settings so they display with the price
            // mask.
            this.hgZahl1.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            this.hgZahl2.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            this.hgZahl3.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            this.hgZahl4.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            this.hgZahl5.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();

            this.hgZahl1.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            this.hgZahl2.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            this.hgZahl3.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            this.hgZahl4.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
            this.hgZahl5.EditSettings.DisplayFormat = EinstellungCache.PreisMask;
        }

        /// <summary>
        /// Copies values from the controls onto the product instead of relying on the bindings;
        /// numeric fields are parsed from their masked DisplayText.
        /// </summary>
        private bool MapProdukt(Produkt produkt, bool pSaveBild)
        {
            // Convert.ToInt32 throws on empty or non-numeric text, which aborts Save before
            // anything is written.
            produkt.Nummer = Convert.ToInt32(this.tbNummer.Text);
            produkt.Name = this.tbName.Text;
            produkt.Artikelnummer = this.tbArtikelnummer.Text;
            produkt.Kategorie = this.tbKategorie.Text;
            produkt.Einheit = this.tbEinheit.Text;
            produkt.Ust = Common.GetDecimal(this.tbUst.EditValue.ToNullString());

            if (EinstellungCache.PreiseSindBrutto)
            {
                // In gross mode the entered price is converted to net by dividing by 1 + Ust, e.g.
                // 119 with Ust 0.19 gives 100; Ust is assigned above so the new rate is the one
                // used.
                produkt.Nettopreis = (Common.GetDecimal(this.tbPreis.DisplayText) / (produkt.Ust + 1));
            }
            else
            {
                produkt.Nettopreis = Common.GetDecimal(this.tbPreis.DisplayText);
            }

            produkt.Maximalerrabatt = Common.GetDecimalFromPercent(this.tbMaximalerrabatt.DisplayText);
            produkt.Einkaufspreis = Common.GetDecimal(this.tbEinkaufspreis.DisplayText);
            produkt.Minimalpreis = Common.GetDecimal(this.tbMinimalpreis.DisplayText);
            produkt.Maximalpreis = Common.GetDecimal(this.tbMaximalpreis.DisplayText);

            produkt.Barcode = this.tbBarcode.Text;

            produkt.Verfügbar = this.chkVerfügbar.IsChecked.GetValueOrDefault(false);
            produkt.Lager = this.chkLager.IsChecked.GetValueOrDefault(false);

            produkt.Bestand = Common.GetDecimal(this.tbBestand.DisplayText);
            produkt.Maximalbestand = Common.GetDecimal(this.tbMaximalbestand.DisplayText);
            produkt.Minimalbestand = Common.GetDecimal(this.tbMinimalbestand.DisplayText);

            produkt.Feld1 = this.tbFeld1.Text;
            produkt.Feld2 = this.tbFeld2.Text;
            produkt.Feld3 = this.tbFeld3.Text;
            produkt.Feld4 = this.tbFeld4.Text;
            produkt.Feld5 = this.tbFeld5.Text;

            produkt.Zahl1 = Common.GetDecimal(this.tbZahl1.DisplayText);
            produkt.Zahl2 = Common.GetDecimal(this.tbZahl2.DisplayText);
            produkt.Zahl3 = Common.GetDecimal(this.tbZahl3.DisplayText);
            produkt.Zahl4 = Common.GetDecimal(this.tbZahl4.DisplayText);
            produkt.Zahl5 = Common.GetDecimal(this.tbZahl5.DisplayText);

            produkt.Beschreibung = this.tbBeschreibung.Text;
            produkt.Kommentar = this.tbKommentar.Text;

            // Without a picture change Bild is left untouched.
            if (pSaveBild)
            {
                produkt.Bild = Common.BufferFromImage(this.bildImage.Source as System.Windows.Media.Imaging.BitmapImage);
            }

            return true;
        }

        private void SaveEinstellungen()
        {
            EinstellungCache.Save();
        }

        #endregion Helper
    }
}
