/*
 * Sends a message through Simple MAPI (MAPI32.DLL), the mail interface of Windows: log on, add
 * recipients and attachments, send, log off. Error() tells, in words, why the last call failed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CallaTor.SoftPhone.GUI
{
	public class Mapi32
	{
		/// <summary>
		/// A class, not a struct, so MAPISendMail receives it as a pointer to these fields; the
		/// field order must stay as written, since marshaling follows it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int position;
			public string pathName;
			public string fileName;
			public IntPtr fileType;
		}

		private const int MAPI_LOGON_UI = 0x1;
		private const int MAPI_NEW_SESSION = 0x2;
		private const int MAPI_DIALOG = 0x8;
		private const int MAPI_TO = 1;

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPILogon(IntPtr hwnd, string profileName, string password, int flags, int reserved, ref IntPtr session);
		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);
		[DllImport("MAPI32.DLL")]
		private static extern int MAPILogoff(IntPtr session, IntPtr hwnd, int flags, int reserved);

		/// <summary>
		/// Indexed by the code that a MAPI call returns: code 1 reads "User abort", and any code
		/// outside 0 to 26 falls back to "MAPI error" with the number in Error().
		/// </summary>
		private static readonly string[] errors = {
			"OK", "User abort", "General MAPI failure", "MAPI login failure", "Disk full",
			"Insufficient memory", "Access denied", "-unknown-", "Too many sessions", "Too many files",
			"Too many recipients", "Attachment not found", "Attachment open failure",
			"Attachment write failure", "Unknown recipient", "Bad recipient type", "No messages",
			"Invalid message", "Text too large", "Invalid session", "Type not supported",
			"Ambiguous recipient", "Message in use", "Network failure", "Invalid edit fields",
			"Invalid recipients", "Not supported"
		};

		/// <summary>
		/// Zero means no session is open, which Logoff checks before calling MAPILogoff.
		/// </summary>
		private IntPtr session = IntPtr.Zero;
		private IntPtr window = IntPtr.Zero;
		private int lastError;
		private List<string> recipients = new List<string>();
		private List<string> attachments = new List<string>();

		/// <summary>Logs on to the user's mail system, asking for a profile if needed.</summary>
		public bool Logon(IntPtr hwnd)
		{
			// The window is kept as the parent for the send and logoff calls.
			window = hwnd;
			session = IntPtr.Zero;
			// MAPI_LOGON_UI lets MAPI show its own logon dialog, and MAPI_NEW_SESSION asks for a
			// session of its own rather than a shared one.
			lastError = MAPILogon(hwnd, null, null, MAPI_LOGON_UI | MAPI_NEW_SESSION, 0, ref session);
			return lastError == 0;
		}

		public void AddRecipient(string address)
		{
			recipients.Add(address);
		}

		public void AddAttachment(string path)
		{
			attachments.Add(path);
		}

		/// <summary>
		/// Opens the message, with its recipients and attachments, in the mail program for the
		/// user to check and send.
		/// </summary>
		public bool Send(string subject, string body)
		{
			MapiMessage message = new MapiMessage();
			message.subject = subject;
			message.noteText = body;
			message.recipCount = recipients.Count;
			message.recips = ToArray(recipients, delegate(string r) {
				MapiRecipDesc d = new MapiRecipDesc();
				d.recipClass = MAPI_TO;
				d.name = r;
				// The SMTP: prefix gives MAPI the address type along with the address.
				d.address = "SMTP:" + r;
				return d;
			});
			message.fileCount = attachments.Count;
			message.files = ToArray(attachments, delegate(string f) {
				MapiFileDesc d = new MapiFileDesc();
				// Position -1 puts the attachment outside the message text.
				d.position = -1;
				d.pathName = f;
				d.fileName = System.IO.Path.GetFileName(f);
				return d;
			});
			try
			{
				// MAPI_DIALOG opens the message in the mail program for the user to edit and send.
				lastError = MAPISendMail(session, window, message, MAPI_DIALOG, 0);
			}
			finally
			{
				// Both blocks are freed with the list counts before the lists are cleared;
				// clearing first would pass a count of zero, and the strings marshaled inside each
				// element would never be freed.
				Free<MapiRecipDesc>(message.recips, recipients.Count);
				Free<MapiFileDesc>(message.files, attachments.Count);
				recipients.Clear();
				attachments.Clear();
			}
			return lastError == 0;
		}

		public void Logoff()
		{
			if (session != IntPtr.Zero)
			{
				// Only a failure replaces the last error: EMail logs off before it shows Error().
				int result = MAPILogoff(session, window, 0, 0);
				if (result != 0) lastError = result;
				session = IntPtr.Zero;
			}
		}

		public string Error()
		{
			return lastError >= 0 && lastError < errors.Length ? errors[lastError] : "MAPI error " + lastError;
		}

		/// <summary>
		/// Lays the converted items end to end in one unmanaged block, so three items of size s sit
		/// at offsets 0, s and 2s. An empty list gives a null pointer to match a count of zero. The
		/// block must go back through Free with the same count.
		/// </summary>
		private static IntPtr ToArray<T, S>(List<T> items, Converter<T, S> convert) where S : struct
		{
			if (items.Count == 0) return IntPtr.Zero;
			int size = Marshal.SizeOf(typeof(S));
			IntPtr block = Marshal.AllocHGlobal(size * items.Count);
			for (int i = 0; i < items.Count; i++)
				Marshal.StructureToPtr(convert(items[i]), new IntPtr(block.ToInt64() + i * size), false);
			return block;
		}

		private static void Free<S>(IntPtr block, int count) where S : struct
		{
			if (block == IntPtr.Zero) return;
			int size = Marshal.SizeOf(typeof(S));
			for (int i = 0; i < count; i++)
				Marshal.DestroyStructure(new IntPtr(block.ToInt64() + i * size), typeof(S));
			Marshal.FreeHGlobal(block);
		}
	}
}
