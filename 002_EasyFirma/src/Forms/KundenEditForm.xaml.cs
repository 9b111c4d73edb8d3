/*
 * Dialog code behind for one customer or supplier record, driven by the two entry points Init and
 * Edit. Both fill the combo boxes from EinstellungCache, set field visibility, and bind a
 * KundenViewItem as DataContext. Saving copies every control value into the entity from GetKunde
 * and writes it as an update through a new DalContainer. Cancel removes the record only when it
 * came from Init, and Delete removes it after the user confirms. The _isEdit flag, set by Init or
 * Edit, tells the buttons which case applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Forms
{
	public partial class KundenEditForm : Window
	{
		/// <summary>
		/// False after Init and true after Edit; BtnAbbruchClick deletes EditKunde only while this
		/// is false.
		/// </summary>
		private bool _isEdit;

		public KundenEditForm()
		{
			InitializeComponent();
		}

		public KundenViewItem EditKunde { get; set; }

		/// <summary>
		/// Builds EditKunde from KundenDal.Generate and hands pKundenViewItem to its OverWrite, so
		/// the controls bind to the new item and not to the caller's.
		/// </summary>
		public void Init(KundenViewItem pKundenViewItem)
		{
			Init();

			EditKunde = new KundenViewItem(KundenDal.Generate());
			EditKunde.OverWrite(pKundenViewItem);
			DataContext = EditKunde;
			rbPrivat.IsChecked = EditKunde.Typ.ToNullString().StartsWith(Enum.GetName(typeof(KundenTyp), KundenTyp.Privat));

			_isEdit = false;
		}

		/// <summary>
		/// Binds the caller's item itself, with no copy in between.
		/// </summary>
		public void Edit(KundenViewItem pKundenViewItem)
		{
			Init();

			EditKunde = pKundenViewItem;
			DataContext = EditKunde;
			rbPrivat.IsChecked = EditKunde.Typ.ToNullString().StartsWith(Enum.GetName(typeof(KundenTyp), KundenTyp.Privat));

			_isEdit = true;
		}
		/// <summary>
		/// Only a Yes answer deletes the record and closes the dialog with true; No leaves it open,
		/// and an exception is logged and shown while the dialog stays open.
		/// </summary>
		private void BtnDeleteClick(object pSender, RoutedEventArgs pE)
		{
			try
			{
				String question = String.Format("Sind Sie sicher \"{0}\" mit der Nummer \"{1}\" zu löschen?",
					EditKunde.Bezeichnung,EditKunde.Nummer);
				MessageBoxResult result = MessageBox.Show(question, "Kunde löschen?", MessageBoxButton.YesNo, MessageBoxImage.Question);
				if (result == MessageBoxResult.Yes)
				{
					KundenDal.DeleteKunde(EditKunde);
					EditKunde = null;
					DialogResult = true;
				}
			}
			catch (Exception e)
			{
				Common.HandleException(e);
				Common.ShowExcpeptionMessageBox(e);
			}
		}

		private void BtnAbbruchClick(object pSender, RoutedEventArgs pE)
		{
			try
			{
				// A record from Init is removed on cancel, while an edited record stays as it is.
				if (!_isEdit)
				{
					KundenDal.DeleteKunde(EditKunde);
					EditKunde = null;
				}

				SaveEinstellungen();

				DialogResult = false;
			}
			catch (Exception e)
			{
				Common.HandleException(e);
				Common.ShowExcpeptionMessageBox(e);
			}
		}

		/// <summary>
		/// The dialog closes with true only when MapKunde succeeds and the update is written;
		/// otherwise it stays open.
		/// </summary>
		private void BtnExitClick(object sender, RoutedEventArgs e)
		{
			bool saved = false;
			try
			{
				Kunde kunde = EditKunde.GetKunde();
				using (DalContainer dalcontainer = new DalContainer())
				{
					// When mapping fails, nothing is written, but the settings are still saved.
					if (MapKunde(kunde))
					{
						// The entity comes from GetKunde and not from this context, so it is
						// attached and then marked Modified. SaveChanges then issues an update of
						// every column of the existing row.
						dalcontainer.Attach(kunde);
						dalcontainer.ObjectStateManager.ChangeObjectState(kunde, System.Data.EntityState.Modified);
						dalcontainer.SaveChanges();
						saved = true;
					}
				}
				SaveEinstellungen();
			}
			catch (Exception excepiton)
			{
				Common.HandleException(excepiton);
				Common.ShowExcpeptionMessageBox(excepiton);
			}
			finally
			{
				if (saved)
				{
					DialogResult = true;
				}
			}
		}

		private void BtnUidClick(object pSender, RoutedEventArgs pE)
		{
			Helpers.CheckUid(tbUid.Text);
		}

		private void Init()
		{
			tbAnrede.ItemsSource = EinstellungCache.GetAnreden();
			tbTitel.ItemsSource = EinstellungCache.GetTitel();
			tbLiefPlz.ItemsSource = EinstellungCache.GetPlz();
			// Address and delivery-address boxes share the same list objects for PLZ, Ort and
			// Land.
			tbAdrPlz.ItemsSource = tbLiefPlz.ItemsSource;
			tbLiefOrt.ItemsSource = EinstellungCache.GetOrt();
			tbAdrOrt.ItemsSource = tbLiefOrt.ItemsSource;
			tbLiefLand.ItemsSource = EinstellungCache.GetLand();
			tbAdrLand.ItemsSource = tbLiefLand.ItemsSource;
			tbGruppe.ItemsSource = EinstellungCache.GetGruppen();

			tbFeld1.ItemsSource = EinstellungCache.GetKundenFeld1();
			tbFeld2.ItemsSource = EinstellungCache.GetKundenFeld2();
			tbFeld3.ItemsSource = EinstellungCache.GetKundenFeld3();
			tbFeld4.ItemsSource = EinstellungCache.GetKundenFeld4();
			tbFeld5.ItemsSource = EinstellungCache.GetKundenFeld5();

			CheckVisbility();
		}

		/// <summary>
		/// Group and supplier visibility come from VersionCache, and each Feld and Zahl item is
		/// passed to Helpers.CheckVisibility with its own setting.
		/// </summary>
		private void CheckVisbility()
		{
			lgFelder.Visibility = VersionCache.UsesFelderVisibility;
			LieferantLCI.Visibility = VersionCache.UsesLieferantenVisibility;

			Helpers.CheckVisibility(lcFeld1, EinstellungCache.Aktuelle.KundenFeld1);
			Helpers.CheckVisibility(lcFeld2, EinstellungCache.Aktuelle.KundenFeld2);
			Helpers.CheckVisibility(lcFeld3, EinstellungCache.Aktuelle.KundenFeld3);
			Helpers.CheckVisibility(lcFeld4, EinstellungCache.Aktuelle.KundenFeld4);
			Helpers.CheckVisibility(lcFeld5, EinstellungCache.Aktuelle.KundenFeld5);

			Helpers.CheckVisibility(lcZahl1, EinstellungCache.Aktuelle.KundeZahl1);
			Helpers.CheckVisibility(lcZahl2, EinstellungCache.Aktuelle.KundeZahl2);
			Helpers.CheckVisibility(lcZahl3, EinstellungCache.Aktuelle.KundeZahl3);
			Helpers.CheckVisibility(lcZahl4, EinstellungCache.Aktuelle.KundeZahl4);
			Helpers.CheckVisibility(lcZahl5, EinstellungCache.Aktuelle.KundeZahl5);
		}

		private bool MapKunde(Kunde pKunde)
		{
			bool ret;
			try
			{
				// A null radio state counts as Privat. The Lieferant box then turns the type into
				// the supplier variant; for example Firma plus a ticked Lieferant is stored as the
				// name "FirmaLieferant".
				pKunde.Typ = rbPrivat.IsChecked.GetValueOrDefault(true) ? Enum.GetName(typeof(KundenTyp), KundenTyp.Privat) : Enum.GetName(typeof(KundenTyp), KundenTyp.Firma);
				if (tbLieferant.IsChecked.GetValueOrDefault(false))
				{
					if (pKunde.Typ == Enum.GetName(typeof(KundenTyp), KundenTyp.Privat))
					{
						pKunde.Typ = Enum.GetName(typeof(KundenTyp), KundenTyp.PrivatLieferant);
					}
					else
					{
						pKunde.Typ = Enum.GetName(typeof(KundenTyp), KundenTyp.FirmaLieferant);
					}
				}
				pKunde.Firma = tbFirma.Text;
				pKunde.Abteilung = tbAbteilung.Text.CleanUp();
				pKunde.Kundenreferenz = tbKundenreferenz.Text;
				// Text that is not a whole number, such as an empty box, makes Convert.ToInt32
				// throw, which ends mapping with false.
				pKunde.Nummer = Convert.ToInt32(tbNummer.Text);
				pKunde.Name = tbName.Text.CleanUp();
				pKunde.Anrede = tbAnrede.Text.CleanUp();
				pKunde.Titel = tbTitel.Text.CleanUp();
				pKunde.Vorname = tbVorname.Text.CleanUp();
				pKunde.Nachname = tbNachname.Text.CleanUp();
				pKunde.Email = tbEmail.Text.CleanUp();
				pKunde.Email2 = tbEmail2.Text.CleanUp();
				pKunde.Homepage = tbHomepage.Text.CleanUp();
				pKunde.Telefon = tbTelefon.Text.CleanUp();
				pKunde.Mobil = tbMobil.Text.CleanUp();
				pKunde.Fax = tbFax.Text.CleanUp();
				pKunde.Uid = tbUid.Text.CleanUp();
				pKunde.Steuernummer = tbSteuernummer.Text.CleanUp();
				pKunde.RabattProzent = Common.GetDecimalFromPercent(tbRabattProzent.DisplayText);
				// The box is labelled "Keine MwSt", so ticking it stores false.
				pKunde.VerrechneMwst = !tbVerrechneMwst.IsChecked;
				pKunde.Gruppe = tbGruppe.Text.CleanUp();
				pKunde.AdrStrasse = tbAdrStrasse.Text.CleanUp();
				pKunde.AdrPlz = tbAdrPlz.Text.CleanUp();
				pKunde.AdrOrt = tbAdrOrt.Text.CleanUp();
				pKunde.AdrLand = tbAdrLand.Text.CleanUp();
				pKunde.AdrPostfach = tbAdrPostfach.Text;
				pKunde.LiefStrasse = tbLiefStrasse.Text.CleanUp();
				pKunde.LiefPlz = tbLiefPlz.Text.CleanUp();
				pKunde.LiefOrt = tbLiefOrt.Text.CleanUp();
				pKunde.LiefLand = tbLiefLand.Text.CleanUp();
				pKunde.LiefPostfach = tbLiefPostfach.Text;
				pKunde.Kommentar = tbKommentar.Text;
				pKunde.LiefIstAdr = tbLiefIstAdr.IsChecked.GetValueOrDefault(false);

				pKunde.Feld1 = tbFeld1.Text;
				pKunde.Feld2 = tbFeld2.Text;
				pKunde.Feld3 = tbFeld3.Text;
				pKunde.Feld4 = tbFeld4.Text;
				pKunde.Feld5 = tbFeld5.Text;

				pKunde.Zahl1 = Common.GetDecimal(tbZahl1.DisplayText);
				pKunde.Zahl2 = Common.GetDecimal(tbZahl2.DisplayText);
				pKunde.Zahl3 = Common.GetDecimal(tbZahl3.DisplayText);
				pKunde.Zahl4 = Common.GetDecimal(tbZahl4.DisplayText);
				pKunde.Zahl5 = Common.GetDecimal(tbZahl5.DisplayText);

				pKunde.Iban = tbIban.Text.CleanUp();
				pKunde.Bic = tbBic.Text.CleanUp();

				ret = true;
			}
			catch (Exception e)
			{
				Common.HandleException(e);
				Common.ShowExcpeptionMessageBox(e);
				ret = false;
			}
			return ret;
		}

		private void SaveEinstellungen()
		{
			EinstellungCache.Save();
		}
	}
}
