/*
 * Shows six radio buttons, one per document type, and turns each button's Checked into its own
 * bubbling routed event so a parent can react to the chosen type. On every load it hides the types
 * the licence edition leaves out. Only on the first load does it select Rechnung, and that first
 * Rechnung check raises no event. Code can switch the selection through Check, which raises the
 * matching event just as a user click would.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using EasyFirma.Konfig;
using DesignerProperties = System.ComponentModel.DesignerProperties;

namespace EasyFirma.SubControls
{
    public partial class DokumentSelectControl : UserControl
    {
        /// <summary>
        /// Set after the first Loaded so the default Rechnung selection is made only once; Loaded
        /// can run again when the control re-enters the visual tree, and without this guard it
        /// would overwrite the user's choice.
        /// </summary>
        private bool IsInit;

        //CustomRoutedEvents 
        // =========================================
        public delegate void DokumentSelectEventHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// Six bubbling events share one handler signature; a parent can use the CLR events below
        /// or attach a handler for the routed event on any ancestor.
        /// </summary>
        public static RoutedEvent AngebotCheckedEvent = EventManager.RegisterRoutedEvent("AngebotCheckedEvent", RoutingStrategy.Bubble, typeof(DokumentSelectEventHandler), typeof(DokumentSelectControl));
        public static RoutedEvent RechnungCheckedEvent = EventManager.RegisterRoutedEvent("RechnungCheckedEvent", RoutingStrategy.Bubble, typeof(DokumentSelectEventHandler), typeof(DokumentSelectControl));
        public static RoutedEvent GutschriftCheckedEvent = EventManager.RegisterRoutedEvent("GutschriftCheckedEvent", RoutingStrategy.Bubble, typeof(DokumentSelectEventHandler), typeof(DokumentSelectControl));
        public static RoutedEvent LieferscheinCheckedEvent = EventManager.RegisterRoutedEvent("LieferscheinCheckedEvent", RoutingStrategy.Bubble, typeof(DokumentSelectEventHandler), typeof(DokumentSelectControl));
        public static RoutedEvent AuftragCheckedEvent = EventManager.RegisterRoutedEvent("AuftragCheckedEvent", RoutingStrategy.Bubble, typeof(DokumentSelectEventHandler), typeof(DokumentSelectControl));
        public static RoutedEvent BestellungCheckedEvent = EventManager.RegisterRoutedEvent("BestellungCheckedEvent", RoutingStrategy.Bubble, typeof(DokumentSelectEventHandler), typeof(DokumentSelectControl));

        /// <summary>
        /// True until rbRechnung is checked for the first time; that first check, normally the
        /// default made in UserControlLoaded, raises nothing.
        /// </summary>
        private bool firstChecked = true;

        //Konstruktoren
        //==========================================
        public DokumentSelectControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// All buttons are cleared first, so the target always goes from unchecked to checked and
        /// WPF fires its Checked handler even when that type was already selected. Example: with
        /// Rechnung selected, Check(Rechnung) sets it false, then true, and RechnungChecked goes
        /// out again unless this is the very first Rechnung check. A DokumentTyp without a case
        /// leaves every button unchecked.
        /// </summary>
        public void Check(DokumentTyp pDokumentTyp)
        {
            rbAngebot.IsChecked = false;
            rbRechnung.IsChecked = false;
            rbAuftrag.IsChecked = false;
            rbLieferschein.IsChecked = false;
            rbGutschrift.IsChecked = false;
            rbBestellung.IsChecked = false;

            switch (pDokumentTyp)
            {
                case DokumentTyp.Angebot:
                    rbAngebot.IsChecked = true;
                    break;
                case DokumentTyp.Rechnung:
                    rbRechnung.IsChecked = true;
                    break;
                case DokumentTyp.Auftragsbestätigung:
                    rbAuftrag.IsChecked = true;
                    break;
                case DokumentTyp.Lieferschein:
                    rbLieferschein.IsChecked = true;
                    break;
                case DokumentTyp.Gutschrift:
                    rbGutschrift.IsChecked = true;
                    break;
                case DokumentTyp.Bestellung:
                    rbBestellung.IsChecked = true;
                    break;
            }
        }

        #region CustomRoutedEvents

        /// <summary>
        /// Each accessor pair only forwards to AddHandler/RemoveHandler, so subscribers are kept by
        /// WPF's routed-event store against the static RoutedEvent, not in a delegate field.
        /// </summary>
        public new event DokumentSelectEventHandler AngebotChecked
        {
            add { AddHandler(AngebotCheckedEvent, value); }
            remove { RemoveHandler(AngebotCheckedEvent, value); }
        }

        public new event DokumentSelectEventHandler RechnungChecked
        {
            add { AddHandler(RechnungCheckedEvent, value); }
            remove { RemoveHandler(RechnungCheckedEvent, value); }
        }

        public new event DokumentSelectEventHandler GutschriftChecked
        {
            add { AddHandler(GutschriftCheckedEvent, value); }
            remove { RemoveHandler(GutschriftCheckedEvent, value); }
        }

        public new event DokumentSelectEventHandler LieferscheinChecked
        {
            add { AddHandler(LieferscheinCheckedEvent, value); }
            remove { RemoveHandler(LieferscheinCheckedEvent, value); }
        }

        public new event DokumentSelectEventHandler AuftragChecked
        {
            add { AddHandler(AuftragCheckedEvent, value); }
            remove { RemoveHandler(AuftragCheckedEvent, value); }
        }

        public new event DokumentSelectEventHandler BestellungChecked
        {
            add { AddHandler(BestellungCheckedEvent, value); }
            remove { RemoveHandler(BestellungCheckedEvent, value); }
        }

        #endregion CustomRoutedEvents

        /// <summary>
        /// Only the first check is swallowed before the flag is cleared; every later check,
        /// including those made by Check, raises RechnungCheckedEvent.
        /// </summary>
        private void RbRechnungChecked(object sender, RoutedEventArgs e)
        {
            if (firstChecked)
            {
                firstChecked = false;
                return;
            }

            var newEventArgs = new RoutedEventArgs(RechnungCheckedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Unlike Rechnung, the other five buttons raise their event on every check, including the
        /// first.
        /// </summary>
        private void RbAuftragChecked(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(AuftragCheckedEvent);
            RaiseEvent(newEventArgs);
        }

        private void RbLieferscheinChecked(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(LieferscheinCheckedEvent);
            RaiseEvent(newEventArgs);
        }

        private void RbGutschriftChecked(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(GutschriftCheckedEvent);
            RaiseEvent(newEventArgs);
        }

        private void RbAngebotChecked(object sender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(AngebotCheckedEvent);
            RaiseEvent(newEventArgs);
        }

        private void RbBestellungChecked(object pSender, RoutedEventArgs e)
        {
            var newEventArgs = new RoutedEventArgs(BestellungCheckedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Basic hides Angebot, Auftrag, Lieferschein and Gutschrift, Standard hides Auftrag,
        /// Lieferschein and Gutschrift, and Demo, Premium and Ulitmate show all of them. Hidden
        /// rather than Collapsed keeps the remaining buttons in their places. The design-mode
        /// return keeps the designer away from VersionCache.
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            switch (VersionCache.VersionCode)
            {
                case VersionCodes.Basic:
                    rbAngebot.Visibility = Visibility.Hidden;
                    rbAuftrag.Visibility = Visibility.Hidden;
                    rbLieferschein.Visibility = Visibility.Hidden;
                    rbGutschrift.Visibility = Visibility.Hidden;
                    break;

                case VersionCodes.Standard:
                    rbAuftrag.Visibility = Visibility.Hidden;
                    rbLieferschein.Visibility = Visibility.Hidden;
                    rbGutschrift.Visibility = Visibility.Hidden;
                    break;

                case VersionCodes.Demo:
                case VersionCodes.Premium:
                case VersionCodes.Ulitmate:
                    break;
            }

            // Bestellung's visibility comes from the cache whatever the edition, and it is applied
            // again on every load.
            rbBestellung.Visibility = VersionCache.UsesBestellungenVisibility;

            if (IsInit)
                return;

            rbRechnung.IsChecked = true;

            IsInit = true;
        }
    }
}
