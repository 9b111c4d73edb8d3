/*
 * Renames an account or category value across the bookings passed in by the caller. On load and on
 * each checkbox click, DataBind refills both combo boxes: the original-name list always comes from
 * the passed bookings, while the new-name list can also draw on the chart-of-accounts lists and on
 * all bookings. OK renames matching view items in place, copies their fields onto the matching
 * database rows in a single save and closes with a true result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EasyFirma.Dal;
using EasyFirma.Konfig;
using EasyFirma.Reports.DataSources;
using EasyFirma.UserControls.ViewItems;

namespace EasyFirma.Forms
{
	/// <summary>
	/// Interaction logic for RenameWindow.xaml
	/// </summary>
	internal partial class RenameWindow
	{
		/// <summary>
		/// The caller's own booking objects, so renames made here are visible to the caller without
		/// reloading.
		/// </summary>
		private readonly List<AusgabenViewItem> _buchungenSource;
		/// <summary>
		/// Only read, to offer extra new names when the all-accounts box is checked.
		/// </summary>
		private readonly List<AusgabenViewItem> _allBuchungen; 

		internal RenameWindow(ReportEaDataSource pEinnahmenAusgabenList, List<AusgabenViewItem> pAusgabenList)
		{
			InitializeComponent();

			_buchungenSource = pEinnahmenAusgabenList;
			_allBuchungen = pAusgabenList; 
		}

		private void BtnAbbruchClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void BtnExitClick(object sender, RoutedEventArgs e)
		{
			var orgCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				
				var defNameOrg = cbKontoOriginal.SelectedItem.ToNullString();
				var defNameNew = cbKontoNeu.Text.ToNullString();
				var renamed = new List<AusgabenViewItem>();

				// If either name is blank nothing is written, yet the dialog still closes with a
				// true result.
				if (!string.IsNullOrWhiteSpace(defNameOrg) && !string.IsNullOrWhiteSpace(defNameNew))
				{
					using (var db = new DalContainer())
					{
						foreach (var item in _buchungenSource)
						{
							var change = false;
							// Konto and Kategorie are checked separately, so a booking holding the
							// old name in both fields has both renamed.
							if (item.Konto == defNameOrg)
							{
								change = true;
							}
							if (item.Kategorie == defNameOrg)
							{
								change = true;
							}
							if (change)
							{
								// A booking with no database row keeps the renamed values in
								// memory only.
								renamed.Add(item);
								var buc = db.Buchungen.FirstOrDefault(x => x.ID == item.Id);
								if (buc != null)
								{
									buc.Konto = item.Konto == defNameOrg ? defNameNew : item.Konto;
									buc.GKonto = item.Kategorie == defNameOrg ? defNameNew : item.Kategorie;
								}
							}
						}
						
						db.SaveChanges(); 
					}
				}

				foreach (var item in renamed)
				{
					if (item.Konto == defNameOrg)
					{
						item.Konto = defNameNew;
					}
					if (item.Kategorie == defNameOrg)
					{
						item.Kategorie = defNameNew;
					}
				}

				DialogResult = true;
			}
			catch (Exception ex)
			{
				// On failure the dialog stays open, and view items keep their previous
				// names.
				EasyFirma.Konfig.Common.HandleException(ex);
				EasyFirma.Konfig.Common.ShowExcpeptionMessageBox(ex);
			}
			finally
			{
				Mouse.OverrideCursor = orgCursor;
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				DataBind();

			}
			catch (Exception ex)
			{
				EasyFirma.Konfig.Common.HandleException(ex);
			}
		}

		private void DataBind()
		{
			// Original names come only from the bookings being edited; the new-name list starts
			// from the same set and is widened below.
			var originalNamen = EinstellungCache.GetAusgabenKonto(_buchungenSource).Union(EinstellungCache.GetAusgabenKategorie(_buchungenSource));
			var neueNamen = EinstellungCache.GetAusgabenKonto(_buchungenSource).Union(EinstellungCache.GetAusgabenKategorie(_buchungenSource));
			IEnumerable<string> kontenplanNamen;
			if (chkUseKontenplan.IsChecked == true)
			{
				kontenplanNamen = EinstellungCache.KontenplanAusgabenList.Union(EinstellungCache.KontenplanAnfangBuchungenList)
								.Union(EinstellungCache.KontenplanZahlungsmittelList).Union(EinstellungCache.KontenplanPrivatList)
								.Union(EinstellungCache.KontenplanSonstigeErtragskontoList);
				neueNamen = neueNamen.Union(kontenplanNamen);
			}

			if (chkUseAlleKonten.IsChecked == true)
			{
				neueNamen = neueNamen.Union(EinstellungCache.GetAusgabenKonto(_allBuchungen).Union(EinstellungCache.GetAusgabenKategorie(_allBuchungen)));
			}

			// Names starting with KontenplanErtragskonto are never offered in either list.
			cbKontoOriginal.ItemsSource = originalNamen.Distinct().Where(x => !x.StartsWith(EinstellungCache.KontenplanErtragskonto)).OrderBy(x => x).ToList();
			cbKontoNeu.ItemsSource = neueNamen.Distinct().Where(x => !x.StartsWith(EinstellungCache.KontenplanErtragskonto)).OrderBy(x => x).ToList();
		}

		private void ChkUseKontenplan_OnClick(object pSender, RoutedEventArgs pE)
		{
			try
			{
				DataBind();
			}
			catch (Exception ex)
			{
				EasyFirma.Konfig.Common.HandleException(ex);
			}
		}

		private void ChkUseAlleKonten_OnClick(object pSender, RoutedEventArgs pE)
		{
			try
			{
				DataBind();
			}
			catch (Exception ex)
			{
				EasyFirma.Konfig.Common.HandleException(ex);
			}
		}
	}
}
