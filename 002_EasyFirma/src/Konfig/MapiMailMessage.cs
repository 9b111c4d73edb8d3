/*
 * A mail message with subject, body, recipients and attached files that ShowDialog hands to the
 * system's mail program through Simple MAPI (MAPISendMail in MAPI32.DLL). The mail program shows
 * its compose dialog (MAPI_DIALOG), asking for a logon first where it needs one (MAPI_LOGON_UI),
 * and the user sends or discards the mail there. The call runs on its own STA thread; ShowDialog
 * does not wait for it, and a failure is shown there, while a cancelled dialog is no failure. The
 * nested MAPIHelperInterop holds the MAPI structures and the import; Recipient and
 * RecipientCollection (MapiMail.cs) marshal the recipients into MapiRecipDesc entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace EasyFirma.Konfig
{
	public class MapiMailMessage
	{
		/// <summary>The MAPI recipient class numbers (MAPI_TO, MAPI_CC, MAPI_BCC).</summary>
		public enum RecipientType
		{
			To  = 1,
			CC  = 2,
			BCC = 3
		}

		public MapiMailMessage(string subject)
		{
			Subject = subject;
		}

		public MapiMailMessage(string subject, string body)
		{
			Subject = subject;
			Body    = body;
		}

		public string Subject { get; set; }

		public string Body { get; set; }

		public RecipientCollection Recipients { get; } = new RecipientCollection();

		/// <summary>Full paths of the files to attach; each is shown under its file name.</summary>
		public List<string> Files { get; } = new List<string>();

		/// <summary>
		/// Opens the mail program's compose dialog filled with this message and returns at once, so
		/// the program's windows stay usable. A MAPI error, or a missing MAPI32.DLL, is shown and
		/// logged on the mail thread.
		/// </summary>
		public void ShowDialog()
		{
			var thread = new Thread(() =>
			{
				try
				{
					SendMail();
				}
				catch (Exception ex)
				{
					Common.HandleException(ex, true, false);
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		private void SendMail()
		{
			Type fileType = typeof(MAPIHelperInterop.MapiFileDesc);
			int  fileSize = Marshal.SizeOf(fileType);
			IntPtr files  = Files.Count == 0 ? IntPtr.Zero : Marshal.AllocHGlobal(Files.Count * fileSize);
			int  written  = 0;
			try
			{
				// The attachments lie one after another in one block, like the recipients.
				foreach (string path in Files)
				{
					MAPIHelperInterop.MapiFileDesc file = new MAPIHelperInterop.MapiFileDesc();
					file.Position = -1;
					file.PathName = path;
					file.FileName = Path.GetFileName(path);
					Marshal.StructureToPtr(file, files + written * fileSize, false);
					written++;
				}

				using (RecipientCollection.InteropRecipientCollection recipients = Recipients.GetInteropRepresentation())
				{
					MAPIHelperInterop.MapiMessage message = new MAPIHelperInterop.MapiMessage();
					message.Subject    = Subject;
					message.NoteText   = Body;
					message.RecipCount = Recipients.Count;
					message.Recips     = recipients.Handle;
					message.FileCount  = Files.Count;
					message.Files      = files;

					int result = MAPIHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero, message,
						MAPIHelperInterop.MAPI_LOGON_UI | MAPIHelperInterop.MAPI_DIALOG, 0);
					if (result != MAPIHelperInterop.SUCCESS_SUCCESS && result != MAPIHelperInterop.MAPI_USER_ABORT)
						throw new InvalidOperationException(GetErrorText(result));
				}
			}
			finally
			{
				for (int i = 0; i < written; i++)
					Marshal.DestroyStructure(files + i * fileSize, fileType);
				if (files != IntPtr.Zero)
					Marshal.FreeHGlobal(files);
			}
		}

		private static string GetErrorText(int result)
		{
			string text;
			switch (result)
			{
				case 2:  text = "Allgemeiner Fehler, eventuell ist kein E-Mail-Programm eingerichtet"; break;
				case 3:  text = "Anmeldung am E-Mail-Programm fehlgeschlagen"; break;
				case 5:  text = "Zu wenig Speicher"; break;
				case 9:  text = "Zu viele Empfänger"; break;
				case 10: text = "Zu viele Anhänge"; break;
				case 11: text = "Anhang nicht gefunden"; break;
				case 12: text = "Anhang konnte nicht geöffnet werden"; break;
				case 14: text = "Unbekannter Empfänger"; break;
				case 15: text = "Ungültiger Empfängertyp"; break;
				case 21: text = "Mehrdeutiger Empfänger"; break;
				case 25: text = "Ungültige Empfänger"; break;
				default: text = "Unbekannter Fehler"; break;
			}
			return string.Format("Die E-Mail konnte nicht erstellt werden: {0} (MAPI-Fehler {1}).", text, result);
		}

		/// <summary>The Simple MAPI structures and the MAPISendMail import (ANSI strings).</summary>
		internal static class MAPIHelperInterop
		{
			public const int SUCCESS_SUCCESS = 0;
			public const int MAPI_USER_ABORT = 1;
			public const int MAPI_LOGON_UI   = 0x00000001;
			public const int MAPI_DIALOG     = 0x00000008;

			[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
			public class MapiMessage
			{
				public int    Reserved;
				public string Subject;
				public string NoteText;
				public string MessageType;
				public string DateReceived;
				public string ConversationID;
				public int    Flags;
				public IntPtr Originator;
				public int    RecipCount;
				public IntPtr Recips;
				public int    FileCount;
				public IntPtr Files;
			}

			[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
			public struct MapiRecipDesc
			{
				public int    Reserved;
				public int    RecipientClass;
				public string Name;
				public string Address;
				public int    EntryIDSize;
				public IntPtr EntryID;
			}

			[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
			public struct MapiFileDesc
			{
				public int    Reserved;
				public int    Flags;
				/// <summary>-1 puts no placeholder for the attachment into the body.</summary>
				public int    Position;
				public string PathName;
				public string FileName;
				public IntPtr FileType;
			}

			[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
			public static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);
		}
	}
}
