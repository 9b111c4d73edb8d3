/*
 * The user settings of the program (Settings.settings), in the form the settings designer writes:
 * layout and preview zoom of the screens, the statistics filters, the search delay of the input
 * boxes in milliseconds, how many documents a question lists, the batch size of imports and the
 * automatic backup on closing, the address of the newest version number for the update check.
 * Their defaults stand in App.config.
 */
namespace EasyFirma.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoBackupEnabled {
            get {
                return ((bool)(this["AutoBackupEnabled"]));
            }
            set {
                this["AutoBackupEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int CommitRowCount {
            get {
                return ((int)(this["CommitRowCount"]));
            }
            set {
                this["CommitRowCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double DetailsDocumentPreviewZoom {
            get {
                return ((double)(this["DetailsDocumentPreviewZoom"]));
            }
            set {
                this["DetailsDocumentPreviewZoom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double ReportDocumentPreviewZoom {
            get {
                return ((double)(this["ReportDocumentPreviewZoom"]));
            }
            set {
                this["ReportDocumentPreviewZoom"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int InputTimerDeleay {
            get {
                return ((int)(this["InputTimerDeleay"]));
            }
            set {
                this["InputTimerDeleay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int MaxDokumentInQuestionBox {
            get {
                return ((int)(this["MaxDokumentInQuestionBox"]));
            }
            set {
                this["MaxDokumentInQuestionBox"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RestoreLayout {
            get {
                return ((bool)(this["RestoreLayout"]));
            }
            set {
                this["RestoreLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SaveLayout {
            get {
                return ((bool)(this["SaveLayout"]));
            }
            set {
                this["SaveLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int ShowDokumentStatus {
            get {
                return ((int)(this["ShowDokumentStatus"]));
            }
            set {
                this["ShowDokumentStatus"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowStatistikBruttoPreise {
            get {
                return ((bool)(this["ShowStatistikBruttoPreise"]));
            }
            set {
                this["ShowStatistikBruttoPreise"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ShowStatistikJahr {
            get {
                return ((int)(this["ShowStatistikJahr"]));
            }
            set {
                this["ShowStatistikJahr"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdateVersionUrl {
            get {
                return ((string)(this["UpdateVersionUrl"]));
            }
            set {
                this["UpdateVersionUrl"] = value;
            }
        }
    }
}
