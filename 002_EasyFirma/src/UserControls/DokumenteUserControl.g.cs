namespace EasyFirma.UserControls {
    
    
    /// <summary>
    /// DokumenteUserControl
    /// </summary>
    public partial class DokumenteUserControl : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        
        #line 25 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.UserControls.DokumenteUserControl dokumenteControl;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Image controlImage;
        
        #line default
        #line hidden
        
        
        #line 41 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock controlName;
        
        #line default
        #line hidden
        
        
        #line 46 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DockLayoutManager MainManger;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutGroup PanelsLayoutGroup;
        
        #line default
        #line hidden
        
        
        #line 59 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentGroup PanelsDocumentGroup;
        
        #line default
        #line hidden
        
        
        #line 64 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel Home;
        
        #line default
        #line hidden
        
        
        #line 626 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel Übersicht;
        
        #line default
        #line hidden
        
        
        #line 642 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbSearch;
        
        #line default
        #line hidden
        
        
        #line 661 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit tbDatumVon;
        
        #line default
        #line hidden
        
        
        #line 668 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit tbDatumBis;
        
        #line default
        #line hidden
        
        
        #line 675 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbDatumFilter;
        
        #line default
        #line hidden
        
        
        #line 682 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton btnMarkGridRows;
        
        #line default
        #line hidden
        
        
        #line 685 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miAuswahlAlle;
        
        #line default
        #line hidden
        
        
        #line 690 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miAuswahlKeines;
        
        #line default
        #line hidden
        
        
        #line 695 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miAuswahlInverse;
        
        #line default
        #line hidden
        
        
        #line 701 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.UmsatzStatusControl umsatzStatusUc;
        
        #line default
        #line hidden
        
        
        #line 743 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button BtnNew;
        
        #line default
        #line hidden
        
        
        #line 761 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton spStatus;
        
        #line default
        #line hidden
        
        
        #line 764 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miBezahlt;
        
        #line default
        #line hidden
        
        
        #line 769 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miOffen;
        
        #line default
        #line hidden
        
        
        #line 774 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miStorniert;
        
        #line default
        #line hidden
        
        
        #line 780 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton spKopieren;
        
        #line default
        #line hidden
        
        
        #line 783 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miAngebot;
        
        #line default
        #line hidden
        
        
        #line 788 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miRechnung;
        
        #line default
        #line hidden
        
        
        #line 793 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miAuftrag;
        
        #line default
        #line hidden
        
        
        #line 798 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miLieferschein;
        
        #line default
        #line hidden
        
        
        #line 803 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miGutschrift;
        
        #line default
        #line hidden
        
        
        #line 808 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miBestellung;
        
        #line default
        #line hidden
        
        
        #line 814 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton spPdfDruckEmail;
        
        #line default
        #line hidden
        
        
        #line 817 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miPdf;
        
        #line default
        #line hidden
        
        
        #line 822 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miDrucken;
        
        #line default
        #line hidden
        
        
        #line 827 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miMail;
        
        #line default
        #line hidden
        
        
        #line 832 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miDruckenGrid;
        
        #line default
        #line hidden
        
        
        #line 837 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miErechnung;
        
        #line default
        #line hidden
        
        
        #line 842 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miExportDatev;
        
        #line default
        #line hidden
        
        
        #line 847 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miImportRechnungCsv;
        
        #line default
        #line hidden
        
        
        #line 861 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button BtnSchlussrechnung;
        
        #line default
        #line hidden
        
        
        #line 864 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button BtnWiederholung;
        
        #line default
        #line hidden
        
        
        #line 867 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button BtnZahlung;
        
        #line default
        #line hidden
        
        
        #line 870 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button BtnProvision;
        
        #line default
        #line hidden
        
        
        #line 873 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button BtnMahnung;
        
        #line default
        #line hidden
        
        
        #line 876 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button BtnErBund;
        
        #line default
        #line hidden
        
        
        #line 905 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridControl mainDataGrid;
        
        #line default
        #line hidden
        
        
        #line 1003 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colID;
        
        #line default
        #line hidden
        
        
        #line 1004 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colSelected;
        
        #line default
        #line hidden
        
        
        #line 1005 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colStatusIcon;
        
        #line default
        #line hidden
        
        
        #line 1006 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colMahnstatus;
        
        #line default
        #line hidden
        
        
        #line 1007 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colNummer;
        
        #line default
        #line hidden
        
        
        #line 1008 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colName;
        
        #line default
        #line hidden
        
        
        #line 1009 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colDatum;
        
        #line default
        #line hidden
        
        
        #line 1010 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colJahr;
        
        #line default
        #line hidden
        
        
        #line 1011 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colMonat;
        
        #line default
        #line hidden
        
        
        #line 1012 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colBetreff;
        
        #line default
        #line hidden
        
        
        #line 1013 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundenBezeichnung;
        
        #line default
        #line hidden
        
        
        #line 1014 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colAdresseGesamt;
        
        #line default
        #line hidden
        
        
        #line 1015 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colAnredeTitleName;
        
        #line default
        #line hidden
        
        
        #line 1016 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colBetrag;
        
        #line default
        #line hidden
        
        
        #line 1017 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colNetto;
        
        #line default
        #line hidden
        
        
        #line 1018 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colBrutto;
        
        #line default
        #line hidden
        
        
        #line 1019 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colOffenerBetrag;
        
        #line default
        #line hidden
        
        
        #line 1020 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colUst;
        
        #line default
        #line hidden
        
        
        #line 1021 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colFirma;
        
        #line default
        #line hidden
        
        
        #line 1022 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colAnrede;
        
        #line default
        #line hidden
        
        
        #line 1023 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colTitel;
        
        #line default
        #line hidden
        
        
        #line 1024 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colVorname;
        
        #line default
        #line hidden
        
        
        #line 1025 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colNachname;
        
        #line default
        #line hidden
        
        
        #line 1026 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colAdrStrasse;
        
        #line default
        #line hidden
        
        
        #line 1027 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colAdrPlz;
        
        #line default
        #line hidden
        
        
        #line 1028 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colAdrOrt;
        
        #line default
        #line hidden
        
        
        #line 1029 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colAdrLand;
        
        #line default
        #line hidden
        
        
        #line 1030 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colSachbearbeiter;
        
        #line default
        #line hidden
        
        
        #line 1031 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colReferenz;
        
        #line default
        #line hidden
        
        
        #line 1032 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colFeld1;
        
        #line default
        #line hidden
        
        
        #line 1033 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colFeld2;
        
        #line default
        #line hidden
        
        
        #line 1034 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colFeld3;
        
        #line default
        #line hidden
        
        
        #line 1035 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colFeld4;
        
        #line default
        #line hidden
        
        
        #line 1036 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colFeld5;
        
        #line default
        #line hidden
        
        
        #line 1037 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colZahl1;
        
        #line default
        #line hidden
        
        
        #line 1038 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colZahl2;
        
        #line default
        #line hidden
        
        
        #line 1039 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colZahl3;
        
        #line default
        #line hidden
        
        
        #line 1040 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colZahl4;
        
        #line default
        #line hidden
        
        
        #line 1041 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colZahl5;
        
        #line default
        #line hidden
        
        
        #line 1042 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeFeld1;
        
        #line default
        #line hidden
        
        
        #line 1043 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeFeld2;
        
        #line default
        #line hidden
        
        
        #line 1044 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeFeld3;
        
        #line default
        #line hidden
        
        
        #line 1045 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeFeld4;
        
        #line default
        #line hidden
        
        
        #line 1046 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeFeld5;
        
        #line default
        #line hidden
        
        
        #line 1047 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeZahl1;
        
        #line default
        #line hidden
        
        
        #line 1048 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeZahl2;
        
        #line default
        #line hidden
        
        
        #line 1049 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeZahl3;
        
        #line default
        #line hidden
        
        
        #line 1050 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeZahl4;
        
        #line default
        #line hidden
        
        
        #line 1051 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colKundeZahl5;
        
        #line default
        #line hidden
        
        
        #line 1052 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colNextmahnung;
        
        #line default
        #line hidden
        
        
        #line 1053 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colLeistungsdatum;
        
        #line default
        #line hidden
        
        
        #line 1054 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.GridColumn colZahldatum;
        
        #line default
        #line hidden
        
        
        #line 1057 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Grid.TableView mainDataGridTableView;
        
        #line default
        #line hidden
        
        
        #line 1060 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel Details;
        
        #line default
        #line hidden
        
        
        #line 1067 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DockLayoutManager dokumenteDockLayoutManager;
        
        #line default
        #line hidden
        
        
        #line 1073 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutGroup lcName;
        
        #line default
        #line hidden
        
        
        #line 1078 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbDokumentTypName;
        
        #line default
        #line hidden
        
        
        #line 1084 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.StackPanel sbNeuSaveButton;
        
        #line default
        #line hidden
        
        
        #line 1098 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutGroup lcTab;
        
        #line default
        #line hidden
        
        
        #line 1099 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentGroup dgSteps;
        
        #line default
        #line hidden
        
        
        #line 1103 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel dpStepKunde;
        
        #line default
        #line hidden
        
        
        #line 1110 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DockLayoutManager dlKundenManager;
        
        #line default
        #line hidden
        
        
        #line 1141 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbFirma;
        
        #line default
        #line hidden
        
        
        #line 1146 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbAbteilung;
        
        #line default
        #line hidden
        
        
        #line 1157 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button btnRemoveKunden;
        
        #line default
        #line hidden
        
        
        #line 1167 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbKundenNr;
        
        #line default
        #line hidden
        
        
        #line 1170 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton sbKundenNr;
        
        #line default
        #line hidden
        
        
        #line 1172 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miKundenNeu;
        
        #line default
        #line hidden
        
        
        #line 1179 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbAnrede;
        
        #line default
        #line hidden
        
        
        #line 1181 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbTitel;
        
        #line default
        #line hidden
        
        
        #line 1194 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbVorname;
        
        #line default
        #line hidden
        
        
        #line 1201 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbNachname;
        
        #line default
        #line hidden
        
        
        #line 1228 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.CheckEdit tbLiefIstAdr;
        
        #line default
        #line hidden
        
        
        #line 1235 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKundenreferenz;
        
        #line default
        #line hidden
        
        
        #line 1240 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.CheckEdit tbKeineUSt;
        
        #line default
        #line hidden
        
        
        #line 1249 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbUid;
        
        #line default
        #line hidden
        
        
        #line 1256 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Core.DXTabControl KundenTabControl;
        
        #line default
        #line hidden
        
        
        #line 1258 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcAdrStrasse;
        
        #line default
        #line hidden
        
        
        #line 1269 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbAdrStrasse;
        
        #line default
        #line hidden
        
        
        #line 1276 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbAdrPostfach;
        
        #line default
        #line hidden
        
        
        #line 1283 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbAdrPlz;
        
        #line default
        #line hidden
        
        
        #line 1289 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbAdrOrt;
        
        #line default
        #line hidden
        
        
        #line 1295 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbAdrLand;
        
        #line default
        #line hidden
        
        
        #line 1302 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbLiefPostfach;
        
        #line default
        #line hidden
        
        
        #line 1307 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbLiefStrasse;
        
        #line default
        #line hidden
        
        
        #line 1312 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbLiefPlz;
        
        #line default
        #line hidden
        
        
        #line 1317 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbLiefOrt;
        
        #line default
        #line hidden
        
        
        #line 1322 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbLiefLand;
        
        #line default
        #line hidden
        
        
        #line 1329 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenFeld1;
        
        #line default
        #line hidden
        
        
        #line 1332 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbKundenFeld1;
        
        #line default
        #line hidden
        
        
        #line 1336 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenZahl1;
        
        #line default
        #line hidden
        
        
        #line 1339 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKundenZahl1;
        
        #line default
        #line hidden
        
        
        #line 1343 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenFeld2;
        
        #line default
        #line hidden
        
        
        #line 1346 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbKundenFeld2;
        
        #line default
        #line hidden
        
        
        #line 1350 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenZahl2;
        
        #line default
        #line hidden
        
        
        #line 1353 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKundenZahl2;
        
        #line default
        #line hidden
        
        
        #line 1357 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenFeld3;
        
        #line default
        #line hidden
        
        
        #line 1360 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbKundenFeld3;
        
        #line default
        #line hidden
        
        
        #line 1364 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenZahl3;
        
        #line default
        #line hidden
        
        
        #line 1367 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKundenZahl3;
        
        #line default
        #line hidden
        
        
        #line 1371 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenFeld4;
        
        #line default
        #line hidden
        
        
        #line 1374 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbKundenFeld4;
        
        #line default
        #line hidden
        
        
        #line 1378 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenZahl4;
        
        #line default
        #line hidden
        
        
        #line 1381 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKundenZahl4;
        
        #line default
        #line hidden
        
        
        #line 1385 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenFeld5;
        
        #line default
        #line hidden
        
        
        #line 1388 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbKundenFeld5;
        
        #line default
        #line hidden
        
        
        #line 1392 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcKundenZahl5;
        
        #line default
        #line hidden
        
        
        #line 1395 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKundenZahl5;
        
        #line default
        #line hidden
        
        
        #line 1399 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbKundenListBoxLabel;
        
        #line default
        #line hidden
        
        
        #line 1404 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKundenSearch;
        
        #line default
        #line hidden
        
        
        #line 1414 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton SpKundenSearch;
        
        #line default
        #line hidden
        
        
        #line 1425 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.KundenListBox kundenListBox;
        
        #line default
        #line hidden
        
        
        #line 1431 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel dpStepProdukte;
        
        #line default
        #line hidden
        
        
        #line 1436 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.ScrollViewer produkteScrollViewer;
        
        #line default
        #line hidden
        
        
        #line 1438 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DockLayoutManager dlProdukteManager;
        
        #line default
        #line hidden
        
        
        #line 1474 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.ListBox positonenLb;
        
        #line default
        #line hidden
        
        
        #line 1487 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbPositionName;
        
        #line default
        #line hidden
        
        
        #line 1489 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton sbProduktNr;
        
        #line default
        #line hidden
        
        
        #line 1492 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miProduktNeu;
        
        #line default
        #line hidden
        
        
        #line 1495 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button lgProduktNr;
        
        #line default
        #line hidden
        
        
        #line 1503 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbProduktNr;
        
        #line default
        #line hidden
        
        
        #line 1508 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbMenge;
        
        #line default
        #line hidden
        
        
        #line 1512 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem PreisLayoutControlItem;
        
        #line default
        #line hidden
        
        
        #line 1516 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbPreis;
        
        #line default
        #line hidden
        
        
        #line 1523 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbUst;
        
        #line default
        #line hidden
        
        
        #line 1527 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbRabatt;
        
        #line default
        #line hidden
        
        
        #line 1531 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbEinheit;
        
        #line default
        #line hidden
        
        
        #line 1534 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbGesamtpreis;
        
        #line default
        #line hidden
        
        
        #line 1545 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutGroup lgKalkulation;
        
        #line default
        #line hidden
        
        
        #line 1553 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbDeckungsbeitragInfo;
        
        #line default
        #line hidden
        
        
        #line 1556 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.CheckBox ckKalkulation;
        
        #line default
        #line hidden
        
        
        #line 1558 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbEinkaufspreis;
        
        #line default
        #line hidden
        
        
        #line 1561 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbAufschlag;
        
        #line default
        #line hidden
        
        
        #line 1564 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.TextBlock tbDeckungsbeitrag;
        
        #line default
        #line hidden
        
        
        #line 1569 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbHauptgruppe;
        
        #line default
        #line hidden
        
        
        #line 1571 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbUntergruppe;
        
        #line default
        #line hidden
        
        
        #line 1577 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutGroup lgFelderMain;
        
        #line default
        #line hidden
        
        
        #line 1578 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosFeld1;
        
        #line default
        #line hidden
        
        
        #line 1580 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeldPos1;
        
        #line default
        #line hidden
        
        
        #line 1584 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosZahl1;
        
        #line default
        #line hidden
        
        
        #line 1586 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahlPos1;
        
        #line default
        #line hidden
        
        
        #line 1590 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosFeld2;
        
        #line default
        #line hidden
        
        
        #line 1592 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeldPos2;
        
        #line default
        #line hidden
        
        
        #line 1596 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosZahl2;
        
        #line default
        #line hidden
        
        
        #line 1598 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahlPos2;
        
        #line default
        #line hidden
        
        
        #line 1602 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosFeld3;
        
        #line default
        #line hidden
        
        
        #line 1604 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeldPos3;
        
        #line default
        #line hidden
        
        
        #line 1608 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosZahl3;
        
        #line default
        #line hidden
        
        
        #line 1610 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahlPos3;
        
        #line default
        #line hidden
        
        
        #line 1614 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosFeld4;
        
        #line default
        #line hidden
        
        
        #line 1616 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeldPos4;
        
        #line default
        #line hidden
        
        
        #line 1620 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosZahl4;
        
        #line default
        #line hidden
        
        
        #line 1622 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahlPos4;
        
        #line default
        #line hidden
        
        
        #line 1626 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosFeld5;
        
        #line default
        #line hidden
        
        
        #line 1628 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeldPos5;
        
        #line default
        #line hidden
        
        
        #line 1632 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcPosZahl5;
        
        #line default
        #line hidden
        
        
        #line 1634 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahlPos5;
        
        #line default
        #line hidden
        
        
        #line 1667 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit rtfProdukt;
        
        #line default
        #line hidden
        
        
        #line 1811 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbProdukteSearch;
        
        #line default
        #line hidden
        
        
        #line 1821 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.SplitButton SpProdukteSearch;
        
        #line default
        #line hidden
        
        
        #line 1822 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.MenuItem miProdukte;
        
        #line default
        #line hidden
        
        
        #line 1843 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.ProduktListBox produkteListBox;
        
        #line default
        #line hidden
        
        
        #line 1848 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel dpStepTexte;
        
        #line default
        #line hidden
        
        
        #line 1850 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DockLayoutManager dlTexteManager;
        
        #line default
        #line hidden
        
        
        #line 1877 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbNummer;
        
        #line default
        #line hidden
        
        
        #line 1882 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbName;
        
        #line default
        #line hidden
        
        
        #line 1887 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbBetreff;
        
        #line default
        #line hidden
        
        
        #line 1892 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit tbDatum;
        
        #line default
        #line hidden
        
        
        #line 1897 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcNextmahnung;
        
        #line default
        #line hidden
        
        
        #line 1899 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit tbNextmahnung;
        
        #line default
        #line hidden
        
        
        #line 1907 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutGroup lcZahlungen;
        
        #line default
        #line hidden
        
        
        #line 1910 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button btnZahlungenTexte;
        
        #line default
        #line hidden
        
        
        #line 1916 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit tbZahldatum;
        
        #line default
        #line hidden
        
        
        #line 1920 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcLeistungsdatum;
        
        #line default
        #line hidden
        
        
        #line 1922 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit tbLeistungsdatum;
        
        #line default
        #line hidden
        
        
        #line 1926 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit tbSachbearbeiter;
        
        #line default
        #line hidden
        
        
        #line 1929 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbReferenz;
        
        #line default
        #line hidden
        
        
        #line 1947 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutGroup lgRabatte;
        
        #line default
        #line hidden
        
        
        #line 1950 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.Button btnRabatte;
        
        #line default
        #line hidden
        
        
        #line 1954 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZuAbSchlagBetrag1;
        
        #line default
        #line hidden
        
        
        #line 1958 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZuAbSchlagBetrag2;
        
        #line default
        #line hidden
        
        
        #line 1965 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.ComboBox cbKopftext;
        
        #line default
        #line hidden
        
        
        #line 1968 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.RtfTextControl rtfKopftext;
        
        #line default
        #line hidden
        
        
        #line 1974 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.ComboBox cbHaupttext;
        
        #line default
        #line hidden
        
        
        #line 1976 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.RtfTextControl rtfHaupttext;
        
        #line default
        #line hidden
        
        
        #line 1983 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.ComboBox cbExtratext;
        
        #line default
        #line hidden
        
        
        #line 1985 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.RtfTextControl rtfExtratext;
        
        #line default
        #line hidden
        
        
        #line 1990 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public System.Windows.Controls.ComboBox cbSchlusstext;
        
        #line default
        #line hidden
        
        
        #line 1992 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.RtfTextControl rtfSchlusstext;
        
        #line default
        #line hidden
        
        
        #line 1997 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel dpStepKommentar;
        
        #line default
        #line hidden
        
        
        #line 1998 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DockLayoutManager dlKommentar;
        
        #line default
        #line hidden
        
        
        #line 2012 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcFeld1;
        
        #line default
        #line hidden
        
        
        #line 2014 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeld1;
        
        #line default
        #line hidden
        
        
        #line 2018 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcZahl1;
        
        #line default
        #line hidden
        
        
        #line 2020 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahl1;
        
        #line default
        #line hidden
        
        
        #line 2024 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcFeld2;
        
        #line default
        #line hidden
        
        
        #line 2026 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeld2;
        
        #line default
        #line hidden
        
        
        #line 2030 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcZahl2;
        
        #line default
        #line hidden
        
        
        #line 2032 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahl2;
        
        #line default
        #line hidden
        
        
        #line 2036 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcFeld3;
        
        #line default
        #line hidden
        
        
        #line 2038 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeld3;
        
        #line default
        #line hidden
        
        
        #line 2042 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcZahl3;
        
        #line default
        #line hidden
        
        
        #line 2044 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahl3;
        
        #line default
        #line hidden
        
        
        #line 2048 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcFeld4;
        
        #line default
        #line hidden
        
        
        #line 2050 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeld4;
        
        #line default
        #line hidden
        
        
        #line 2054 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcZahl4;
        
        #line default
        #line hidden
        
        
        #line 2056 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahl4;
        
        #line default
        #line hidden
        
        
        #line 2060 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcFeld5;
        
        #line default
        #line hidden
        
        
        #line 2062 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbFeld5;
        
        #line default
        #line hidden
        
        
        #line 2066 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.LayoutControlItem lcZahl5;
        
        #line default
        #line hidden
        
        
        #line 2068 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbZahl5;
        
        #line default
        #line hidden
        
        
        #line 2074 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbKommentar;
        
        #line default
        #line hidden
        
        
        #line 2079 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbHistorie;
        
        #line default
        #line hidden
        
        
        #line 2085 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.DokumentVorschau detailsVorschau;
        
        #line default
        #line hidden
        
        
        #line 2092 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Docking.DocumentPanel Reports;
        
        #line default
        #line hidden
        
        
        #line 2105 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.TextEdit tbSearch2;
        
        #line default
        #line hidden
        
        
        #line 2116 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit deDatumVon;
        
        #line default
        #line hidden
        
        
        #line 2124 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.DateEdit deDatumBis;
        
        #line default
        #line hidden
        
        
        #line 2131 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.CheckEdit ceOnlySelected;
        
        #line default
        #line hidden
        
        
        #line 2141 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public DevExpress.Xpf.Editors.ComboBoxEdit cbReportName;
        
        #line default
        #line hidden
        
        
        #line 2153 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.DokumenteListBox reportDokumentListBox;
        
        #line default
        #line hidden
        
        
        #line 2167 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
        public EasyFirma.SubControls.DokumentVorschauToolBar reportVorschau;
        
        #line default
        #line hidden
        
        #pragma warning restore 1591

        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.dokumenteControl = ((EasyFirma.UserControls.DokumenteUserControl)(target));
            
            #line 25 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.dokumenteControl.Loaded += new System.Windows.RoutedEventHandler(this.UserControlLoaded);
            
            #line default
            #line hidden
            return;
            case 2:
            this.controlImage = ((System.Windows.Controls.Image)(target));
            return;
            case 3:
            this.controlName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.MainManger = ((DevExpress.Xpf.Docking.DockLayoutManager)(target));
            
            #line 46 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.MainManger.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.MainMangerPreviewKeyDown);
            
            #line default
            #line hidden
            return;
            case 5:
            this.PanelsLayoutGroup = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 6:
            this.PanelsDocumentGroup = ((DevExpress.Xpf.Docking.DocumentGroup)(target));
            
            #line 59 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.PanelsDocumentGroup.SelectedItemChanged += new DevExpress.Xpf.Docking.Base.SelectedItemChangedEventHandler(this.PanelsDocumentGroupSelectedItemChanged);
            
            #line default
            #line hidden
            return;
            case 7:
            this.Home = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 8:
            this.Übersicht = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 9:
            this.tbSearch = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 642 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbSearch.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbSearchEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 10:
            
            #line 652 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnSerachClick);
            
            #line default
            #line hidden
            return;
            case 11:
            this.tbDatumVon = ((DevExpress.Xpf.Editors.DateEdit)(target));
            
            #line 661 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbDatumVon.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbDatumSearchEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 12:
            this.tbDatumBis = ((DevExpress.Xpf.Editors.DateEdit)(target));
            
            #line 668 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbDatumBis.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbDatumSearchEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 13:
            this.cbDatumFilter = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 675 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbDatumFilter.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.DatumFilterSelectedIndexChanged);
            
            #line default
            #line hidden
            return;
            case 14:
            this.btnMarkGridRows = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 15:
            this.miAuswahlAlle = ((System.Windows.Controls.MenuItem)(target));
            
            #line 685 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miAuswahlAlle.Click += new System.Windows.RoutedEventHandler(this.MiAuswahlAlleClick);
            
            #line default
            #line hidden
            return;
            case 16:
            this.miAuswahlKeines = ((System.Windows.Controls.MenuItem)(target));
            
            #line 690 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miAuswahlKeines.Click += new System.Windows.RoutedEventHandler(this.MiAuswahlKeinesClick);
            
            #line default
            #line hidden
            return;
            case 17:
            this.miAuswahlInverse = ((System.Windows.Controls.MenuItem)(target));
            
            #line 695 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miAuswahlInverse.Click += new System.Windows.RoutedEventHandler(this.MiAuswahlInverseClick);
            
            #line default
            #line hidden
            return;
            case 18:
            this.umsatzStatusUc = ((EasyFirma.SubControls.UmsatzStatusControl)(target));
            return;
            case 19:
            this.BtnNew = ((System.Windows.Controls.Button)(target));
            
            #line 743 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.BtnNew.Click += new System.Windows.RoutedEventHandler(this.BtnNewClick);
            
            #line default
            #line hidden
            return;
            case 20:
            
            #line 745 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnDeleteClick);
            
            #line default
            #line hidden
            return;
            case 21:
            this.spStatus = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 22:
            this.miBezahlt = ((System.Windows.Controls.MenuItem)(target));
            
            #line 764 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miBezahlt.Click += new System.Windows.RoutedEventHandler(this.BtnAlsBezahltClick);
            
            #line default
            #line hidden
            return;
            case 23:
            this.miOffen = ((System.Windows.Controls.MenuItem)(target));
            
            #line 769 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miOffen.Click += new System.Windows.RoutedEventHandler(this.BtnAlsUnbezahltClick);
            
            #line default
            #line hidden
            return;
            case 24:
            this.miStorniert = ((System.Windows.Controls.MenuItem)(target));
            
            #line 774 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miStorniert.Click += new System.Windows.RoutedEventHandler(this.BtnAlsStorniertClick);
            
            #line default
            #line hidden
            return;
            case 25:
            this.spKopieren = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 26:
            this.miAngebot = ((System.Windows.Controls.MenuItem)(target));
            
            #line 783 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miAngebot.Click += new System.Windows.RoutedEventHandler(this.BtnCopyAngebotClick);
            
            #line default
            #line hidden
            return;
            case 27:
            this.miRechnung = ((System.Windows.Controls.MenuItem)(target));
            
            #line 788 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miRechnung.Click += new System.Windows.RoutedEventHandler(this.BtnCopyRechnungClick);
            
            #line default
            #line hidden
            return;
            case 28:
            this.miAuftrag = ((System.Windows.Controls.MenuItem)(target));
            
            #line 793 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miAuftrag.Click += new System.Windows.RoutedEventHandler(this.BtnCopyAuftragClick);
            
            #line default
            #line hidden
            return;
            case 29:
            this.miLieferschein = ((System.Windows.Controls.MenuItem)(target));
            
            #line 798 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miLieferschein.Click += new System.Windows.RoutedEventHandler(this.BtnCopyLieferscheinClick);
            
            #line default
            #line hidden
            return;
            case 30:
            this.miGutschrift = ((System.Windows.Controls.MenuItem)(target));
            
            #line 803 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miGutschrift.Click += new System.Windows.RoutedEventHandler(this.BtnCopyGutschriftClick);
            
            #line default
            #line hidden
            return;
            case 31:
            this.miBestellung = ((System.Windows.Controls.MenuItem)(target));
            
            #line 808 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miBestellung.Click += new System.Windows.RoutedEventHandler(this.BtnCopyBestellungenClick);
            
            #line default
            #line hidden
            return;
            case 32:
            this.spPdfDruckEmail = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 33:
            this.miPdf = ((System.Windows.Controls.MenuItem)(target));
            
            #line 817 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miPdf.Click += new System.Windows.RoutedEventHandler(this.MiExportPdfClick);
            
            #line default
            #line hidden
            return;
            case 34:
            this.miDrucken = ((System.Windows.Controls.MenuItem)(target));
            
            #line 822 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miDrucken.Click += new System.Windows.RoutedEventHandler(this.MiDruckenClick);
            
            #line default
            #line hidden
            return;
            case 35:
            this.miMail = ((System.Windows.Controls.MenuItem)(target));
            
            #line 827 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miMail.Click += new System.Windows.RoutedEventHandler(this.SendMailClickRouted);
            
            #line default
            #line hidden
            return;
            case 36:
            this.miDruckenGrid = ((System.Windows.Controls.MenuItem)(target));
            
            #line 832 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miDruckenGrid.Click += new System.Windows.RoutedEventHandler(this.MiDruckenGridClick);
            
            #line default
            #line hidden
            return;
            case 37:
            this.miErechnung = ((System.Windows.Controls.MenuItem)(target));
            
            #line 837 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miErechnung.Click += new System.Windows.RoutedEventHandler(this.MiEbInterfaceClick);
            
            #line default
            #line hidden
            return;
            case 38:
            this.miExportDatev = ((System.Windows.Controls.MenuItem)(target));
            
            #line 842 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miExportDatev.Click += new System.Windows.RoutedEventHandler(this.MiExportDatevClick);
            
            #line default
            #line hidden
            return;
            case 39:
            this.miImportRechnungCsv = ((System.Windows.Controls.MenuItem)(target));
            
            #line 847 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miImportRechnungCsv.Click += new System.Windows.RoutedEventHandler(this.MiImportRechnungCsv_OnClick);
            
            #line default
            #line hidden
            return;
            case 40:
            this.BtnSchlussrechnung = ((System.Windows.Controls.Button)(target));
            
            #line 861 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.BtnSchlussrechnung.Click += new System.Windows.RoutedEventHandler(this.BtnSchlussRechnungClick);
            
            #line default
            #line hidden
            return;
            case 41:
            this.BtnWiederholung = ((System.Windows.Controls.Button)(target));
            
            #line 864 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.BtnWiederholung.Click += new System.Windows.RoutedEventHandler(this.BtnWiederholenClick);
            
            #line default
            #line hidden
            return;
            case 42:
            this.BtnZahlung = ((System.Windows.Controls.Button)(target));
            
            #line 867 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.BtnZahlung.Click += new System.Windows.RoutedEventHandler(this.BtnZahlungClick);
            
            #line default
            #line hidden
            return;
            case 43:
            this.BtnProvision = ((System.Windows.Controls.Button)(target));
            
            #line 870 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.BtnProvision.Click += new System.Windows.RoutedEventHandler(this.BtnProvisionClick);
            
            #line default
            #line hidden
            return;
            case 44:
            this.BtnMahnung = ((System.Windows.Controls.Button)(target));
            
            #line 873 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.BtnMahnung.Click += new System.Windows.RoutedEventHandler(this.BtnMahnungClick);
            
            #line default
            #line hidden
            return;
            case 45:
            this.BtnErBund = ((System.Windows.Controls.Button)(target));
            
            #line 876 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.BtnErBund.Click += new System.Windows.RoutedEventHandler(this.BtnErBund_OnClick);
            
            #line default
            #line hidden
            return;
            case 46:
            this.mainDataGrid = ((DevExpress.Xpf.Grid.GridControl)(target));
            
            #line 911 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.mainDataGrid.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.MainDataGridMouseDoubleClick);
            
            #line default
            #line hidden
            
            #line 909 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.mainDataGrid.CustomUnboundColumnData += new DevExpress.Xpf.Grid.GridColumnDataEventHandler(this.MainDataGridCustomUnboundColumnData);
            
            #line default
            #line hidden
            return;
            case 47:
            this.colID = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 48:
            this.colSelected = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 49:
            this.colStatusIcon = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 50:
            this.colMahnstatus = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 51:
            this.colNummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 52:
            this.colName = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 53:
            this.colDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 54:
            this.colJahr = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 55:
            this.colMonat = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 56:
            this.colBetreff = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 57:
            this.colKundenBezeichnung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 58:
            this.colAdresseGesamt = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 59:
            this.colAnredeTitleName = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 60:
            this.colBetrag = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 61:
            this.colNetto = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 62:
            this.colBrutto = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 63:
            this.colOffenerBetrag = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 64:
            this.colUst = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 65:
            this.colFirma = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 66:
            this.colAnrede = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 67:
            this.colTitel = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 68:
            this.colVorname = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 69:
            this.colNachname = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 70:
            this.colAdrStrasse = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 71:
            this.colAdrPlz = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 72:
            this.colAdrOrt = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 73:
            this.colAdrLand = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 74:
            this.colSachbearbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 75:
            this.colReferenz = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 76:
            this.colFeld1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 77:
            this.colFeld2 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 78:
            this.colFeld3 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 79:
            this.colFeld4 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 80:
            this.colFeld5 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 81:
            this.colZahl1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 82:
            this.colZahl2 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 83:
            this.colZahl3 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 84:
            this.colZahl4 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 85:
            this.colZahl5 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 86:
            this.colKundeFeld1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 87:
            this.colKundeFeld2 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 88:
            this.colKundeFeld3 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 89:
            this.colKundeFeld4 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 90:
            this.colKundeFeld5 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 91:
            this.colKundeZahl1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 92:
            this.colKundeZahl2 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 93:
            this.colKundeZahl3 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 94:
            this.colKundeZahl4 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 95:
            this.colKundeZahl5 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 96:
            this.colNextmahnung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 97:
            this.colLeistungsdatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 98:
            this.colZahldatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 99:
            this.mainDataGridTableView = ((DevExpress.Xpf.Grid.TableView)(target));
            return;
            case 100:
            this.Details = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 101:
            this.dokumenteDockLayoutManager = ((DevExpress.Xpf.Docking.DockLayoutManager)(target));
            return;
            case 102:
            this.lcName = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 103:
            this.tbDokumentTypName = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 104:
            this.sbNeuSaveButton = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 105:
            
            #line 1098 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnNewClick);
            
            #line default
            #line hidden
            return;
            case 106:
            
            #line 1113 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnDeleteClick);
            
            #line default
            #line hidden
            return;
            case 107:
            
            #line 1128 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnSaveClick);
            
            #line default
            #line hidden
            return;
            case 108:
            this.lcTab = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 109:
            this.dgSteps = ((DevExpress.Xpf.Docking.DocumentGroup)(target));
            
            #line 1099 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.dgSteps.SelectedItemChanged += new DevExpress.Xpf.Docking.Base.SelectedItemChangedEventHandler(this.DgStepsSelectedItemChanged);
            
            #line default
            #line hidden
            return;
            case 110:
            this.dpStepKunde = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 111:
            this.dlKundenManager = ((DevExpress.Xpf.Docking.DockLayoutManager)(target));
            return;
            case 112:
            this.tbFirma = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1141 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbFirma.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 113:
            this.tbAbteilung = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1146 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAbteilung.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 114:
            this.btnRemoveKunden = ((System.Windows.Controls.Button)(target));
            
            #line 1157 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.btnRemoveKunden.Click += new System.Windows.RoutedEventHandler(this.BtnRemoveKundenClick);
            
            #line default
            #line hidden
            return;
            case 115:
            this.tbKundenNr = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 116:
            this.sbKundenNr = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 117:
            this.miKundenNeu = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1172 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miKundenNeu.Click += new System.Windows.RoutedEventHandler(this.BtnKundenNeuClick);
            
            #line default
            #line hidden
            return;
            case 118:
            this.tbAnrede = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1179 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAnrede.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 119:
            this.tbTitel = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1181 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbTitel.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 120:
            this.tbVorname = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1194 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbVorname.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 121:
            this.tbNachname = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1201 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbNachname.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 122:
            this.tbLiefIstAdr = ((DevExpress.Xpf.Editors.CheckEdit)(target));
            
            #line 1228 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbLiefIstAdr.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 123:
            this.tbKundenreferenz = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1235 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKundenreferenz.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 124:
            this.tbKeineUSt = ((DevExpress.Xpf.Editors.CheckEdit)(target));
            
            #line 1240 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKeineUSt.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            
            #line 1243 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKeineUSt.Checked += new System.Windows.RoutedEventHandler(this.CheckKeineUStChecked);
            
            #line default
            #line hidden
            
            #line 1244 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKeineUSt.Unchecked += new System.Windows.RoutedEventHandler(this.CheckKeineUStChecked);
            
            #line default
            #line hidden
            return;
            case 125:
            this.tbUid = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1249 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbUid.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 126:
            this.KundenTabControl = ((DevExpress.Xpf.Core.DXTabControl)(target));
            return;
            case 127:
            this.lcAdrStrasse = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 128:
            this.tbAdrStrasse = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1269 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAdrStrasse.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 129:
            this.tbAdrPostfach = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1276 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAdrPostfach.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 130:
            this.tbAdrPlz = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1283 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAdrPlz.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 131:
            this.tbAdrOrt = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1289 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAdrOrt.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 132:
            this.tbAdrLand = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1295 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAdrLand.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 133:
            this.tbLiefPostfach = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1302 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbLiefPostfach.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 134:
            this.tbLiefStrasse = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1307 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbLiefStrasse.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 135:
            this.tbLiefPlz = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1312 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbLiefPlz.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 136:
            this.tbLiefOrt = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1317 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbLiefOrt.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 137:
            this.tbLiefLand = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1322 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbLiefLand.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 138:
            this.lcKundenFeld1 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 139:
            this.cbKundenFeld1 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1332 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbKundenFeld1.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 140:
            this.lcKundenZahl1 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 141:
            this.tbKundenZahl1 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1339 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKundenZahl1.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 142:
            this.lcKundenFeld2 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 143:
            this.cbKundenFeld2 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1346 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbKundenFeld2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 144:
            this.lcKundenZahl2 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 145:
            this.tbKundenZahl2 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1353 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKundenZahl2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 146:
            this.lcKundenFeld3 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 147:
            this.cbKundenFeld3 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1360 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbKundenFeld3.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 148:
            this.lcKundenZahl3 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 149:
            this.tbKundenZahl3 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1367 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKundenZahl3.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 150:
            this.lcKundenFeld4 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 151:
            this.cbKundenFeld4 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1374 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbKundenFeld4.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 152:
            this.lcKundenZahl4 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 153:
            this.tbKundenZahl4 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1381 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKundenZahl4.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 154:
            this.lcKundenFeld5 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 155:
            this.cbKundenFeld5 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1388 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbKundenFeld5.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 156:
            this.lcKundenZahl5 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 157:
            this.tbKundenZahl5 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1395 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKundenZahl5.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 158:
            this.tbKundenListBoxLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 159:
            this.tbKundenSearch = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1407 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKundenSearch.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbKundenSearchEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 160:
            this.SpKundenSearch = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 161:
            
            #line 1419 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnOpenKunde);
            
            #line default
            #line hidden
            return;
            case 162:
            
            #line 1434 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnKundenUebernahmeClick);
            
            #line default
            #line hidden
            return;
            case 163:
            this.kundenListBox = ((EasyFirma.SubControls.KundenListBox)(target));
            return;
            case 164:
            this.dpStepProdukte = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 165:
            this.produkteScrollViewer = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 166:
            this.dlProdukteManager = ((DevExpress.Xpf.Docking.DockLayoutManager)(target));
            return;
            case 167:
            this.positonenLb = ((System.Windows.Controls.ListBox)(target));
            
            #line 1484 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.positonenLb.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.PositonenLbSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 168:
            this.tbPositionName = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1487 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbPositionName.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            
            #line 1488 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbPositionName.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            return;
            case 169:
            this.sbProduktNr = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 170:
            this.miProduktNeu = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1495 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miProduktNeu.Click += new System.Windows.RoutedEventHandler(this.BtnProduktNeuClick);
            
            #line default
            #line hidden
            return;
            case 171:
            this.lgProduktNr = ((System.Windows.Controls.Button)(target));
            
            #line 1501 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.lgProduktNr.Click += new System.Windows.RoutedEventHandler(this.BtnRemoveProduktClick);
            
            #line default
            #line hidden
            return;
            case 172:
            this.tbProduktNr = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 173:
            this.tbMenge = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1508 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbMenge.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            
            #line 1509 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbMenge.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbMengeEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 174:
            this.PreisLayoutControlItem = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 175:
            this.tbPreis = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1516 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbPreis.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            
            #line 1517 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbPreis.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbPreisEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 176:
            this.cbUst = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1523 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbUst.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            
            #line 1524 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbUst.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbUstEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 177:
            this.tbRabatt = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1527 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbRabatt.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            
            #line 1528 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbRabatt.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbRabattEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 178:
            this.tbEinheit = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1531 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbEinheit.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            
            #line 1532 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbEinheit.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            return;
            case 179:
            this.tbGesamtpreis = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 180:
            this.lgKalkulation = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 181:
            this.tbDeckungsbeitragInfo = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 182:
            this.ckKalkulation = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 183:
            this.tbEinkaufspreis = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 184:
            this.tbAufschlag = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1561 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbAufschlag.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbAufschlagEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 185:
            this.tbDeckungsbeitrag = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 186:
            this.tbHauptgruppe = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1569 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbHauptgruppe.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            
            #line 1570 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbHauptgruppe.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            return;
            case 187:
            this.tbUntergruppe = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1571 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbUntergruppe.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            
            #line 1572 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbUntergruppe.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            return;
            case 188:
            this.lgFelderMain = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 189:
            this.lcPosFeld1 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 190:
            this.cbFeldPos1 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1580 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeldPos1.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 191:
            this.lcPosZahl1 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 192:
            this.tbZahlPos1 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1586 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahlPos1.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 193:
            this.lcPosFeld2 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 194:
            this.cbFeldPos2 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1592 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeldPos2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 195:
            this.lcPosZahl2 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 196:
            this.tbZahlPos2 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1598 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahlPos2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 197:
            this.lcPosFeld3 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 198:
            this.cbFeldPos3 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1604 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeldPos3.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 199:
            this.lcPosZahl3 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 200:
            this.tbZahlPos3 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1610 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahlPos3.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 201:
            this.lcPosFeld4 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 202:
            this.cbFeldPos4 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1616 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeldPos4.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 203:
            this.lcPosZahl4 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 204:
            this.tbZahlPos4 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1622 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahlPos4.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 205:
            this.lcPosFeld5 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 206:
            this.cbFeldPos5 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1628 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeldPos5.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 207:
            this.lcPosZahl5 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 208:
            this.tbZahlPos5 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1634 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahlPos5.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 209:
            this.rtfProdukt = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1667 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.rtfProdukt.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            
            #line 1668 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.rtfProdukt.EditValueChanging += new DevExpress.Xpf.Editors.EditValueChangingEventHandler(this.MarkAsDirtyEditValueChanging);
            
            #line default
            #line hidden
            return;
            case 210:
            
            #line 1700 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionHinaufClick);
            
            #line default
            #line hidden
            return;
            case 211:
            
            #line 1709 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionHinunterClick);
            
            #line default
            #line hidden
            return;
            case 212:
            
            #line 1714 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnRechtschreibungBeschreibungClick);
            
            #line default
            #line hidden
            return;
            case 213:
            
            #line 1722 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionUnDo);
            
            #line default
            #line hidden
            return;
            case 214:
            
            #line 1724 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionReDo);
            
            #line default
            #line hidden
            return;
            case 215:
            
            #line 1733 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionNewClick);
            
            #line default
            #line hidden
            return;
            case 216:
            
            #line 1736 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionDazuClick);
            
            #line default
            #line hidden
            return;
            case 217:
            
            #line 1739 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionDeleteClick);
            
            #line default
            #line hidden
            return;
            case 218:
            
            #line 1742 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnPositionSaveClick);
            
            #line default
            #line hidden
            return;
            case 219:
            this.tbProdukteSearch = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1806 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbProdukteSearch.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbProdukteSearchEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 220:
            this.SpProdukteSearch = ((EasyFirma.SubControls.SplitButton)(target));
            return;
            case 221:
            this.miProdukte = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1825 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.miProdukte.Click += new System.Windows.RoutedEventHandler(this.MiOpenProukt);
            
            #line default
            #line hidden
            return;
            case 222:
            
            #line 1838 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnProduktUebernahmeClick);
            
            #line default
            #line hidden
            return;
            case 223:
            this.produkteListBox = ((EasyFirma.SubControls.ProduktListBox)(target));
            return;
            case 224:
            this.dpStepTexte = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 225:
            this.dlTexteManager = ((DevExpress.Xpf.Docking.DockLayoutManager)(target));
            return;
            case 226:
            this.tbNummer = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1877 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbNummer.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 227:
            this.tbName = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1882 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbName.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 228:
            this.tbBetreff = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1887 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbBetreff.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 229:
            this.tbDatum = ((DevExpress.Xpf.Editors.DateEdit)(target));
            
            #line 1892 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbDatum.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 230:
            this.lcNextmahnung = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 231:
            this.tbNextmahnung = ((DevExpress.Xpf.Editors.DateEdit)(target));
            
            #line 1899 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbNextmahnung.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 232:
            this.lcZahlungen = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 233:
            this.btnZahlungenTexte = ((System.Windows.Controls.Button)(target));
            
            #line 1910 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.btnZahlungenTexte.Click += new System.Windows.RoutedEventHandler(this.BtnZahlungClick);
            
            #line default
            #line hidden
            return;
            case 234:
            this.tbZahldatum = ((DevExpress.Xpf.Editors.DateEdit)(target));
            
            #line 1916 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahldatum.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 235:
            this.lcLeistungsdatum = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 236:
            this.tbLeistungsdatum = ((DevExpress.Xpf.Editors.DateEdit)(target));
            
            #line 1922 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbLeistungsdatum.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 237:
            this.tbSachbearbeiter = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 1926 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbSachbearbeiter.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 238:
            this.tbReferenz = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1929 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbReferenz.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 239:
            this.lgRabatte = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 240:
            this.btnRabatte = ((System.Windows.Controls.Button)(target));
            
            #line 1947 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.btnRabatte.Click += new System.Windows.RoutedEventHandler(this.BtnRabatteClick);
            
            #line default
            #line hidden
            return;
            case 241:
            this.tbZuAbSchlagBetrag1 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1954 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZuAbSchlagBetrag1.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 242:
            this.tbZuAbSchlagBetrag2 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 1958 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZuAbSchlagBetrag2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 243:
            this.cbKopftext = ((System.Windows.Controls.ComboBox)(target));
            
            #line 1965 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbKopftext.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CbKopftext_OnSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 244:
            this.rtfKopftext = ((EasyFirma.SubControls.RtfTextControl)(target));
            return;
            case 245:
            this.cbHaupttext = ((System.Windows.Controls.ComboBox)(target));
            
            #line 1974 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbHaupttext.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CbHaupttext_OnSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 246:
            this.rtfHaupttext = ((EasyFirma.SubControls.RtfTextControl)(target));
            return;
            case 247:
            this.cbExtratext = ((System.Windows.Controls.ComboBox)(target));
            
            #line 1983 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbExtratext.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CbExtratext_OnSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 248:
            this.rtfExtratext = ((EasyFirma.SubControls.RtfTextControl)(target));
            return;
            case 249:
            this.cbSchlusstext = ((System.Windows.Controls.ComboBox)(target));
            
            #line 1990 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbSchlusstext.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CbSchlusstext_OnSelectionChanged);
            
            #line default
            #line hidden
            return;
            case 250:
            this.rtfSchlusstext = ((EasyFirma.SubControls.RtfTextControl)(target));
            return;
            case 251:
            this.dpStepKommentar = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 252:
            this.dlKommentar = ((DevExpress.Xpf.Docking.DockLayoutManager)(target));
            return;
            case 253:
            this.lcFeld1 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 254:
            this.cbFeld1 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 2014 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeld1.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 255:
            this.lcZahl1 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 256:
            this.tbZahl1 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2020 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahl1.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 257:
            this.lcFeld2 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 258:
            this.cbFeld2 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 2026 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeld2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 259:
            this.lcZahl2 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 260:
            this.tbZahl2 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2032 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahl2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 261:
            this.lcFeld3 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 262:
            this.cbFeld3 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 2038 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeld3.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 263:
            this.lcZahl3 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 264:
            this.tbZahl3 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2044 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahl3.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 265:
            this.lcFeld4 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 266:
            this.cbFeld4 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 2050 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeld4.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 267:
            this.lcZahl4 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 268:
            this.tbZahl4 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2056 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahl4.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 269:
            this.lcFeld5 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 270:
            this.cbFeld5 = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 2062 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbFeld5.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 271:
            this.lcZahl5 = ((DevExpress.Xpf.Docking.LayoutControlItem)(target));
            return;
            case 272:
            this.tbZahl5 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2068 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbZahl5.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 273:
            this.tbKommentar = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2074 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbKommentar.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 274:
            this.tbHistorie = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2079 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbHistorie.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.MarkAsDirtyEditValueChanged);
            
            #line default
            #line hidden
            return;
            case 275:
            this.detailsVorschau = ((EasyFirma.SubControls.DokumentVorschau)(target));
            return;
            case 276:
            this.Reports = ((DevExpress.Xpf.Docking.DocumentPanel)(target));
            return;
            case 277:
            this.tbSearch2 = ((DevExpress.Xpf.Editors.TextEdit)(target));
            
            #line 2105 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.tbSearch2.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.TbSearch2EditValueChanged);
            
            #line default
            #line hidden
            return;
            case 278:
            
            #line 2115 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.BtnSerachClick);
            
            #line default
            #line hidden
            return;
            case 279:
            this.deDatumVon = ((DevExpress.Xpf.Editors.DateEdit)(target));
            return;
            case 280:
            this.deDatumBis = ((DevExpress.Xpf.Editors.DateEdit)(target));
            return;
            case 281:
            this.ceOnlySelected = ((DevExpress.Xpf.Editors.CheckEdit)(target));
            
            #line 2131 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.ceOnlySelected.Checked += new System.Windows.RoutedEventHandler(this.ceOnlySelected_Checked);
            
            #line default
            #line hidden
            
            #line 2133 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.ceOnlySelected.Unchecked += new System.Windows.RoutedEventHandler(this.ceOnlySelected_Checked);
            
            #line default
            #line hidden
            return;
            case 282:
            this.cbReportName = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            
            #line 2140 "..\..\..\..\UserControls\DokumenteUserControl\DokumenteUserControl.xaml"
            this.cbReportName.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.cbReportName_SelectedIndexChanged);
            
            #line default
            #line hidden
            return;
            case 283:
            this.reportDokumentListBox = ((EasyFirma.SubControls.DokumenteListBox)(target));
            return;
            case 284:
            this.reportVorschau = ((EasyFirma.SubControls.DokumentVorschauToolBar)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
