/*
 * The tests (tests/EasyFirma.Tests.csproj) reach the program's internal classes, such as
 * VersionCache, ReportHelper and DatevRechnungsausgangsbuch.
 */
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("EasyFirma.Tests")]
