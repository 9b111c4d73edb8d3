/*
 * Keeps the local database in step with the program. UpdateDB first upgrades an older SQL Server
 * Compact file format. It then runs the versioned .sqlce scripts that are newer than a version
 * marker stored in DokTexte, and records the new version. PerformDBScript executes a script line
 * by line and reads the static RunSqlCompact flag, which UpdateDB sets from the connection string,
 * so UpdateDB must run before any script. UpgradeDBFromBackup rewrites the stored settings and
 * swaps the known old tax rates on positions, documents and products for new ones. All connection
 * helpers start from the DalContainer entry in the application configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using LogicNP.CryptoLicensing;
using DevExpress.Xpf.Printing;

namespace EasyFirma.Konfig {
    public class DbHelpers {
        public static void UpgradeDBFromBackup(decimal pUst0, decimal pUst1, decimal pUst2,
            int pUstStandardIndex, bool pPreiseSindBrutto, string pWaehrung, string pKultur) {
            using (var loC = new Dal.DalContainer()) {
                // Loads every settings row and takes the first; at least one row is expected,
                // since its fields are written without a null check.
                var loEinstellung = (from x in loC.Einstellungen select x).ToList().FirstOrDefault();
                loEinstellung.Mwst1 = pUst0;
                loEinstellung.Mwst2 = pUst1;
                loEinstellung.Mwst3 = pUst2;
                loEinstellung.StandardMwst = pUstStandardIndex;
                loEinstellung.PreiseSindBrutto = pPreiseSindBrutto;
                loEinstellung.Waehrung = pWaehrung;
                loEinstellung.Kultur = pKultur;
                // Positions are remapped before the document's own rates and before Calc, so Calc
                // runs on values that are already updated.
                foreach (var loDokument in loC.Dokumente) {
                    foreach (var loPosition in loDokument.Positionen) {
                        SetUSt(loPosition, pUst0, pUst1, pUst2);
                    }

                    SetUSt(loDokument, pUst0, pUst1, pUst2);
                    loDokument.Calc();
                }

                foreach (var loProdukt in loC.Produkte) {
                    SetUSt(loProdukt, pUst0, pUst1, pUst2);
                }

                // A single SaveChanges covers settings, documents and products, so nothing is
                // written until every entity has been remapped.
                loC.SaveChanges();
            }
        }

        /// <summary>
        /// Maps a position's rate: exactly 0 becomes pUst0 and exactly 0.07 becomes pUst1. Every
        /// other value, including 0.19, any other rate and null, becomes pUst2.
        /// </summary>
        private static void SetUSt(Dal.Position pField, decimal pUst0, decimal pUst1, decimal pUst2) {
            if (pField.Ustprozent == 0 && pField.Ustprozent.HasValue) {
                pField.Ustprozent = pUst0;
            } else if (pField.Ustprozent == 0.07m && pField.Ustprozent.HasValue) {
                pField.Ustprozent = pUst1;
            } else {
                pField.Ustprozent = pUst2;
            }
        }

        /// <summary>
        /// Maps a product's rate only when it is exactly 0, 0.07 or 0.19, to pUst0, pUst1 or pUst2
        /// in that order; null and any other rate are left as they are.
        /// </summary>
        private static void SetUSt(Dal.Produkt pField, decimal pUst0, decimal pUst1, decimal pUst2) {
            if (pField.Ust == 0 && pField.Ust.HasValue) {
                pField.Ust = pUst0;
            } else if (pField.Ust == 0.07m && pField.Ust.HasValue) {
                pField.Ust = pUst1;
            } else if (pField.Ust == 0.19m && pField.Ust.HasValue) {
                pField.Ust = pUst2;
            }
        }

        /// <summary>
        /// Applies the same 0 / 0.07 / 0.19 mapping to both surcharge or discount rates of a
        /// document; a null rate stays null.
        /// </summary>
        private static void SetUSt(Dal.Dokument dokument, decimal pUst0, decimal pUst1, decimal pUst2) {
            if (dokument.ZuAbSchlagUSt1.HasValue) {
                if (dokument.ZuAbSchlagUSt1 == 0) {
                    dokument.ZuAbSchlagUSt1 = pUst0;
                } else if (dokument.ZuAbSchlagUSt1 == 0.07m) {
                    dokument.ZuAbSchlagUSt1 = pUst1;
                } else if (dokument.ZuAbSchlagUSt1 == 0.19m) {
                    dokument.ZuAbSchlagUSt1 = pUst2;
                }
            }

            if (dokument.ZuAbSchlagUSt2.HasValue) {
                if (dokument.ZuAbSchlagUSt2 == 0) {
                    dokument.ZuAbSchlagUSt2 = pUst0;
                } else if (dokument.ZuAbSchlagUSt2 == 0.07m) {
                    dokument.ZuAbSchlagUSt2 = pUst1;
                } else if (dokument.ZuAbSchlagUSt2 == 0.19m) {
                    dokument.ZuAbSchlagUSt2 = pUst2;
                }
            }
        }

        /// <summary>
        /// Failures in the script stage are reported through Common.HandleException when
        /// pHandleExcpetion is true, and rethrown to the caller when it is false.
        /// </summary>
        public static void UpdateDB(bool pHandleExcpetion = true) {
            try {
                // Failures while checking or upgrading the file format are always reported here
                // and do not stop the versioned scripts below.
                try {
                    var loCon = GetProviderConnectionString();
                    if (string.IsNullOrWhiteSpace(loCon)) {
                        var loEx = new Exception("Der Connection String ist leer!");
                        throw loEx;
                    }

                    // When the provider connection string contains "EntityFramework", no file
                    // format check is done, and PerformDBScript later strips "column" from every
                    // statement.
                    if (loCon.Contains("EntityFramework")) {
                        RunSqlCompact = false;
                    } else {
                        RunSqlCompact = true;
                        // For Compact, the database file path is resolved and its header is read.
                        // Any format other than SQLCE40, including an unrecognised header, is
                        // upgraded by SqlCeEngine.Upgrade with the same connection string as
                        // destination.
                        var loPath = GetAbsoluteConnectionStringPath();
                        var loDbVersion = DetermineVersion(loPath);
                        if (loDbVersion != SQLCEVersion.SQLCE40) {
                            using (var loMigration = new SqlCeEngine(loCon)) {
                                loMigration.Upgrade(loCon);
                            }
                        }
                    }
                } catch (IOException ioex) {
                    Konfig.Common.HandleException(ioex, true, false);
                } catch (Exception ex) {
                    var loEx = new Exception("Fehler beim Upgrade der Datenbank: ", ex);
                    Konfig.Common.HandleException(loEx, true, true);
                }
                var loAssemblyVersion = Helpers.GetVersion();
                // Assemblies older than 1.5.7 skip the whole script stage.
                if (loAssemblyVersion >= new Version(1, 5, 7)) {
                    Dal.DokText loUpgradeDBField = null;
                    using (var loC = new Dal.DalContainer()) {
                        // The database version marker is a DokTexte row with DokumentTyp 99 and
                        // Name "UpdateDBVersion"; its Text holds a version string.
                        loUpgradeDBField = (from x in loC.DokTexte
                                            where x.DokumentTyp == (int)DokumentTyp.NotForPrint && x.Name == "UpdateDBVersion"
                                            select x).FirstOrDefault();
                        // A database without the marker is treated as version 2.13.20. Of the
                        // scripts below, only Upgrade 2-14-1 can then run, and the new marker row
                        // is inserted on save.
                        if (loUpgradeDBField == null) {
                            loUpgradeDBField = new Dal.DokText {
                                ID = Guid.NewGuid(),
                                DokumentTyp = (int)DokumentTyp.NotForPrint,
                                Name = "UpdateDBVersion",
                                Text = "2.13.20"
                            };
                            loC.DokTexte.AddObject(loUpgradeDBField);
                        } else {
                            loC.Attach(loUpgradeDBField);
                        }
                        // Marker text that is not a valid version throws here and lands in the
                        // outer catch, so no script runs.
                        var loVersion = new Version(loUpgradeDBField.Text);

                        // Scripts run in ascending order, each only when the stored version is
                        // below both its threshold and the assembly version. For example, stored
                        // 2.9.0 with assembly 2.14.5 runs 2-11-0, 2-12-49, 2-13-1 and 2-14-1. Only
                        // this first check uses <=, so a database stored at exactly 1.5.7 still
                        // gets this script.
                        if (loVersion < loAssemblyVersion && loVersion <= new Version(1, 5, 7)) {
                            PerformDBScript("Upgrade 1-5-7.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(1, 5, 12)) {
                            PerformDBScript("Upgrade 1-5-12.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(1, 6, 2)) {
                            PerformDBScript("Upgrade 1-6-2.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(1, 8, 0)) {
                            PerformDBScript("Upgrade 1-8-0.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 4, 0)) {
                            PerformDBScript("Upgrade 2-4-0.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 5, 0)) {
                            PerformDBScript("Upgrade 2-5-0.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 6, 0)) {
                            PerformDBScript("Upgrade 2-6-0.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 8, 0)) {
                            PerformDBScript("Upgrade 2-8-0.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 9, 0)) {
                            PerformDBScript("Upgrade 2-9-0.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 11, 0)) {
                            PerformDBScript("Upgrade 2-11-0.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 12, 49)) {
                            PerformDBScript("Upgrade 2-12-49.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 13, 1)) {
                            PerformDBScript("Upgrade 2-13-1.sqlce");
                        }

                        if (loVersion < loAssemblyVersion && loVersion < new Version(2, 14, 1)) {
                            PerformDBScript("Upgrade 2-14-1.sqlce");
                        }

                        // The marker is raised to the assembly version after all scripts have been
                        // attempted. Failing statements inside PerformDBScript are reported there
                        // and do not prevent this update.
                        if (loVersion < loAssemblyVersion) {
                            loUpgradeDBField.Text = loAssemblyVersion.ToString();
                            loC.ObjectStateManager.ChangeObjectState(loUpgradeDBField, EntityState.Modified);
                        }

                        loC.SaveChanges();
                    }
                }
            } catch (Exception ex) {
                if (pHandleExcpetion) {
                    Konfig.Common.HandleException(ex, true, false);
                } else {
                    throw;
                }
            }
        }

        /// <summary>
        /// Identifies the Compact file format from the 32-bit little-endian integer at byte offset
        /// 0x10 of the file. Values not in the table give SQLCEUnknown, which UpdateDB treats as
        /// needing an upgrade.
        /// </summary>
        private static SQLCEVersion DetermineVersion(string filename) {
            var loVersionBySignature = new Dictionary<int, SQLCEVersion> {
                {1935762017, SQLCEVersion.SQLCE20},
                {3004180, SQLCEVersion.SQLCE30},
                {3505053, SQLCEVersion.SQLCE35},
                {4000000, SQLCEVersion.SQLCE40}
            };

            // FileMode.Open throws FileNotFoundException, an IOException, for a missing file;
            // UpdateDB catches it in its IOException branch.
            using (var fs = new FileStream(filename, FileMode.Open)) {
                fs.Seek(0x10, SeekOrigin.Begin);
                using (var br = new BinaryReader(fs)) {
                    var loSignature = br.ReadInt32();
                    if (loVersionBySignature.ContainsKey(loSignature)) {
                        return loVersionBySignature[loSignature];
                    }
                }
            }
            return SQLCEVersion.SQLCEUnknown;
        }

        /// <summary>
        /// Shared between UpdateDB, which sets it from the connection string, and PerformDBScript,
        /// which reads it; it stays true until UpdateDB has run.
        /// </summary>
        internal static bool RunSqlCompact = true;

        /// <summary>
        /// Only SQLCE40 is compared against; the other members let DetermineVersion tell known
        /// older formats apart from SQLCEUnknown.
        /// </summary>
        private enum SQLCEVersion {
            SQLCEUnknown = -1,
            SQLCE20 = 0,
            SQLCE30,
            SQLCE35,
            SQLCE40
        }

        /// <summary>
        /// Runs a script file from the database folder, treating each line as one statement
        /// executed through its own DalContainer, so a statement cannot span several lines.
        /// </summary>
        internal static void PerformDBScript(string pFileName) {
            var loDBScript = Extensions.GetDatabasePath(pFileName);

            using (var loFile = new StreamReader(loDBScript))
            while (loFile.Peek() >= 0) {
                using (var loC = new Dal.DalContainer()) {
                    var loSql = loFile.ReadLine();

                    // For non-Compact databases every occurrence of the lowercase text "column" is
                    // removed. For example, "ALTER TABLE T ALTER column C int" becomes "ALTER
                    // TABLE T ALTER  C int". The match is case-sensitive.
                    if (!RunSqlCompact && loSql != null) {
                        loSql = loSql.Replace("column", "");
                    }

                    try {
                        // Blank lines are skipped. A failing statement is reported with its SQL
                        // text as the message, and the loop continues with the next line.
                        if (!string.IsNullOrWhiteSpace(loSql)) {
                            loC.ExecuteStoreCommand(loSql, null);
                        }
                    } catch (Exception ex) {
                        var loEx = new Exception(loSql, ex);
                        Konfig.Common.HandleException(loEx, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Parses the DalContainer entity connection string, reads its provider part with
        /// SqlConnectionStringBuilder and returns the Data Source value, which for Compact is the
        /// database file path.
        /// </summary>
        public static string GetConnectionStringPath() {
            var loConnectionString = GetConnectionString();

            var loBuilder = new EntityConnectionStringBuilder(loConnectionString);
            var loSqlBuilder = new SqlConnectionStringBuilder(loBuilder.ProviderConnectionString);
            return loSqlBuilder.DataSource;
        }

        /// <summary>
        /// Strips the |DataDirectory| token, and when what remains starts with a backslash,
        /// prefixes the executing assembly's directory. For example, "|DataDirectory|\db.sdf"
        /// becomes "&lt;assembly folder&gt;\db.sdf"; other values are returned unchanged.
        /// </summary>
        public static string GetAbsoluteConnectionStringPath() {
            var lsSubstringPath = GetConnectionStringPath().Replace("|DataDirectory|", "");
            if (lsSubstringPath.StartsWith("\\")) {
                lsSubstringPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + lsSubstringPath;
            }

            return lsSubstringPath;
        }

        /// <summary>
        /// Reads the raw entity connection string named DalContainer from the application
        /// configuration; every other connection helper starts here.
        /// </summary>
        public static string GetConnectionString() {
            var loSettings = System.Configuration.ConfigurationManager.ConnectionStrings["DalContainer"];

            return loSettings.ConnectionString;
        }


        /// <summary>
        /// Returns only the provider part of the DalContainer string, which UpdateDB checks and
        /// passes to SqlCeEngine.
        /// </summary>
        public static string GetProviderConnectionString() {
            var lsEntityCon = GetConnectionString();

            var loCon = new EntityConnectionStringBuilder(lsEntityCon);
            return loCon.ProviderConnectionString;
        }
    }
}
