/*
 * The program's version. DbHelpers.UpdateDB compares it (Helpers.GetVersion) with the version
 * marker of the database: the schema script (Database/FakturaPlusDatabase.sqlce) writes 2.14.1,
 * the level of the last upgrade script, so a new database needs none of them and only gets its
 * marker raised to this version. The status bar and the update check show it too.
 */
using System.Reflection;

[assembly: AssemblyTitle("EasyFirma")]
[assembly: AssemblyProduct("EasyFirma")]
[assembly: AssemblyVersion("2.14.1.0")]
[assembly: AssemblyFileVersion("2.14.1.0")]
