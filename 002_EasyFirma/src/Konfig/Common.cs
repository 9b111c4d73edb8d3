/*
 * Error handling, logging and small conversions shared by the program. HandleException writes an
 * error with its inner exceptions and stack trace to the log file EasyFirma.log beside the program
 * and shows it in a message box only when asked to; the message boxes are the only WPF calls here,
 * so the logging paths also run where there is no WPF. SearchGridFields is the text match of the
 * search boxes, GetDecimal reads the amounts typed or shown in the editors, BitmapFromBuffer and
 * ImageFromBuffer turn a stored picture into a bitmap for the reports. GetDecimalFromPercent,
 * GetInteger, GetDate and GetGuid read an editor's text or an imported field the same way (also as
 * extensions, value.GetDate()); BitmapImageFromBuffer and BufferFromImage carry a picture between
 * its stored bytes and an Image control. GetQuestionSaveResult asks whether to save changes
 * before a screen is left, GetQuestionDeleteResult before something is deleted.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media.Imaging;

namespace EasyFirma.Konfig
{
    public static class Common
    {
        /// <summary>
        /// Logs the exception. With pShowMessageBox the user also sees it, with the stack trace
        /// unless showStackTrace is false.
        /// </summary>
        public static void HandleException(this Exception pException, bool pShowMessageBox = false, bool showStackTrace = true)
        {
            var message = GetMessage(pException);
            WriteToLogfile(message, pException.ToString());
            Dbg(message);
            if (pShowMessageBox)
            {
                ShowMessageBox(showStackTrace ? message + Environment.NewLine + Environment.NewLine + pException.StackTrace : message);
            }
        }

        /// <summary>
        /// Shows the error and asks whether to go on; a Yes lets the caller carry on as if nothing
        /// had failed.
        /// </summary>
        public static MessageBoxResult ShowExcpeptionMessageBoxYesNo(Exception pException)
        {
            return MessageBox.Show(GetMessage(pException) + Environment.NewLine + Environment.NewLine + "Trotzdem fortfahren?",
                "Fehler", MessageBoxButton.YesNo, MessageBoxImage.Error);
        }

        /// <summary>
        /// Asks whether unsaved changes are to be saved before leaving: Yes, No, and with
        /// pShowCancel also Cancel (stay).
        /// </summary>
        public static MessageBoxResult GetQuestionSaveResult(bool pShowCancel)
        {
            return MessageBox.Show("Es gibt ungespeicherte Änderungen. Sollen sie gespeichert werden?", "Speichern",
                pShowCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        /// <summary>
        /// Shows the error with its inner messages, without the stack trace.
        /// </summary>
        public static void ShowExcpeptionMessageBox(this Exception pException)
        {
            ShowMessageBox(GetMessage(pException));
        }

        /// <summary>
        /// Shows the error like ShowExcpeptionMessageBox and leaves the mouse cursor alone, so a
        /// background worker, which may not touch the cursor of the UI thread, can call it.
        /// </summary>
        public static void ShowExcpeptionMessageBoxNoCursor(Exception pException)
        {
            ShowMessageBox(GetMessage(pException));
        }

        /// <summary>
        /// Writes the error to the log file only; for background work, where no one can answer a
        /// message box.
        /// </summary>
        public static void LogException(this Exception pException)
        {
            HandleException(pException, false);
        }

        /// <summary>
        /// Shows the caller's text under the caller's caption, followed by the error's messages.
        /// </summary>
        public static void ShowExcpeptionMessageBox(this Exception pException, string pText, string pCaption)
        {
            MessageBox.Show(pText + Environment.NewLine + Environment.NewLine + GetMessage(pException), pCaption,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private static void ShowMessageBox(string pText)
        {
            MessageBox.Show(pText, "Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// The message of the exception followed by those of its inner exceptions, one a line.
        /// </summary>
        private static string GetMessage(Exception pException)
        {
            var text = new StringBuilder(pException.Message);
            for (var inner = pException.InnerException; inner != null; inner = inner.InnerException)
            {
                text.AppendLine();
                text.Append(inner.Message);
            }
            return text.ToString();
        }

        /// <summary>
        /// Appends a dated entry to the log file; a log file that cannot be written loses the entry
        /// rather than raise a second error.
        /// </summary>
        public static void WriteToLogfile(string pMessage, string pStackTrace)
        {
            try
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EasyFirma.log");
                File.AppendAllText(path, string.Format("{0:G} {1}{2}{3}{2}", DateTime.Now, pMessage, Environment.NewLine, pStackTrace));
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Trace output for following the program's steps in a debugger.
        /// </summary>
        public static void Dbg(string pText)
        {
            Debug.WriteLine(string.Format("{0:HH:mm:ss.fff} {1}", DateTime.Now, pText));
        }

        /// <summary>
        /// Whether a field value contains the search text, ignoring case; an empty search matches
        /// everything and a missing value nothing.
        /// </summary>
        public static bool SearchGridFields(string pSearch, object pValue)
        {
            if (string.IsNullOrWhiteSpace(pSearch))
            {
                return true;
            }
            if (pValue == null)
            {
                return false;
            }
            return pValue.ToString().IndexOf(pSearch.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// The number in a value or in a text as the current culture shows it ("1.234,50 €",
        /// "19,5"); a text with another unit keeps only its digits, separators and sign. Null for
        /// an empty or unreadable value.
        /// </summary>
        public static decimal? GetDecimal(this object pValue)
        {
            return ParseDecimal(pValue, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The number in an editor's raw value whatever the culture: a number as it is, a text
        /// with a decimal comma or point ("97,50" and "97.50" both give 97.5), its thousands
        /// grouped by the other mark ("1.190,00" and "1,190.00" give 1190), by an apostrophe
        /// ("1'190.00", "1’190.00") or by a space ("1 190,00"). Null for an empty or unreadable
        /// value.
        /// </summary>
        public static decimal? GetDecimalEnUs(this object pValue)
        {
            var text = pValue as string;
            if (text == null)
            {
                return ParseDecimal(pValue, CultureInfo.InvariantCulture);
            }
            text = Regex.Replace(text, @"[\s'\u2019]", string.Empty);
            if (text.LastIndexOf(',') > text.LastIndexOf('.'))
            {
                text = text.Replace(".", string.Empty).Replace(',', '.');
            }
            decimal result;
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.GetCultureInfo("en-US"), out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// A percentage as a fraction: "19 %", "19,00 %" and "19" all give 0.19. Null for an empty
        /// or unreadable text.
        /// </summary>
        public static decimal? GetDecimalFromPercent(this string pText)
        {
            return GetDecimal(pText) / 100;
        }

        /// <summary>
        /// The whole number in a value or text ("30", 30m, "30 Tage"), a fraction cut off. Null for
        /// an empty or unreadable value.
        /// </summary>
        public static int? GetInteger(this object pValue)
        {
            var value = GetDecimal(pValue);
            return value == null ? (int?)null : (int)value.Value;
        }

        /// <summary>
        /// The date in a value or in a text as the current culture shows it ("24.12.2014"). Null
        /// for an empty or unreadable value.
        /// </summary>
        public static DateTime? GetDate(this object pValue)
        {
            if (pValue is DateTime)
            {
                return (DateTime)pValue;
            }
            DateTime result;
            if (pValue != null && DateTime.TryParse(pValue.ToString().Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// The Guid in a value or text; null for an empty or unreadable value.
        /// </summary>
        public static Guid? GetGuid(this object pValue)
        {
            if (pValue is Guid)
            {
                return (Guid)pValue;
            }
            Guid result;
            if (pValue != null && Guid.TryParse(pValue.ToString().Trim(), out result))
            {
                return result;
            }
            return null;
        }

        private static decimal? ParseDecimal(object pValue, CultureInfo pCulture)
        {
            if (pValue == null || pValue == DBNull.Value)
            {
                return null;
            }
            if (pValue is IConvertible && !(pValue is string))
            {
                return Convert.ToDecimal(pValue, pCulture);
            }
            var text = pValue.ToString().Trim();
            decimal result;
            if (decimal.TryParse(text, NumberStyles.Any, pCulture, out result))
            {
                return result;
            }
            text = Regex.Replace(text, @"[^\d,.\-]", string.Empty);
            if (decimal.TryParse(text, NumberStyles.Number, pCulture, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// The picture stored as bytes (Einstellung.Logo) as an image for a report; null when there
        /// is none.
        /// </summary>
        public static Image ImageFromBuffer(byte[] pBuffer)
        {
            return BitmapFromBuffer(pBuffer);
        }

        /// <summary>
        /// The picture stored as bytes (Produkt.Bild) as a bitmap; null when there is none.
        /// </summary>
        public static Bitmap BitmapFromBuffer(byte[] pBuffer)
        {
            if (pBuffer == null || pBuffer.Length == 0)
            {
                return null;
            }
            using (var stream = new MemoryStream(pBuffer))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// The picture stored as bytes (Einstellung.Logo, Produkt.Bild) for an Image control; null
        /// when there is none.
        /// </summary>
        public static BitmapImage BitmapImageFromBuffer(byte[] pBuffer)
        {
            if (pBuffer == null || pBuffer.Length == 0)
            {
                return null;
            }
            var image = new BitmapImage();
            using (var stream = new MemoryStream(pBuffer))
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        /// <summary>
        /// The picture of an Image control as PNG bytes for storing; null when there is none.
        /// </summary>
        public static byte[] BufferFromImage(BitmapSource pImage)
        {
            if (pImage == null)
            {
                return null;
            }
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(pImage));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Asks whether pName is to be deleted: Yes, No, and with pShowCancel also Cancel.
        /// </summary>
        public static MessageBoxResult GetQuestionDeleteResult(bool pShowCancel, string pName)
        {
            return MessageBox.Show(string.Format("Soll \"{0}\" gelöscht werden?", pName), "Löschen",
                pShowCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question);
        }
    }
}
