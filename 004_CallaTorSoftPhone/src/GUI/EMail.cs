/*
 * Collects diagnostics and opens a support e-mail through the Mapi32 wrapper. GenerateEmail asks
 * the connected link for debug info. The reply, a failure reply or the lack of a connection each
 * lead to generateTechSupportEmail. That method rebuilds the freeze folder from logs, recordings
 * and settings, zips it, and sends a message whose body holds versions, system details, network
 * adapters and any returned configuration. The P/Invoke structs mirror the native adapter records
 * so that GetAdaptersInfo's linked list can be read. File and zip problems are logged or written
 * into the freeze folder; only a failed logon or send is shown to the user.
 */
using System;
using System.Runtime.InteropServices;
using CydeLia;
using CallaTor.SoftPhone.Communication;
using CallaTor.Win32;
using Xceed.Zip;
using Xceed.FileSystem;

namespace CallaTor.SoftPhone.GUI
{
public class EMail
{
	/// <summary>
	/// Subfolder of the config directory that is emptied and refilled on every run; both the
	/// collected files and the zip live there.
	/// </summary>
	private const string FREEZE_FOLDER = "Current Freeze";
	/// <summary>
	/// Subfolder of the config directory that holds the log.* and .pcm files to be copied.
	/// </summary>
	private const string LOG_FOLDER = "Logs";

	/// <summary>
	/// Field order and the fixed sizes must match the native IP_ADAPTER_INFO record, because
	/// Marshal.PtrToStructure reads it by position; Next points to the following adapter and is
	/// zero on the last one.
	/// </summary>
	public struct IP_ADAPTER_INFO 
	{
		public IntPtr Next;
		public Int32 ComboIndex;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string AdapterName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
		public string AdapterDescription;
		public UInt32 AddressLength;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ADAPTER_ADDRESS_LENGTH)]
		public byte[] Address;
		public Int32 Index;
		public UInt32 Type;
		public UInt32 DhcpEnabled;
		public IntPtr CurrentIpAddress;
		public IP_ADDR_STRING IpAddressList;
		public IP_ADDR_STRING GatewayList;
		public IP_ADDR_STRING DhcpServer;
		public bool HaveWins;
		public IP_ADDR_STRING PrimaryWinsServer;
		public IP_ADDR_STRING SecondaryWinsServer;
		public Int32 LeaseObtained;
		public Int32 LeaseExpires;
	}

	/// <summary>
	/// Holds an IPv4 address as dotted text: up to 15 characters plus the terminator.
	/// </summary>
	public struct IP_ADDRESS_STRING
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
		public string Address;
	}

	/// <summary>
	/// One node of the native address list; Next is zero on the last node.
	/// </summary>
	public struct IP_ADDR_STRING
	{
		public IntPtr Next;
		public IP_ADDRESS_STRING IpAddress;
		public IP_ADDRESS_STRING Mask;
		public Int32 Context;
	}

	private const string		SUBJECT				= "CallaTor 8602 Automatic Diagnostics E-mail";
	private const int			MAX_ADAPTER_NAME_LENGTH			= 256;
	private const int			MAX_ADAPTER_DESCRIPTION_LENGTH	= 128;
	private const int			MAX_ADAPTER_ADDRESS_LENGTH		= 8;
	private const int			ERROR_BUFFER_OVERFLOW			= 111;
	private const int			ERROR_SUCCESS					= 0;

	[DllImport("infologwrapper.dll")]
	public static extern void LogMsg(LogErrEnum.ErrorLogType level,
		string msg);

	/// <summary>
	/// Called twice in GenerateTechSupportMsgBody: first to learn the buffer size, then to fill the
	/// buffer.
	/// </summary>
	[DllImport("iphlpapi.dll", CharSet=CharSet.Ansi)]
	public static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int32 pBufOutLen);

	/// <summary>
	/// Its Error() text is shown to the user when logon or send fails.
	/// </summary>
	private Mapi32 mapi = new Mapi32();
	private AppPref appPref;
	private CallaTor.SoftPhone.Communication.SocketECPComm ecpLink;
	/// <summary>
	/// The version strings stay empty unless the caller sets them before an e-mail is generated;
	/// they go into the body as they are.
	/// </summary>
	private string guiVersion = "";
	private string coreVersion = "";
	private string dspVersion = "";

	public string GuiVersion
	{
		get{ return guiVersion; }
		set{ guiVersion = value; }
	}
	public string CoreVersion
	{
		get{ return coreVersion; }
		set{ coreVersion = value; }
	}
	public string DspVersion
	{
		get{ return dspVersion; }
		set{ dspVersion = value; }
	}
	
	/// <summary>
	/// Because of these subscriptions, every debug-info reply the link raises, good or bad,
	/// produces a support e-mail. The link must not be null here.
	/// </summary>
	public EMail(SocketECPComm _ecpLink, AppPref _appPref)
	{
		ecpLink = _ecpLink;
		ecpLink.DbgInfoEvent +=new DbgInfoEventHandler(techEmail_DbgInfoEvent);
		ecpLink.BadDbgInfoEvent +=new BadDbgInfoEventHandler(techEmail_BadDbgInfoEvent);
		appPref = _appPref;
		Xceed.Zip.Licenser.LicenseKey = "YOUR-XCEED-ZIP-LICENSE-KEY";
	}

	/// <summary>
	/// The main window makes a new link each time it connects; the subscriptions move to it, so
	/// the reply to GenerateEmail's request arrives from the link that sent it.
	/// </summary>
	public SocketECPComm EcpLink
	{
		set
		{
			ecpLink.DbgInfoEvent -=new DbgInfoEventHandler(techEmail_DbgInfoEvent);
			ecpLink.BadDbgInfoEvent -=new BadDbgInfoEventHandler(techEmail_BadDbgInfoEvent);
			ecpLink = value;
			ecpLink.DbgInfoEvent +=new DbgInfoEventHandler(techEmail_DbgInfoEvent);
			ecpLink.BadDbgInfoEvent +=new BadDbgInfoEventHandler(techEmail_BadDbgInfoEvent);
		}
	}

	/// <summary>
	/// With a live connection the e-mail is not built here; it is built later in one of the two
	/// event handlers when the reply arrives. Without a connection it is built at once, with no
	/// configuration text.
	/// </summary>
	public void GenerateEmail()
	{
		bool debugInfoRequested = false;
		if(ecpLink != null &&
			ecpLink.Command != null &&
			ecpLink.IsConnected)
		{
			ecpLink.Command("<get_debug_info/>");
			debugInfoRequested = true;	// assume it worked
		}

		if(debugInfoRequested == false)
		{
			// no configuration info, generate the email without it.
			generateTechSupportEmail("");
		}
	}

	private void techEmail_BadDbgInfoEvent(object sender, BadDbgInfoEventArgs e)
	{
		string configInfo = "";

		// no configuration info, generate the email without it.
		generateTechSupportEmail(configInfo);
	}

	/// <summary>
	/// Joins the elements as "name:  value" lines and inserts a blank line each time status_info
	/// differs from the previous element, starting from false. Example: A(false,1), B(true,2),
	/// C(true,3) gives "A:  1\n\nB:  2\nC:  3\n".
	/// </summary>
	private void techEmail_DbgInfoEvent(object sender, ConfigEventArgs e)
	{
		string configInfo = "";
		bool statusHeader = false;

		ConfigElement[] parms = e.ConfigElements;

		foreach (ConfigElement parm in parms)
		{
			if (statusHeader != parm.status_info)
			{
				configInfo += "\n";
				statusHeader = parm.status_info;
			}

			configInfo += parm.parm_name;
			configInfo += ":  ";
			configInfo += parm.parm_value;
			configInfo += "\n";
		}

		generateTechSupportEmail(configInfo);
	}

	/// <summary>
	/// The order matters: the freeze folder must be filled before zipping, and the zip must exist
	/// before it is attached. A missing zip leaves the mail without an attachment rather than
	/// failing.
	/// </summary>
	private void generateTechSupportEmail(string extraText)
	{
		bool error = false;

		string configDir = appPref.ConfigDir;
		string address = appPref.techSupportEmail;
		// A UTC time stamp down to milliseconds keeps the names of separate runs distinct.
		string zipName = "IT8602freeze_" + DateTime.UtcNow.ToString("yyyyMMdd_HHmmss_fff") + ".zip.remove-this-part";
		// Paths are joined with Path.Combine, so the folders are real ones under Mono too.
		string zipPath = System.IO.Path.Combine(configDir, FREEZE_FOLDER, zipName);

		MoveFilesForFreeze(configDir);

		CreateZipArchive(System.IO.Path.Combine(configDir, FREEZE_FOLDER), zipName);

		// CreateZipArchive only logs its failures, so the file's existence is the only sign that
		// zipping worked.
		if (!System.IO.File.Exists(zipPath))
			zipPath = String.Empty;

		if (mapi.Logon(IntPtr.Zero))
		{
			// With no address the message is sent without a recipient.
			if (address != null && address != String.Empty)
				mapi.AddRecipient(address);

			if (zipPath != null && zipPath != String.Empty)
				mapi.AddAttachment(zipPath);

			if (!mapi.Send(SUBJECT, GenerateTechSupportMsgBody(extraText)))
				error = true;

			mapi.Logoff();
		}
		else
			error = true;

		// Only logon or send failures reach the user.
		if (error)
		{
			System.Windows.Forms.MessageBox.Show("Automatic Diagnostics E-mail failed: " + mapi.Error(), "CallaTor 8602 Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}
	}

	/// <summary>
	/// Builds the body as plain text: a template for the user to fill in, the versions, OS and
	/// runtime, each adapter, then extraText after a separator.
	/// </summary>
	private string GenerateTechSupportMsgBody(string extraText)
	{
		string csMsg;
		DateTime currentDate = DateTime.Now;
		// The "f" format with invariant info gives a long date and short time that do not depend
		// on the user's culture.
		string fullDateTime = currentDate.ToString("f", System.Globalization.DateTimeFormatInfo.InvariantInfo);
		int BufLength = 0;
		IntPtr pAdapterMemory;
		IP_ADAPTER_INFO  Adapter_Info;
		IntPtr pAdapterInfo;
		IntPtr pIpAddress;
		IP_ADDR_STRING   IpPtr;

		//GETS LOCAL HOSTNAME
		string strHostName = System.Net.Dns.GetHostName();

		//GET LOCAL IP ADDRESS
		System.Net.IPHostEntry ip = System.Net.Dns.GetHostByName(strHostName);

		csMsg  = "Tech Support Case Number:\n";
		csMsg += "\t<Please enter the tech support case number>\n";
		csMsg += "\n";
		csMsg += "Issue summary:\n";
		csMsg += "\t<Please enter information regarding the problem>\n";
		csMsg += "\n";
		csMsg += "**************************************************\n";
		csMsg += "\n";
		csMsg += "Diagnostic e-mail generated for " + System.Environment.UserName + " at " + fullDateTime + "\n";
		csMsg += "\n";
		csMsg += "GUI Version:  " + guiVersion + "\n";
		csMsg += "Core Version:  " + coreVersion + "\n";
		csMsg += "GIPS Version:  " + dspVersion + "\n";
		csMsg += "\n";
		csMsg += "System Information:\n";
		csMsg += "\tOS Version:\t\t" + Environment.OSVersion.ToString() + "\n";
		csMsg += "\tVersion:\t\t" + System.Environment.Version.ToString() + "\n";
		csMsg += "\tMachine Name:\t" + Environment.MachineName + "\n";
		csMsg += "\n";
		csMsg += "Network Adapters:\n";
		// With a null buffer the call reports ERROR_BUFFER_OVERFLOW and sets BufLength to the size
		// needed. Any other result, for example no adapters, leaves the adapter section empty.
		if (GetAdaptersInfo(IntPtr.Zero, ref BufLength) == ERROR_BUFFER_OVERFLOW)
		{
			// Allocating enough memory for the call :
			pAdapterMemory = Marshal.AllocHGlobal(BufLength);

			if(GetAdaptersInfo(pAdapterMemory, ref BufLength) != ERROR_SUCCESS)
			{
				Console.WriteLine("GetAdaptersInfo call failed");
				LogMsg(LogErrEnum.ErrorLogType.ERR, "GetAdaptersInfo call failed.");
				csMsg += "Unable to determine IP information.\n";
			} else {

				// pAdapterMemory is kept unchanged so that the whole block can be freed after the
				// walk.
				pAdapterInfo = pAdapterMemory;  // Copy the pointer only

				// Looping through info :
				while (pAdapterInfo != IntPtr.Zero) 
				{        // Not Null ?
					Adapter_Info = (IP_ADAPTER_INFO)Marshal.PtrToStructure(pAdapterInfo, typeof(IP_ADAPTER_INFO));

					// Display the IP address
					csMsg += "Adapter Description: " + Adapter_Info.AdapterDescription + "\n";

					// The first address is stored in the record itself; later ones are reached
					// through Next pointers inside the same buffer, and one line is written per
					// entry.
					IpPtr = Adapter_Info.IpAddressList;
					do
					{
						csMsg += "IP Address:\t" + IpPtr.IpAddress.Address + "\n";

						pIpAddress = IpPtr.Next; // Next item in the linked list

						if (pIpAddress == IntPtr.Zero)
							break;

						IpPtr = (IP_ADDR_STRING)Marshal.PtrToStructure(pIpAddress, typeof(IP_ADDR_STRING));

					} while (pIpAddress != IntPtr.Zero);

					// Display gateway, subnet mask
					csMsg += "Gateway IP:\t" + Adapter_Info.GatewayList.IpAddress.Address + "\n";
					// Only the first gateway and the mask of the first address are reported.
					csMsg += "Subnet Mask:\t" + Adapter_Info.IpAddressList.Mask.Address + "\n\n";

					// Next adapter_info :
					pAdapterInfo = Adapter_Info.Next;
				}
			}

			// Free the Memory we allocated, using Marshal
			Marshal.FreeHGlobal(pAdapterMemory);
		}

		csMsg += "\n";
		csMsg += "**************************************************\n";
		csMsg += "\n";
		// extraText is appended as it is; an empty string adds nothing.
		csMsg += extraText;

		return csMsg;
	}

	/// <summary>
	/// Zips the files in directoryPath that match log.*, *.xml and *.pcm into archiveName in that
	/// same folder. Any exception is logged and swallowed, so the caller must check whether the
	/// file exists.
	/// </summary>
	private void CreateZipArchive(string directoryPath, string archiveName)
	{
		string strMessage;

		try
		{
			ZipArchive archive = new ZipArchive(new DiskFile(System.IO.Path.Combine(directoryPath, archiveName)));
			DiskFolder folder = new DiskFolder(directoryPath);

			folder.CopyFilesTo(archive, false, true, "log.*");
			folder.CopyFilesTo(archive, false, true, "*.xml");
			folder.CopyFilesTo(archive, false, true, "*.pcm");

			LogMsg(LogErrEnum.ErrorLogType.DBG, "CreateZipArchive(): Succeeded creating zip file.");
		}
		catch (Exception ex)
		{
			strMessage = String.Format("CreateZipArchive(): Failed creating zip file, error: {0}",
				ex.ToString());
			LogMsg(LogErrEnum.ErrorLogType.ERR, strMessage);
		}
	}

	/// <summary>
	/// Rebuilds the freeze folder: deletes it with its contents, recreates it, then copies log.*
	/// and .pcm files from the log folder and .xml files from the config directory. When the log
	/// folder is missing nothing is copied, settings included. Each copy overwrites and records its
	/// own failure, so one bad file does not stop the rest.
	/// </summary>
	private void MoveFilesForFreeze(string configDir)
	{
		// Paths are joined with Path.Combine, so the folders are real ones under Mono too.
		string freezeDir = System.IO.Path.Combine(configDir, FREEZE_FOLDER);
		string logDir = System.IO.Path.Combine(configDir, LOG_FOLDER);

		if (System.IO.Directory.Exists(freezeDir))
		{
			try
			{
				// A failed delete is logged and the run goes on, so stale files may remain and get
				// overwritten.
				System.IO.Directory.Delete(freezeDir, true);
			}
			catch(Exception ex)
			{
				Console.WriteLine("MoveFilesForFreeze(): " + ex.ToString());
				string strMessage = String.Format("MoveFilesForFreeze(): {0}", ex.ToString());
				LogMsg(LogErrEnum.ErrorLogType.ERR, strMessage);
			}
		}

		try
		{
			// Errors here are ignored; the copies below then fail and are caught.
			System.IO.Directory.CreateDirectory(freezeDir);
		}
		catch (System.IO.IOException){}
		catch (System.UnauthorizedAccessException){}
		
		if (System.IO.Directory.Exists(logDir))
		{
			try
			{
				string[] files = System.IO.Directory.GetFiles(logDir, "log.*");

				for (int x = 0; x < files.Length; x++)
				{
					try
					{
						System.IO.File.Copy(files[x], System.IO.Path.Combine(freezeDir, System.IO.Path.GetFileName(files[x])), true);
					}
					catch (Exception ex)
					{
						// The error files are named log.*, so CreateZipArchive picks them up and
						// they travel with the e-mail.
						saveErrorInTargetDirectory(System.IO.Path.Combine(freezeDir, "log.ErrorsWhileCopyingLogs"), ex.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				saveErrorInTargetDirectory(System.IO.Path.Combine(freezeDir, "log.ErrorsWhileCopyingLogs"), ex.ToString());
			}

			try
			{
				string[] files = System.IO.Directory.GetFiles(logDir, "*.pcm");

				for (int x = 0; x < files.Length; x++)
				{
					try
					{
						System.IO.File.Copy(files[x], System.IO.Path.Combine(freezeDir, System.IO.Path.GetFileName(files[x])), true);
						string strMessage = String.Format("MoveFilesForFreeze(): succeeded copying {0}. ", files[x]);
						LogMsg(LogErrEnum.ErrorLogType.DBG, strMessage);
					}
					catch (Exception ex)
					{
						saveErrorInTargetDirectory(System.IO.Path.Combine(freezeDir, "log.ErrorsWhileCopyingAudioLogs"), ex.ToString());
						LogMsg(LogErrEnum.ErrorLogType.ERR, "MoveFilesForFreeze(): Errors copying .pcm files.");
					}
				}
			}
			catch (Exception ex)
			{
				saveErrorInTargetDirectory(System.IO.Path.Combine(freezeDir, "log.ErrorsWhileCopyingLogs"), ex.ToString());
			}

			try
			{
				string[] files = System.IO.Directory.GetFiles(configDir, "*.xml");

				for (int x = 0; x < files.Length; x++)
				{
					try
					{
						System.IO.File.Copy(files[x], System.IO.Path.Combine(freezeDir, System.IO.Path.GetFileName(files[x])), true);
					}
					catch (Exception ex)
					{
						saveErrorInTargetDirectory(System.IO.Path.Combine(freezeDir, "log.ErrorsWhileCopyingSettings"), ex.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				saveErrorInTargetDirectory(System.IO.Path.Combine(freezeDir, "log.ErrorsWhileCopyingSettings"), ex.ToString());
			}
		}
	}

	/// <summary>
	/// Appends a time stamp, the text and a "-" separator line to path, creating the file if
	/// needed. Returns false on any failure; the callers here ignore the result.
	/// </summary>
	private bool saveErrorInTargetDirectory(string path, string exceptionString)
	{
		bool blSuccess = true;
		try
		{
			using (System.IO.StreamWriter errFile = System.IO.File.AppendText(path))
			{
				errFile.WriteLine(DateTime.Now.ToString());
				errFile.WriteLine(exceptionString);
				errFile.WriteLine("-" + Environment.NewLine);
			}
		}
		catch (Exception)
		{
			blSuccess = false;
		}

		return blSuccess;
	}


} // end of class EMail
} // end of namespace CallaTor.SoftPhone.GUI
