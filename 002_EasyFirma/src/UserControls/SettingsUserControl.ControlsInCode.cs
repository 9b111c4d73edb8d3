/*
 * Builds every control of the settings screen in code. The screen has one document panel per
 * settings area: letterhead, text blocks, numbering and tax, print templates and backup, licence
 * edition, custom fields, dunning levels and chart of accounts. The constructor runs
 * InitializeComponent first, which creates each control through small factory helpers that attach
 * its event handler, and only then sets the data context. Keystrokes and clicks from many inputs
 * go to the shared MarkAsDirty and RbMarkAsDirtyClick handlers, and five buttons lead to the same
 * BtnSaveClick. Because both WPF and Windows Forms namespaces are imported, the using aliases make
 * Control, CheckBox and RadioButton mean the WPF types.
 */
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using DevExpress.Xpf.Docking;
using EasyFirma.Collections;
using Control = System.Windows.Controls.Control;
using CheckBox = System.Windows.Controls.CheckBox;
using DevExpress.Xpf.Editors;
using EasyFirma.Properties;
using DocumentPanel = DevExpress.Xpf.Docking.DocumentPanel;
using EasyFirma.SubControls;
using EasyFirma.Wrappers;
using RadioButton = System.Windows.Controls.RadioButton;
using EasyFirma.MessageBox;
using DevExpress.Xpf.RichEdit;

namespace EasyFirma.UserControls
{
    public partial class SettingsUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// All these fields are assigned only in InitializeComponent, so they are null until the
        /// constructor has run it. Being internal, they can be read and set directly by other code
        /// of the assembly.
        /// </summary>
        internal DocumentGroup panelsDocumentGroup;
        internal DocumentPanel dpHome;
        internal DocumentPanel dpDokumente;
        internal System.Windows.Controls.Image bildImage;
        internal RtfTextControlUnbound tbKopfzeile;
        internal RtfTextControlUnbound tbAbsender;
        internal RtfTextControlUnbound tbFusszeile;
        internal DocumentPanel dpTexte;
        internal DokumentSelectControl DokumenteZeilenSelectControl;
        internal System.Windows.Controls.ComboBox cbKopftext;
        internal TextEdit tbKopftextName;
        internal RtfTextControl rtfKopftext;
        internal System.Windows.Controls.ComboBox cbHaupttext;
        internal TextEdit tbHaupttextName;
        internal RtfTextControl rtfHaupttext;
        internal System.Windows.Controls.ComboBox cbExtratext;
        internal TextEdit tbExtratextName;
        internal RtfTextControl rtfExtratext;
        internal System.Windows.Controls.ComboBox cbSchlusstext;
        internal TextEdit tbSchlusstextName;
        internal RtfTextControl rtfSchlusstext;
        /// <summary>
        /// Shares cbMailPersoenlicheAnredeEditValueChanged with cbMailPersoenlicheAnredeMahnung, so
        /// a change to either check edit runs the same handler.
        /// </summary>
        internal CheckEdit cbMailPersoenlicheAnrede;
        internal System.Windows.Controls.ComboBox cbEMail;
        internal TextEdit tbEMailName;
        /// <summary>
        /// A plain WPF TextBox whose PreviewKeyDown goes to MarkAsDirty. That event tunnels, so it
        /// fires for every key, arrows and navigation keys included, before the box itself handles
        /// it.
        /// </summary>
        internal System.Windows.Controls.TextBox tbEmailText;
        internal DocumentPanel dpNummern;
        internal LayoutGroup lgTexteAngebot;
        internal TextEdit tbAngebottext;
        internal TextEdit tbAngebotnummer;
        internal LayoutGroup lgTexteRechnung;
        internal TextEdit tbRechnungtext;
        internal TextEdit tbRechnungnummer;
        internal LayoutGroup lgTexteAuftrag;
        internal TextEdit tbAuftragtext;
        internal TextEdit tbAuftragnummer;
        internal LayoutGroup lgTexteLieferschein;
        internal TextEdit tbLieferscheintext;
        internal TextEdit tbLieferscheinnummer;
        internal LayoutGroup lgTexteGutschrift;
        internal TextEdit tbGutschrifttext;
        internal TextEdit tbGutschriftnummer;
        internal LayoutGroup lgTexteKunden;
        internal TextEdit tbKundentext;
        internal TextEdit tbKundennummer;
        internal LayoutGroup lgTexteProdukte;
        internal TextEdit tbProdukttext;
        internal TextEdit tbProduktnummer;
        internal LayoutGroup lgTexteVertraege;
        internal TextEdit tbVertragtext;
        internal TextEdit tbVertragnummer;
        internal LayoutGroup lgTexteBestellung;
        internal TextEdit tbBestellungtext;
        internal TextEdit tbBestellungnummer;
        internal LayoutGroup lgTexteMahnung;
        internal TextEdit tbMahnungtext;
        internal TextEdit tbMahnungnummer;
        internal TextEdit tbMwst1;
        /// <summary>
        /// The three Standard radio buttons and the brutto/netto pair all send Click to
        /// RbMarkAsDirtyClick. Setting IsChecked from code raises no Click, so only user input
        /// reaches that handler.
        /// </summary>
        internal RadioButton rbMwst1Standard;
        internal TextEdit tbWaehrung;
        internal TextEdit tbMwst2;
        internal RadioButton rbMwst2Standard;
        internal RadioButton rbPreiseBrutto;
        internal RadioButton rbPreiseNetto;
        internal TextEdit tbMwst3;
        internal RadioButton rbMwst3Standard;
        internal ComboBoxEdit cbNachkommastellen;
        internal ComboBoxEdit cbLandRichtAdr;
        internal CheckBox chkVerrechneMwst;
        /// <summary>
        /// Wired to ChkVerrechneMwst_OnClick, the same click handler as chkVerrechneMwst above.
        /// </summary>
        internal CheckBox chkRappenRundung;
        internal TextEdit tbUStBefreiungText;
        internal TextEdit tbLeistungsdatumText;
        internal ComboBoxEdit cbFontName;
        internal TextEdit tbFontSize;
        internal TextEdit tbAnredeFrau;
        internal TextEdit tbAnredeMann;
        internal TextEdit tbAnredeDefault;
        internal System.Windows.Controls.Button btnSettingsWizard;
        internal System.Windows.Controls.Button btnSave2;
        internal DocumentPanel dpReportDesigner;
        internal LayoutGroup lgAngebot;
        internal TextEdit tbAngebotVorlagenPfad;
        internal LayoutGroup lgRechnung;
        internal TextEdit tbRechnungVorlagenPfad;
        internal LayoutGroup lgAuftrag;
        internal TextEdit tbAuftragVorlagenPfad;
        internal LayoutGroup lgLieferschein;
        internal TextEdit tbLieferscheinVorlagenPfad;
        internal LayoutGroup lgGutschrift;
        internal TextEdit tbGutschriftVorlagenPfad;
        internal LayoutGroup lgBestellung;
        internal TextEdit tbBestellungVorlagenPfad;
        internal System.Windows.Controls.Button btnRestoreDbAndVorlagen;
        internal System.Windows.Controls.Button btnSaveDbAndVorlagen;
        internal System.Windows.Controls.Button btnRestorVorlagen;
        internal System.Windows.Controls.Button btnSaveVorlagen;
        internal System.Windows.Controls.Button btnRestoreDb;
        internal System.Windows.Controls.Button btnSaveDB;
        /// <summary>
        /// A check box that, like the radio buttons, sends its clicks to RbMarkAsDirtyClick.
        /// </summary>
        internal CheckBox ckUseMandantNameInSaveFileName;
        internal LayoutControlItem lcImportProdukte;
        internal System.Windows.Controls.Button btnImportProdukte;
        internal System.Windows.Controls.Button btnImportKunden;
        internal LayoutGroup lgNetzwerk;
        internal TextEdit tbDatenbankPath;
        internal TextEdit tbVorlagenVerzeichnisPfad;
        internal TextEdit tbDatenbankVersion;
        internal DocumentPanel dpUpgrade;
        internal EnterLicenceControl enterLicenceControl;
        internal CheckEdit chkEasyFirmaStandard;
        internal CheckEdit chkEasyFirmaPremium;
        internal CheckEdit chkEasyFirmaUltimate;
        internal DocumentPanel dpFreieFelder;
        internal LayoutGroup lgLager;
        internal CheckBox chkLager;
        internal TextEdit tbBestandDefault;
        internal TextEdit tbMaximalbestand;
        internal TextEdit tbMinimalbestand;
        internal CheckBox ckAngebot;
        internal CheckBox ckRechnung;
        internal CheckBox ckAuftrag;
        internal CheckBox ckLieferschein;
        internal CheckBox ckGutschrift;
        /// <summary>
        /// Created with no event handler attached, so choosing a value here calls nothing in this
        /// class.
        /// </summary>
        internal System.Windows.Controls.ComboBox cbMengeNachkommastellen;
        internal LayoutGroup lgVertrag;
        internal TextEdit tbPosFormat;
        internal TextEdit tbLeistungszeitraumBeschreibungFormat;
        /// <summary>
        /// Five name/number pairs each for documents, products and customers, created in matching
        /// order and with no handlers attached.
        /// </summary>
        internal TextEdit tbDokumentFeld1;
        internal TextEdit tbDokumentZahl1;
        internal TextEdit tbDokumentFeld2;
        internal TextEdit tbDokumentZahl2;
        internal TextEdit tbDokumentFeld3;
        internal TextEdit tbDokumentZahl3;
        internal TextEdit tbDokumentFeld4;
        internal TextEdit tbDokumentZahl4;
        internal TextEdit tbDokumentFeld5;
        internal TextEdit tbDokumentZahl5;
        internal TextEdit tbProdukteFeld1;
        internal TextEdit tbProdukteZahl1;
        internal TextEdit tbProdukteFeld2;
        internal TextEdit tbProdukteZahl2;
        internal TextEdit tbProdukteFeld3;
        internal TextEdit tbProdukteZahl3;
        internal TextEdit tbProdukteFeld4;
        internal TextEdit tbProdukteZahl4;
        internal TextEdit tbProdukteFeld5;
        internal TextEdit tbProdukteZahl5;
        internal TextEdit tbKundenFeld1;
        internal TextEdit tbKundenZahl1;
        internal TextEdit tbKundenFeld2;
        internal TextEdit tbKundenZahl2;
        internal TextEdit tbKundenFeld3;
        internal TextEdit tbKundenZahl3;
        internal TextEdit tbKundenFeld4;
        internal TextEdit tbKundenZahl4;
        internal TextEdit tbKundenFeld5;
        internal TextEdit tbKundenZahl5;
        internal DocumentPanel dpMahnungen;
        /// <summary>
        /// Each dunning level radio button has its own click handler, unlike the tax radio buttons,
        /// which share one.
        /// </summary>
        internal RadioButton rbZahlungserinnerung;
        internal RadioButton rbErsteMahnung;
        internal RadioButton rbLetzteMahnung;
        /// <summary>
        /// This group and lgTabMahnungen name the LayoutControl group type in full, while the other
        /// lg fields use the unqualified LayoutGroup.
        /// </summary>
        internal DevExpress.Xpf.LayoutControl.LayoutGroup lgMahnungen;
        internal TextEdit tbMahnungVorlagenPfad;
        internal TextEdit tbMahnungBezeichnung;
        internal TextEdit tbMahnungFrist;
        internal TextEdit tbMahnungZinsen;
        internal TextEdit tbMahnungGebühr;
        internal DevExpress.Xpf.LayoutControl.LayoutGroup lgTabMahnungen;
        /// <summary>
        /// The dunning text blocks repeat the document text set field for field, each with its own
        /// Mahnung handlers.
        /// </summary>
        internal System.Windows.Controls.ComboBox cbKopftextMahnung;
        internal TextEdit tbKopftextNameMahnung;
        internal RtfTextControl rtfKopftextMahnung;
        internal System.Windows.Controls.ComboBox cbHaupttextMahnung;
        internal TextEdit tbHaupttextNameMahnung;
        internal RtfTextControl rtfHaupttextMahnung;
        internal System.Windows.Controls.ComboBox cbExtratextMahnung;
        internal TextEdit tbExtratextNameMahnung;
        internal RtfTextControl rtfExtratextMahnung;
        internal System.Windows.Controls.ComboBox cbSchlusstextMahnung;
        internal TextEdit tbSchlusstextNameMahnung;
        internal RtfTextControl rtfSchlusstextMahnung;
        internal CheckEdit cbMailPersoenlicheAnredeMahnung;
        internal System.Windows.Controls.ComboBox cbEMailMahnung;
        internal TextEdit tbEMailNameMahnung;
        internal System.Windows.Controls.TextBox tbEmailTextMahnung;
        internal DocumentPanel dpEinnahmenAusgaben;
        /// <summary>
        /// Plain text editors with no handlers of their own; their keystrokes reach MarkAsDirty
        /// only through a hosting layout manager.
        /// </summary>
        internal TextEdit tbKontenplanErtrag;
        internal TextEdit tbKontenplanSonstigerErtrag;
        internal TextEdit tbKontenplaZahlungsmittel;
        internal TextEdit tbKontenplanPrivat;
        internal TextEdit tbKontenplanGutschriften;
        internal TextEdit tbKontenplanVerbindlichkeitenGutschrift;
        internal TextEdit tbKontenplanGebühren;
        internal TextEdit tbKontenplanBuchungen;
        internal TextEdit tbKontenplanOffeneForderung;
        internal TextEdit tbKontenplanVorsteuer;
        internal TextEdit tbKontenplanUmsatzsteuer;
        internal TextEdit tbKontenplanAusgaben;
        internal ComboBoxEdit cbImportKontenplanTyp;
        internal DokumentVorschau Vorschau;

        /// <summary>
        /// Benutzer Steuerelement Einstellungen.
        /// </summary>
        public SettingsUserControl()
        {
	        // InitializeComponent has to come first because it creates every control field;
	        // anything that runs after it can rely on them being non-null.
	        InitializeComponent();
			// A fresh WindowVisibility with EnterLicenceVisibility off becomes the data context,
			// set only after all controls exist.
			DataContext = new WindowVisibility { EnterLicenceVisibility = false };
        }

        /// <summary>
        /// Creates the controls section by section in panel order, attaching each handler at
        /// creation time through the Create helpers. Where a helper's return value is not kept, no
        /// field refers to that control; only its event subscription is made. This applies to most
        /// buttons, the per-text Standard check boxes and two check edits.
        /// PanelsDocumentGroupSelectedItemChanged is subscribed before any panel is created.
        /// </summary>
        private void InitializeComponent()
        {
            panelsDocumentGroup = new DocumentGroup();
            panelsDocumentGroup.SelectedItemChanged += PanelsDocumentGroupSelectedItemChanged;
            dpHome = new DocumentPanel();
            dpDokumente = new DocumentPanel();
            CreateDockLayoutManager();
            bildImage = new System.Windows.Controls.Image();
            CreateButton(BtnAddBildClick);
            CreateButton(BtnDeleteBildClick);
            tbKopfzeile = new RtfTextControlUnbound();
            tbAbsender = new RtfTextControlUnbound();
            tbFusszeile = new RtfTextControlUnbound();
            CreateButton(BtnWizardClick);
            CreateButton(BtnSaveClick);

            dpTexte = new DocumentPanel();
            DokumenteZeilenSelectControl = new DokumentSelectControl();
            cbKopftext = CreateComboBox(KopftextSelectedIndexChanged);
            tbKopftextName = new TextEdit();
            CreateButton(KopftextNewClick);
            CreateButton(KopftextDeleteClick);
            CreateButton(KopftextSaveClick);
            CreateCheckBox(KopftextStandardClick);
            rtfKopftext = new RtfTextControl();
            cbHaupttext = CreateComboBox(HaupttextSelectedIndexChanged);
            tbHaupttextName = new TextEdit();
            CreateButton(HaupttextNewClick);
            CreateButton(HaupttextDeleteClick);
            CreateButton(HaupttextSaveClick);
            CreateCheckBox(HaupttextStandardClick);
            rtfHaupttext = new RtfTextControl();
            cbExtratext = CreateComboBox(ExtratextSelectedIndexChanged);
            tbExtratextName = new TextEdit();
            CreateButton(ExtratextNewClick);
            CreateButton(ExtratextDeleteClick);
            CreateButton(ExtratextSaveClick);
            CreateCheckBox(ExtratextStandardClick);
            rtfExtratext = new RtfTextControl();
            cbSchlusstext = CreateComboBox(SchlussSelectedIndexChanged);
            tbSchlusstextName = new TextEdit();
            CreateButton(SchlusstextNewClick);
            CreateButton(SchlusstextDeleteClick);
            CreateButton(SchlusstextSaveClick);
            CreateCheckBox(SchlusstextStandardClick);
            rtfSchlusstext = new RtfTextControl();
            cbMailPersoenlicheAnrede = CreateCheckEdit(cbMailPersoenlicheAnredeEditValueChanged);
            cbEMail = CreateComboBox(EMailSelectedIndexChanged);
            tbEMailName = new TextEdit();
            CreateButton(EMailNewClick);
            CreateButton(EMailDeleteClick);
            CreateButton(EMailSaveClick);
            CreateCheckBox(EMailStandardClick);
            tbEmailText = new System.Windows.Controls.TextBox();
            tbEmailText.PreviewKeyDown += MarkAsDirty;

            dpNummern = new DocumentPanel();
            CreateDockLayoutManager();
            lgTexteAngebot = new LayoutGroup();
            tbAngebottext = new TextEdit();
            tbAngebotnummer = new TextEdit();
            lgTexteRechnung = new LayoutGroup();
            tbRechnungtext = new TextEdit();
            tbRechnungnummer = new TextEdit();
            lgTexteAuftrag = new LayoutGroup();
            tbAuftragtext = new TextEdit();
            tbAuftragnummer = new TextEdit();
            lgTexteLieferschein = new LayoutGroup();
            tbLieferscheintext = new TextEdit();
            tbLieferscheinnummer = new TextEdit();
            lgTexteGutschrift = new LayoutGroup();
            tbGutschrifttext = new TextEdit();
            tbGutschriftnummer = new TextEdit();
            lgTexteKunden = new LayoutGroup();
            tbKundentext = new TextEdit();
            tbKundennummer = new TextEdit();
            lgTexteProdukte = new LayoutGroup();
            tbProdukttext = new TextEdit();
            tbProduktnummer = new TextEdit();
            lgTexteVertraege = new LayoutGroup();
            tbVertragtext = new TextEdit();
            tbVertragnummer = new TextEdit();
            lgTexteBestellung = new LayoutGroup();
            tbBestellungtext = new TextEdit();
            tbBestellungnummer = new TextEdit();
            lgTexteMahnung = new LayoutGroup();
            tbMahnungtext = new TextEdit();
            tbMahnungnummer = new TextEdit();
            tbMwst1 = new TextEdit();
            rbMwst1Standard = CreateRadioButton(RbMarkAsDirtyClick);
            tbWaehrung = new TextEdit();
            tbMwst2 = new TextEdit();
            rbMwst2Standard = CreateRadioButton(RbMarkAsDirtyClick);
            rbPreiseBrutto = CreateRadioButton(RbMarkAsDirtyClick);
            rbPreiseNetto = CreateRadioButton(RbMarkAsDirtyClick);
            tbMwst3 = new TextEdit();
            rbMwst3Standard = CreateRadioButton(RbMarkAsDirtyClick);
            cbNachkommastellen = new ComboBoxEdit();
            cbLandRichtAdr = new ComboBoxEdit();
            chkVerrechneMwst = CreateCheckBox(ChkVerrechneMwst_OnClick);
            chkRappenRundung = CreateCheckBox(ChkVerrechneMwst_OnClick);
            tbUStBefreiungText = new TextEdit();
            tbLeistungsdatumText = new TextEdit();
            CreateCheckEdit(CheckEditEditValueChanged);
            cbFontName = new ComboBoxEdit();
            CreateCheckEdit(CheckEditEditValueChanged);
            tbFontSize = new TextEdit();
            tbAnredeFrau = new TextEdit();
            tbAnredeMann = new TextEdit();
            tbAnredeDefault = new TextEdit();
            btnSettingsWizard = CreateButton(BtnSettingsWizardClick);
            btnSave2 = CreateButton(BtnSaveClick);

            dpReportDesigner = new DocumentPanel();
            lgAngebot = new LayoutGroup();
            tbAngebotVorlagenPfad = new TextEdit();
            CreateButton(AngebotVorlageClick);
            CreateButton(AngebotEditClick);
            CreateButton(AngebotImportClick);
            lgRechnung = new LayoutGroup();
            tbRechnungVorlagenPfad = new TextEdit();
            CreateButton(RechnungVorlageClick);
            CreateButton(RechnungEditClick);
            CreateButton(RechnungImportClick);
            lgAuftrag = new LayoutGroup();
            tbAuftragVorlagenPfad = new TextEdit();
            CreateButton(AuftragVorlageClick);
            CreateButton(AuftragEditClick);
            CreateButton(AuftragImportClick);
            lgLieferschein = new LayoutGroup();
            tbLieferscheinVorlagenPfad = new TextEdit();
            CreateButton(LieferscheinVorlageClick);
            CreateButton(LieferscheinEditClick);
            CreateButton(LieferscheinImportClick);
            lgGutschrift = new LayoutGroup();
            tbGutschriftVorlagenPfad = new TextEdit();
            CreateButton(GutschriftVorlageClick);
            CreateButton(GutschriftEditClick);
            CreateButton(GutschriftImportClick);
            lgBestellung = new LayoutGroup();
            tbBestellungVorlagenPfad = new TextEdit();
            CreateButton(BestellungVorlageClick);
            CreateButton(BestellungEditClick);
            CreateButton(BestellungImportClick);
            btnRestoreDbAndVorlagen = CreateButton(BtnRestoreDbAndVorlagenClick);
            btnSaveDbAndVorlagen = CreateButton(BtnSaveDbAndVorlageClick);
            btnRestorVorlagen = CreateButton(BtnRestoreVorlagenClick);
            btnSaveVorlagen = CreateButton(BtnSaveVorlageClick);
            btnRestoreDb = CreateButton(BtnRestoreDBClick);
            btnSaveDB = CreateButton(BtnSaveDbClick);
            ckUseMandantNameInSaveFileName = CreateCheckBox(RbMarkAsDirtyClick);
            lcImportProdukte = new LayoutControlItem();
            btnImportProdukte = CreateButton(BtnImportProdukte_OnClick);
            btnImportKunden = CreateButton(BtnImportKunden_OnClick);
            lgNetzwerk = new LayoutGroup();
            tbDatenbankPath = new TextEdit();
            CreateButton(BtnSelectDbClick);
            tbVorlagenVerzeichnisPfad = new TextEdit();
            CreateButton(BtnClearVorlagenVerzeichnisPfadClick);
            CreateButton(BtnSelectVorlagenVerzeichnisPfadClick);
            tbDatenbankVersion = new TextEdit();
            CreateButton(BtnSaveClick);

            dpUpgrade = new DocumentPanel();
            enterLicenceControl = new EnterLicenceControl();
            chkEasyFirmaStandard = CreateCheckEdit(chkEasyFirmaStandard_EditValueChanged);
            chkEasyFirmaPremium = CreateCheckEdit(chkEasyFirmaPremium_EditValueChanged);
            chkEasyFirmaUltimate = CreateCheckEdit(chkEasyFirmaUltimate_EditValueChanged);

            dpFreieFelder = new DocumentPanel();
            CreateDockLayoutManager();
            lgLager = new LayoutGroup();
            chkLager = CreateCheckBox(RbMarkAsDirtyClick);
            tbBestandDefault = new TextEdit();
            tbMaximalbestand = new TextEdit();
            tbMinimalbestand = new TextEdit();
            ckAngebot = CreateCheckBox(RbMarkAsDirtyClick);
            ckRechnung = CreateCheckBox(RbMarkAsDirtyClick);
            ckAuftrag = CreateCheckBox(RbMarkAsDirtyClick);
            ckLieferschein = CreateCheckBox(RbMarkAsDirtyClick);
            ckGutschrift = CreateCheckBox(RbMarkAsDirtyClick);
            cbMengeNachkommastellen = new System.Windows.Controls.ComboBox();
            lgVertrag = new LayoutGroup();
            tbPosFormat = new TextEdit();
            tbLeistungszeitraumBeschreibungFormat = new TextEdit();
            tbDokumentFeld1 = new TextEdit();
            tbDokumentZahl1 = new TextEdit();
            tbDokumentFeld2 = new TextEdit();
            tbDokumentZahl2 = new TextEdit();
            tbDokumentFeld3 = new TextEdit();
            tbDokumentZahl3 = new TextEdit();
            tbDokumentFeld4 = new TextEdit();
            tbDokumentZahl4 = new TextEdit();
            tbDokumentFeld5 = new TextEdit();
            tbDokumentZahl5 = new TextEdit();
            tbProdukteFeld1 = new TextEdit();
            tbProdukteZahl1 = new TextEdit();
            tbProdukteFeld2 = new TextEdit();
            tbProdukteZahl2 = new TextEdit();
            tbProdukteFeld3 = new TextEdit();
            tbProdukteZahl3 = new TextEdit();
            tbProdukteFeld4 = new TextEdit();
            tbProdukteZahl4 = new TextEdit();
            tbProdukteFeld5 = new TextEdit();
            tbProdukteZahl5 = new TextEdit();
            tbKundenFeld1 = new TextEdit();
            tbKundenZahl1 = new TextEdit();
            tbKundenFeld2 = new TextEdit();
            tbKundenZahl2 = new TextEdit();
            tbKundenFeld3 = new TextEdit();
            tbKundenZahl3 = new TextEdit();
            tbKundenFeld4 = new TextEdit();
            tbKundenZahl4 = new TextEdit();
            tbKundenFeld5 = new TextEdit();
            tbKundenZahl5 = new TextEdit();
            CreateButton(BtnSaveClick);

            dpMahnungen = new DocumentPanel();
            rbZahlungserinnerung = CreateRadioButton(RbZahlungserinnerung_OnClick);
            rbErsteMahnung = CreateRadioButton(RbErsteMahnung_OnClick);
            rbLetzteMahnung = CreateRadioButton(RbLetzteMahnung_OnClick);
            lgMahnungen = new DevExpress.Xpf.LayoutControl.LayoutGroup();
            tbMahnungVorlagenPfad = new TextEdit();
            CreateButton(MahnungVorlageClick);
            CreateButton(MahnungEditClick);
            CreateButton(MahnungImportClick);
            tbMahnungBezeichnung = new TextEdit();
            tbMahnungFrist = new TextEdit();
            tbMahnungZinsen = new TextEdit();
            tbMahnungGebühr = new TextEdit();
            CreateButton(BtnSaveMahnungClick);
            lgTabMahnungen = new DevExpress.Xpf.LayoutControl.LayoutGroup();
            cbKopftextMahnung = CreateComboBox(KopftextSelectedIndexChangedMahnung);
            tbKopftextNameMahnung = new TextEdit();
            CreateButton(KopftextNewClickMahnung);
            CreateButton(KopftextDeleteClickMahnung);
            CreateButton(KopftextSaveClickMahnung);
            CreateCheckBox(KopftextStandardClickMahnung);
            rtfKopftextMahnung = new RtfTextControl();
            cbHaupttextMahnung = CreateComboBox(HaupttextSelectedIndexChangedMahnung);
            tbHaupttextNameMahnung = new TextEdit();
            CreateButton(HaupttextNewClickMahnung);
            CreateButton(HaupttextDeleteClickMahnung);
            CreateButton(HaupttextSaveClickMahnung);
            CreateCheckBox(HaupttextStandardClickMahnung);
            rtfHaupttextMahnung = new RtfTextControl();
            cbExtratextMahnung = CreateComboBox(ExtratextSelectedIndexChangedMahnung);
            tbExtratextNameMahnung = new TextEdit();
            CreateButton(ExtratextNewClickMahnung);
            CreateButton(ExtratextDeleteClickMahnung);
            CreateButton(ExtratextSaveClickMahnung);
            CreateCheckBox(ExtratextStandardClickMahnung);
            rtfExtratextMahnung = new RtfTextControl();
            cbSchlusstextMahnung = CreateComboBox(SchlussSelectedIndexChangedMahnung);
            tbSchlusstextNameMahnung = new TextEdit();
            CreateButton(SchlusstextNewClickMahnung);
            CreateButton(SchlusstextDeleteClickMahnung);
            CreateButton(SchlusstextSaveClickMahnung);
            CreateCheckBox(SchlusstextStandardClickMahnung);
            rtfSchlusstextMahnung = new RtfTextControl();
            cbMailPersoenlicheAnredeMahnung = CreateCheckEdit(cbMailPersoenlicheAnredeEditValueChanged);
            cbEMailMahnung = CreateComboBox(EMailSelectedIndexChangedMahnung);
            tbEMailNameMahnung = new TextEdit();
            CreateButton(EMailNewClickMahnung);
            CreateButton(EMailDeleteClickMahnung);
            CreateButton(EMailSaveClickMahnung);
            CreateCheckBox(EMailStandardClickMahnung);
            tbEmailTextMahnung = new System.Windows.Controls.TextBox();
            tbEmailTextMahnung.PreviewKeyDown += MarkAsDirty;

            dpEinnahmenAusgaben = new DocumentPanel();
            CreateDockLayoutManager();
            tbKontenplanErtrag = new TextEdit();
            tbKontenplanSonstigerErtrag = new TextEdit();
            tbKontenplaZahlungsmittel = new TextEdit();
            tbKontenplanPrivat = new TextEdit();
            tbKontenplanGutschriften = new TextEdit();
            tbKontenplanVerbindlichkeitenGutschrift = new TextEdit();
            tbKontenplanGebühren = new TextEdit();
            tbKontenplanBuchungen = new TextEdit();
            tbKontenplanOffeneForderung = new TextEdit();
            tbKontenplanVorsteuer = new TextEdit();
            tbKontenplanUmsatzsteuer = new TextEdit();
            tbKontenplanAusgaben = new TextEdit();
            cbImportKontenplanTyp = new ComboBoxEdit();
            CreateButton(BtnImportKontenplanClick);
            CreateButton(BtnExportKontenplanClick);
            var goToEaLink = new System.Windows.Documents.Hyperlink();
            goToEaLink.Click += BtnGoToEAClick;
            CreateButton(BtnSaveClick);

            Vorschau = new DokumentVorschau();
        }

        /// <summary>
        /// Each factory creates one control, subscribes the given handler and returns it, so a
        /// control is wired before any field holds it. Each call yields a new control with exactly
        /// one subscription, even when the same handler is passed many times.
        /// </summary>
        private static System.Windows.Controls.Button CreateButton(RoutedEventHandler click)
        {
            var button = new System.Windows.Controls.Button();
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Hooks Click rather than Checked or Unchecked, so mouse clicks and Space key toggles
        /// reach the handler, but setting IsChecked from code does not.
        /// </summary>
        private static CheckBox CreateCheckBox(RoutedEventHandler click)
        {
            var checkBox = new CheckBox();
            checkBox.Click += click;
            return checkBox;
        }

        /// <summary>
        /// Same Click-only rule as the check box helper: a radio button changed in code, or
        /// unchecked because another one in its group was chosen, raises no Click of its own.
        /// </summary>
        private static RadioButton CreateRadioButton(RoutedEventHandler click)
        {
            var radioButton = new RadioButton();
            radioButton.Click += click;
            return radioButton;
        }

        /// <summary>
        /// SelectionChanged also fires when the selection is set from code, for example when an
        /// index is assigned after items load, so these handlers run for programmatic changes too.
        /// </summary>
        private static System.Windows.Controls.ComboBox CreateComboBox(SelectionChangedEventHandler selectionChanged)
        {
            var comboBox = new System.Windows.Controls.ComboBox();
            comboBox.SelectionChanged += selectionChanged;
            return comboBox;
        }

        /// <summary>
        /// EditValueChanged fires on any change of EditValue, whether made by the user or by code,
        /// unlike the Click-based helpers above.
        /// </summary>
        private static CheckEdit CreateCheckEdit(EditValueChangedEventHandler editValueChanged)
        {
            var checkEdit = new CheckEdit();
            checkEdit.EditValueChanged += editValueChanged;
            return checkEdit;
        }

        /// <summary>
        /// Not static because it subscribes the instance method MarkAsDirty. InitializeComponent
        /// calls it four times and discards each result, so no field holds these managers.
        /// </summary>
        private DockLayoutManager CreateDockLayoutManager()
        {
            var dockLayoutManager = new DockLayoutManager();
            // PreviewKeyDown tunnels from the root downward, so a manager hosting editors sees
            // each key pressed in them before they do.
            dockLayoutManager.PreviewKeyDown += MarkAsDirty;
            return dockLayoutManager;
        }
    }
}
