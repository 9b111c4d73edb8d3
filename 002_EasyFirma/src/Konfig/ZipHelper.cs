/*
 * Writes backups as zip packages through System.IO.Packaging and reads them back. MakeBackup adds
 * the SQL Server Compact database file at the package root, and the top-level files of the
 * templates folder under a folder named after it. Each add reopens the package and replaces any
 * part with the same URI. A restore extracts each part into the application folder but sends any
 * .sdf part to the database path from the connection string. It then runs a fixed follow-up chain:
 * database update, settings cache refresh, first-start flag and culture refresh. The dialog
 * methods wrap these steps with file pickers and a wait cursor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Windows;
using EasyFirma.Dal;
using Microsoft.Win32;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using Extensions = EasyFirma.Konfig.Extensions;
using Mouse = System.Windows.Input.Mouse;

//http://msdn.microsoft.com/en-us/library/bb445430.aspx

namespace EasyFirma.Konfig
{
    public class ZipHelper
    {
        #region Fields (1)

        /// <summary>
        /// This is the upper bound for the copy buffer; a smaller input gets a buffer of exactly
        /// its own length.
        /// </summary>
        private const long BufferSize = 4096;

        #endregion Fields

        #region Methods

/// <summary>
/// fügt eine Datei zum Zip-File hinzu
/// </summary>
/// <param name="zipFilename"></param>
/// <param name="fileToAdd"></param>
public static void AddFileToZip(string zipFilename, string fileToAdd)
{
    // OpenOrCreate lets repeated calls add to the same archive while keeping the parts already in
    // it.
    using (Package zip = Package.Open(zipFilename, FileMode.OpenOrCreate))
    {
        // Only the file name is kept, so the file lands at the package root whatever folder it
        // came from.
        string destFilename = ".\\" + Path.GetFileName(fileToAdd);
        Uri uri = PackUriHelper.CreatePartUri(new Uri(destFilename, UriKind.Relative));
        // Package refuses to create a part whose URI already exists, so the old part is deleted
        // first. Adding the same file again therefore replaces it.
        if (zip.PartExists(uri))
        {
            zip.DeletePart(uri);
        }

        // The part gets an empty content type and normal compression.
        PackagePart part = zip.CreatePart(uri, "", CompressionOption.Normal);
        using (FileStream fileStream = new FileStream(fileToAdd, FileMode.Open, FileAccess.Read))
        {
            using (Stream dest = part.GetStream())
            {
                CopyStream(fileStream, dest);
            }
        }
    }
}

/// <summary>
/// fügt ein Verzeichnis in das Zip-File hinzu. in das Wurzelverzeichnis wird der Name des ursprünglichen einfügenden Verzeichnisses angelegt
/// </summary>
/// <param name="zipFilename"></param>
/// <param name="directoryInfo"></param>
public static void AddDirectoryToZip(string zipFilename, DirectoryInfo directoryInfo)
{
    // EnumerateFiles without a search option lists only the top level, so subfolders are not
    // included. The package is opened and closed once per file.
    foreach (FileInfo fileInfo in directoryInfo.EnumerateFiles())
    {
        using (Package zip = Package.Open(zipFilename, FileMode.OpenOrCreate))
        {
            // The part path is the directory's own name plus the file name. For example,
            // Brief.docx in a folder named Vorlagen becomes Vorlagen\Brief.docx, which ExtractZip
            // maps back to that subfolder.
            string destFilename = string.Format(".\\{0}\\{1}", directoryInfo.Name, Path.GetFileName(fileInfo.FullName));
            Uri uri = PackUriHelper.CreatePartUri(new Uri(destFilename, UriKind.Relative));
            if (zip.PartExists(uri))
            {
                zip.DeletePart(uri);
            }

            PackagePart part = zip.CreatePart(uri, "", CompressionOption.Normal);

            using (FileStream fileStream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
            {
                using (Stream dest = part.GetStream())
                {
                    CopyStream(fileStream, dest);
                }
            }
        }
    }
}

/// <summary>
/// Each key becomes a part path and must form a valid relative URI. Each value is written as UTF-8
/// text and replaces any part with the same path.
/// </summary>
public static void AddDictionaryToZip(string zipFilename, Dictionary<string, string> dictionary)
{
    foreach (KeyValuePair<string, string> keyValuePair in dictionary)
    {
        using (Package zip = Package.Open(zipFilename, FileMode.OpenOrCreate))
        {
            Uri uri = PackUriHelper.CreatePartUri(new Uri(keyValuePair.Key, UriKind.Relative));
            if (zip.PartExists(uri))
            {
                zip.DeletePart(uri);
            }

            PackagePart part = zip.CreatePart(uri, "", CompressionOption.Normal);

            using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(keyValuePair.Value)))
            {
                using (Stream dest = part.GetStream())
                {
                    CopyStream(stream, dest);
                }
            }
        }
    }
}

/// <summary>
/// stream wird in outputstream kopiert
/// </summary>
/// <param name="inputStream"></param>
/// <param name="outputStream"></param>
public static void CopyStream(FileStream inputStream, Stream outputStream)
{
    //die Buffer-Größe ist die Anzahl der Byte, die pro Stück kopiert werden 
    long bufferSize = inputStream.Length < BufferSize ? inputStream.Length : BufferSize;
    // The buffer size is the smaller of Length and 4096, so a 10000-byte input is copied in chunks
    // of 4096, 4096 and 1808 bytes. An empty input gets a zero-length buffer, the first Read
    // returns 0, and nothing is written. Reading Length needs a stream that supports seeking.
    byte[] buffer = new byte[bufferSize];

    int bytesRead = 0;
    long bytesWritten = 0;

    //lesen, bis nichts mehr vorhanden ist
    while ((bytesRead = inputStream.Read(buffer, 0, buffer.Length)) != 0)
    {
        outputStream.Write(buffer, 0, bytesRead);
        bytesWritten += bufferSize;
    }
}

/// <summary>
/// This is the same copy for any Stream. It serves memory and package part streams, while an
/// argument typed FileStream binds to the overload above.
/// </summary>
public static void CopyStream(Stream inputStream, Stream outputStream)
{
    //die Buffer-Größe ist die Anzahl der Byte, die pro Stück kopiert werden 
    long bufferSize = inputStream.Length < BufferSize ? inputStream.Length : BufferSize;
    byte[] buffer = new byte[bufferSize];

    int bytesRead = 0;
    long bytesWritten = 0;

    //lesen, bis nichts mehr vorhanden ist
    while ((bytesRead = inputStream.Read(buffer, 0, buffer.Length)) != 0)
    {
        outputStream.Write(buffer, 0, bytesRead);
        bytesWritten += bufferSize;
    }
}

        /// <summary>
        /// entpackt das zip in ein Ziel-Verzeichnis
        /// </summary>
        /// <param name="pZipFilename"></param>
        /// <param name="pFolder"></param>
        public static void ExtractZip(string pZipFilename, string pFolder)
        {
            using (Package zip = Package.Open(pZipFilename, FileMode.OpenOrCreate))
            {
                foreach (PackagePart packagePart in zip.GetParts())
                {
                    using (Stream packageStream = packagePart.GetStream(FileMode.Open, FileAccess.Read))
                    {
                        // The part URI is split into its file name and its folder, with the
                        // slashes removed. For example, /Vorlagen/Brief.docx gives Brief.docx and
                        // Vorlagen, so the target becomes pFolder\Vorlagen\Brief.docx; a part at
                        // the root gets an empty folder name.
                        string filename = Path.GetFileName(Uri.UnescapeDataString(packagePart.Uri.OriginalString));
                        string path = Uri.UnescapeDataString(packagePart.Uri.OriginalString).Replace(filename, "");
                        path = path.Replace("/", "");

                        string destFileName = string.Format("{0}\\{1}\\{2}", pFolder, path, filename);

                        // A database part, matched by a case-insensitive .sdf ending, always goes
                        // to the connection string's database path and skips the folder check.
                        // Every other part is written only if its resolved path lies inside
                        // pFolder.
                        if (Extensions.ToNullString(filename).ToLower().EndsWith(".sdf"))
                            destFileName = DbHelpers.GetAbsoluteConnectionStringPath();
                        else if (!IsInsideFolder(pFolder, destFileName))
                            continue;

                        // FileMode.Create overwrites an existing file. The target folder must
                        // already exist, because FileStream does not create it.
                        using (
                            FileStream fileStream = new FileStream(destFileName, FileMode.Create, FileAccess.Write)
                            )
                        {
                            CopyStream(packageStream, fileStream);
                        }
                    }
                }
            }
            // This chain runs after the package is closed. The settings are reloaded before
            // CheckStartedFirstTime because that method reads EinstellungCache.StartedFirstTime,
            // and the culture is refreshed last.
            DbHelpers.UpdateDB(true);
            EinstellungCache.Refresh();
            CheckStartedFirstTime();
            Helpers.RefreshCulture();
        }

        private static bool IsInsideFolder(string pFolder, string pFileName)
        {
            // A separator is added before GetFullPath and again if it is missing, so the folder
            // ends in exactly one separator. Without it, a folder C:\App would also match
            // C:\AppOld\x.txt. The comparison ignores case.
            string folder = Path.GetFullPath(string.Format("{0}\\", pFolder));
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                folder += Path.DirectorySeparatorChar;
            return Path.GetFullPath(pFileName).StartsWith(folder, StringComparison.OrdinalIgnoreCase);
        }

        private static void CheckStartedFirstTime()
        {
            //beim ersten Import wird StartedFirstTime in den Einstellungen gesetzt
            if (EinstellungCache.StartedFirstTime == false)
            {
                // Sets StartedFirstTime on the first settings row and saves it; with no row,
                // SaveChanges has nothing to write. The cache is refreshed again so the new flag
                // is seen.
                using (DalContainer pDalSession = new DalContainer())
                {
                    Einstellung einstellung =
                        pDalSession.Einstellungen.ToList().Select(x => x).FirstOrDefault();

                    if (einstellung != null) einstellung.StartedFirstTime = true;
                    pDalSession.SaveChanges();
                }
                EinstellungCache.Refresh();
            }
        }

        /// <summary>
        /// Restores only the database. Parts are matched by exact, case-sensitive file name,
        /// everything else in the package is ignored, and the match is written to the connection
        /// string's database path. The same follow-up chain as in ExtractZip then runs.
        /// </summary>
        public static void ExtractZipOnlyDB(string pZipFilename, string pFolder)
        {
            using (Package zip = Package.Open(pZipFilename, FileMode.OpenOrCreate))
            {
                foreach (PackagePart packagePart in zip.GetParts())
                {
                    using (Stream packageStream = packagePart.GetStream(FileMode.Open, FileAccess.Read))
                    {
                        string filename = Path.GetFileName(packagePart.Uri.OriginalString);
                        string path = packagePart.Uri.OriginalString.Replace(filename, "");
                        path = path.Replace("/", "");

                        if (filename == "FakturaPlusDatabase.sdf")
                        {
                            string destFileName = string.Format("{0}\\{1}\\{2}", pFolder, path, filename);
                            destFileName = DbHelpers.GetAbsoluteConnectionStringPath();

                            using (
                                FileStream fileStream = new FileStream(destFileName, FileMode.Create, FileAccess.Write)
                                )
                            {
                                CopyStream(packageStream, fileStream);
                            }
                        }
                    }
                }
            }
            DbHelpers.UpdateDB(true);
            EinstellungCache.Refresh();
            CheckStartedFirstTime();
            Helpers.RefreshCulture();
        }

        /// <summary>
        /// entpackt das zip in ein Dictionary aus Dateiname und Inhalt
        /// </summary>
        /// <param name="pZipFilename"></param>
        public static Dictionary<string, string> ExtractZip(string pZipFilename)
        {
            // The keys are file names without folders, so two parts with the same name in
            // different folders make Add throw. Every part is read as text with StreamReader's
            // default UTF-8 decoding. A part URI holds a name such as Gebühren.txt escaped
            // (Geb%C3%BChren.txt); the key is the name as written.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            using (Package zip = Package.Open(pZipFilename, FileMode.OpenOrCreate))
            {
                foreach (PackagePart packagePart in zip.GetParts())
                {
                    using (StreamReader reader = new StreamReader(packagePart.GetStream(FileMode.Open, FileAccess.Read)))
                    {
                        string key = Uri.UnescapeDataString(Path.GetFileName(packagePart.Uri.OriginalString));
                        string value = reader.ReadToEnd();

                        dictionary.Add(key, value);
                    }
                }
            }

            return dictionary;
        }

        public static void ExtractZipFromBackup(string pZipFilename)
        {
            // The name is looked up in the Backup subfolder of the executable's folder, and the
            // package is extracted into the executable's folder itself.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string filename = string.Format("{0}\\Backup\\{1}", path, pZipFilename);

            ExtractZip(filename, path);
        }

        public static void MakeBackup(bool pAddDb = true, bool pAddVorlagen = true)
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The name is a fixed prefix plus the current time as
            // year-month-day-hour-minute-second, with month to second padded to two digits.
            // Automatic backups therefore sort by time, and two of them differ only if made in
            // different seconds.
            string fileName = string.Format("AutoBackup EasyFirma {0}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string filename = string.Format("{0}\\Backup\\{1}.zip", path, fileName);
            // Passing true marks the built path as complete, so MakeBackup uses it unchanged.
            MakeBackup(filename, true, pAddDb, pAddVorlagen);
        }

        public static void MakeBackup(string pFileName, bool pIsFullName = true, bool pAddDb = true, bool pAddVorlagen = true)
        {
            try
            {
                // A bare name is stamped through GetFileName and placed in the Backup subfolder
                // with a .zip ending.
                if (!pIsFullName)
                {
                    string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    pFileName = GetFileName(pFileName);
                    pFileName = string.Format("{0}\\Backup\\{1}.zip", path, pFileName);
                }

                DirectoryInfo vorlagenInfo = new DirectoryInfo(Extensions.GetVorlagenPath(""));

                // The database file is packed only when SQL Server Compact is in use and pAddDb is
                // set.
                if (DbHelpers.RunSqlCompact)
                {
                    if (pAddDb)
                    {
                        //sdf File mit einpacken
                        AddFileToZip(pFileName, DbHelpers.GetAbsoluteConnectionStringPath());
                    }
                }


                //notwendig für IO
                System.Threading.Thread.Sleep(10);

                //vorlagen File mit einpacken
                if (pAddVorlagen)
                {
                    AddDirectoryToZip(pFileName, vorlagenInfo);
                }
            }
            catch (Exception ex)
            {
                // The exception goes to Common.HandleException and is then shown through
                // ShowExcpeptionMessageBoxYesNo. A Yes answer swallows it, and any other answer
                // rethrows it wrapped with the target file name.
                Common.HandleException(ex, true, true);
                if (Common.ShowExcpeptionMessageBoxYesNo(ex) != MessageBoxResult.Yes)
                {
                    string text = string.Format("Fehler beim Erstellen des Backup. FileName:{0}",
                        pFileName);
                    throw new Exception(text, ex);
                }
            }
        }

        public static string GetFileName(string pFileName)
        {
            // The name comes first, then the timestamp, so Daten becomes Daten-YYYY-MM-DD-hh-mm-ss
            // with month to second padded to two digits.
            pFileName = string.Format("{6}-{0}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, pFileName);

            return pFileName;
        }

        public static string GetFileNameDate(string fileName)
        {
            // This works like GetFileName but with the date only, e.g. Daten-YYYY-MM-DD.
            fileName = string.Format("{3}-{0}-{1:D2}-{2:D2}",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, fileName);

            return fileName;
        }

        public static void RestoreBackupDialog(bool pDisplayInfo, bool pRestoreAlsoSingleDb = false,
            bool pRestoreOnlyDB = false)
        {
            OpenFileDialog openDialog;

            // With pRestoreAlsoSingleDb, the picker also accepts a bare .sdf database.
            if (pRestoreAlsoSingleDb)
                openDialog = new OpenFileDialog
                {
                    Title = "Bitte wählen Sie die Sicherung oder die Datenbank aus.",
                    Filter = "Zip *.zip|*.zip|SQLCE Datenbank *.sdf|*.sdf"
                };
            else
                openDialog = new OpenFileDialog
                {
                    Title = "Bitte wählen Sie die Sicherung.",
                    Filter = "Zip *.zip|*.zip"
                };

            if (openDialog.ShowDialog() == true)
            {
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                string zipfilename = openDialog.FileName;

                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                if (pRestoreAlsoSingleDb)
                {
                    // A picked .sdf file is copied over the database path, with overwrite. Only
                    // the database update and the cache refresh follow, without the first-start
                    // and culture steps that extraction runs.
                    if (zipfilename.EndsWith(".sdf", StringComparison.OrdinalIgnoreCase))
                    {
                        path = DbHelpers.GetAbsoluteConnectionStringPath();
                        File.Copy(zipfilename, path, true);

                        DbHelpers.UpdateDB(true);
                        EinstellungCache.Refresh(default(EinstellungCache.CacheToRefresh));
                    }
                    else
                    {
                        // pRestoreOnlyDB restores just the database part; otherwise the whole
                        // package, templates included, goes into the executable's folder.
                        if (pRestoreOnlyDB)
                            ExtractZipOnlyDB(zipfilename, path);
                        else
                            ExtractZip(zipfilename, path);
                    }
                }
                else
                {
                    if (pRestoreOnlyDB)
                        ExtractZipOnlyDB(zipfilename, path);
                    else
                        ExtractZip(zipfilename, path);
                }

                if (pDisplayInfo)
                {
                    string info = string.Format("Sicherung {0} wurde erfolgreich eingepielt.", openDialog.FileName);
                    MessageBox.Show(info, "Sicherung eingespielt.", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
        }

        public static bool? RestoreVorlagenDialog(Window pWindowOnwer)
        {
            OpenFileDialog openDialog =
                new OpenFileDialog
                {
                    Title = "Bitte wählen Sie die Sicherung der Vorlagen.",
                    Filter = "Zip |*.zip"
                };

            if (openDialog.ShowDialog() == true)
            {
                string zipfilename = openDialog.FileName;
                // The same import form serves both directions: here it gets the picked zip and
                // false, while BackupVorlagenDialog passes the templates path and true. The method
                // returns false when the picker is cancelled, otherwise the form's dialog result.
                Forms.ImportVorlagenForm frm = new Forms.ImportVorlagenForm(zipfilename, false) {Owner = pWindowOnwer};
                return frm.ShowDialog();
            }
            return false;
        }

        public static bool? BackupVorlagenDialog(Window pWindowOnwer)
        {
            Forms.ImportVorlagenForm frm = new Forms.ImportVorlagenForm(Extensions.GetVorlagenPath(""), true) {Owner = pWindowOnwer};
            return frm.ShowDialog();
        }

        public static void MakeBackupDialog(bool pAddDb = true, bool pAddVorlagen = true)
        {
            string fileName;
            // With UseMandantNameInSaveFileName set, the suggested name carries MandantKuerzel in
            // place of the fixed program name, followed by the date.
            if (EinstellungCache.UseMandantNameInSaveFileName)
            {
                fileName = string.Format("Sicherung {3} {0}-{1:D2}-{2:D2}",
                    DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                    EinstellungCache.MandantKuerzel);
            }
            else
            {
                fileName = string.Format("Sicherung EasyFirma {0}-{1:D2}-{2:D2}",
                    DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }

            SaveFileDialog saveFileDialog =
                new SaveFileDialog
                {
                    Title = "Bitte wählen Sie den Exportnamen.",
                    Filter = "Zip |*.zip",
                    FileName = fileName
                };

            if (saveFileDialog.ShowDialog() == true)
            {
                // The previous override cursor is kept and put back afterwards, so an outer wait
                // cursor survives.
                Cursor saveOverrideCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                // pIsFullName keeps its default of true, so the path chosen in the dialog is used
                // as is.
                MakeBackup(saveFileDialog.FileName, pAddDb: pAddDb, pAddVorlagen: pAddVorlagen);
                Mouse.OverrideCursor = saveOverrideCursor;
            }
        }

        #endregion Methods
    }
}
