using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using System.Reflection;


namespace CydeLia
{
	public class PrefManager : IPrefManagerEx
	{
		public	const	string	XML_ROOT_KEY	  = "Config";   ///< The root node of the preferences xml file
		public  static readonly string	APPDATA_FOLDER    = Path.Combine("CallaTor", "CallaTor 8602");   ///< The name of the folder given 8602 app access to set prefs
		private const int  COPY_BUF_SIZE = 2048;   ///< default copy buffer size
		private const string EXPR_NAME	  = "idle";   ///< Xpath expression

		public const string DEFAULT_PREF_RES = "CydeLia.default.config.xml"; ///< Default preference file resource name
		public const string DEFAULT_PREF_FILE = "corePreferences.xml";///< Default preference file name

		string   XFile;
		XmlDocument Xdoc = null;
		string config_resource = DEFAULT_PREF_RES;
		string default_filename = DEFAULT_PREF_FILE;

		public PrefManager()
		{
		}

		string IPrefManager.File
		{
			get { return XFile; }
		}

		/// <summary>Get the resource name of the preference file.</summary>
		public string configResource
		{
			get { return config_resource; }
			set { config_resource = value; }
		}

		/// <summary>Get the working file name of the preference file.</summary>
		public string defaultFilename
		{
			get { return default_filename; }
			set { default_filename = value; }
		}

		/// <summary>Tests if this is an all-users install for this application.
		/// @return true if this is an all-users install</summary>
		static public bool IsAllUsersInstall()
		{
			RegistryKey hklm_key =Registry.LocalMachine.OpenSubKey("Software\\CallaTor\\IT8602");
			if ( hklm_key != null ) hklm_key.Close();
			return ((null != hklm_key) ? true : false);
		}


		/*! @brief Get the name of the directory for where the preferences xml file is located
				@returns The name of the preference xml file or null.
		*/
		static public string GetDirectory()
		{
			string pref_name = string.Empty;
			bool is_peruser = ! IsAllUsersInstall();

			if ( ! is_peruser )
			{
				/// The following folder is under the \Documents and Settings\All Users\Application Data folder
				pref_name = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), APPDATA_FOLDER);
			}
			else
			{
				/// The following folder is under the current user \Documents and Settings\[Username]\Application Data folder
				pref_name = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), APPDATA_FOLDER);
			}

			if ( ! System.IO.Directory.Exists(pref_name) )
			{
				try { System.IO.Directory.CreateDirectory(pref_name); }
				catch ( IOException )
				{
					return null;
				}
			}
			return pref_name;
		}

		/// <summary>Does this object have its preference file open.</summary>
		/// <returns>true if its <b>File</b> is open</returns>
		bool IPrefManager.IsOpen
		{
			get	
			{
				return ( Xdoc != null );	
			}
		}

		/*! see IPrefManager.Open*/
		void IPrefManager.Open(string fileName)
		{
			if ( string.IsNullOrEmpty( fileName ) ) return;
			bool is_resource = false;

			Xdoc = new XmlDocument();
			Xdoc.XmlResolver = null;
			try { Xdoc.Load( fileName ); }
			catch ( IOException )
			{
				Xdoc = null;
				return;
			}
			catch ( XmlException )
			{
				is_resource = GetResourceFile(fileName);
				if ( ! is_resource )
				{
					Xdoc = null;
					return;
				}
			}

			// see if we need to load the file a 2nd time after
			// we overwrite it inside GetResourceFile()
			if ( ! is_resource ) { XFile = fileName; }
			else
			{
				Xdoc.Load(fileName);
				XFile = fileName; 
			}
		}

		/*! see PrefManager.Open*/
		void IPrefManager.Open()
		{
			IPrefManager pm = this;
			string file_name = pm.GetFileName();
			if ( string.IsNullOrEmpty(file_name) ) return;
			if ( ! System.IO.File.Exists(file_name) )
			{
				if ( ! GetResourceFile(file_name)) return;
			}
			pm.Open(file_name);
		}

		/*! see PrefManager.Close*/
		void IPrefManager.Close()
		{
			IPrefManager pm = this;
			if ( ! pm.IsOpen ) return;
			XFile = null;
			Xdoc = null;
		}

		/*! see PrefManager.Delete*/
		void IPrefManager.Delete()
		{
			IPrefManager pm = this;
			string file_name = pm.IsOpen ? pm.File : pm.GetFileName();
			pm.Close();

			if ( ! string.IsNullOrEmpty( file_name ) )
				System.IO.File.Delete(file_name);
		}

		/*! @brief Copy the preference file out from resource chosen
		*	@param targetName Full path of of the destination file*/
		private bool GetResourceFile(string targetName)
		{
			Assembly me = Assembly.GetExecutingAssembly();
			using ( Stream resStream = me.GetManifestResourceStream(config_resource) )
				return CopyStreamToFile(resStream, targetName);
		}


		/*! see PreferenceTree.GetFileName*/
		string IPrefManager.GetFileName()
		{
			string filename = null;
			filename = GetDirectory();
			filename = Path.Combine(filename, default_filename);
			return filename;
		}

		/*! see PrefManager.Save */
		void IPrefManager.Save()
		{
			bool again = true;
			int loop = 0;
			int max_loop = 5;
			TimeSpan rSleep = new TimeSpan(250000);
			IPrefManager prefs = this;
			if ( ! prefs.IsOpen ) return;
			while ( again && loop++ < max_loop )
			{
				try 
				{ 
					Xdoc.Save(XFile);
					again = false;
				}
				catch ( IOException )
				{
					if ( loop == max_loop ) throw;
					Thread.Sleep( rSleep );
					again = true;
				}
				catch ( UnauthorizedAccessException )
				{
					// try to unset the readonly attribute if its set
					again = false;
					try 
					{
						FileAttributes fileInfo = File.GetAttributes(XFile);
						if ( (fileInfo & FileAttributes.ReadOnly) == FileAttributes.ReadOnly )
						{
							File.SetAttributes(XFile, (fileInfo & ~FileAttributes.ReadOnly));
							again = true;
						}
					}
					catch (Exception )
					{
						// dont muck with it
					}
					if ( ! again || loop == max_loop ) throw;
				}
			}
		}

		void IPrefManager.SetOption(string key, string val, bool allowCreate)
		{
			// see if the text / attribute needs to be updated
			XmlNode node = Xdoc.SelectSingleNode( key );
			if ( node != null )
			{
				node.InnerText = val;
			}
			// nothing to update so see if one can be created
			else if ( allowCreate )
			{
				char[] sep = new char[] { '/' };
				string[] keys = key.Split(sep);
				string curKey = "", insertAfterKey = "";
				int cKeys = 0;
				foreach (string s in keys) 
				{
					cKeys++;
					curKey += s;
					node = Xdoc.SelectSingleNode(curKey);
					if ( node == null )
					{
						XmlDocumentFragment newFragment = Xdoc.CreateDocumentFragment();
						newFragment.InnerXml = "<" + s + "/>";
						XmlNode parent = Xdoc.SelectSingleNode(insertAfterKey);
						parent.InsertBefore(newFragment, parent.FirstChild);
					}
					insertAfterKey = curKey;
					curKey += "/";
				}
				curKey = curKey.TrimEnd(sep);
				node = Xdoc.SelectSingleNode(curKey);
				if ( node != null )
				{
					node.InnerText = val;
				}
			}
		}

		string IPrefManager.GetFirstOption(string key, string defaultValue)
		{
			string retVal = null;
			XmlNode node = Xdoc.SelectSingleNode( key );
			if ( node != null )
			{
				retVal = node.InnerText;
			}
			else
				if ( defaultValue != null )
			{
				(this as IPrefManager).SetOption(key, defaultValue, true);
				retVal = defaultValue;
			}
			return retVal;
		}

		bool IPrefManager.GetOptionBool(string key, string defaultValue)
		{
			string val  =  (this as IPrefManager).GetFirstOption(key, defaultValue);
			return Convert.ToBoolean(val);
		}

		int IPrefManager.GetOptionInt(string key, string defaultValue)
		{
			string val = (this as IPrefManager).GetFirstOption(key, defaultValue);
			if ( ! string.Equals(val, string.Empty) )
				return Convert.ToInt32(val);
			return Convert.ToInt32(defaultValue);
		}

		void IPrefManager.SetOptionInt(string key, int _val, bool allowCreate)
		{
			(this as IPrefManager).SetOption(key, _val.ToString(), allowCreate);
		}

		Hashtable IPrefManagerEx.GetAllOptions(string key)
		{
			IPrefManagerEx prefs = this;

			if ( ! prefs.IsOpen ) 
				return null;

			Hashtable hash = new Hashtable();
			bool all = string.IsNullOrEmpty(key);
			XPathNavigator nav = GetNodeNavigator(all ? XML_ROOT_KEY : key);

			do
			{
				string name = nav.Name;
				if ( ! hash.ContainsKey(name) )
				{
					hash.Add(name, nav.Value);
				}
			}
			while ( all ? nav.MoveToFollowing(XPathNodeType.Element) : nav.MoveToNext() );
 
			return hash;
		}

		/*! @brief Copy the contents of a stream to a file
		*	@param ifs Input stream.
		*	@param destFile Target file name/path.
		*	@return true if the copy was successful.*/
		static public bool CopyStreamToFile(Stream ifs, string destFile)
		{
			FileStream ofs = null;
			byte[] writeBuf = new byte[COPY_BUF_SIZE];

			// try to open the target file
			try
			{
				ofs = File.Open(destFile, FileMode.Create, FileAccess.Write, FileShare.None);
			} 
			catch ( IOException )
			{
				return false;
			}

			// copy the contents of the stream
			try
			{
				ifs.Seek(0, SeekOrigin.Begin);
				int bytes_read = 0;
				while ( ifs.CanRead )
				{
					bytes_read = ifs.Read(writeBuf, 0, COPY_BUF_SIZE);
					if ( bytes_read == 0 ) break;
					ofs.Write(writeBuf, 0, bytes_read);
				}
			}
			finally
			{
				ofs.Close();
			}
			return true;
		}


		/*! @brief Gets the node navigator.
		*	@param key An XPath expression.
		*	@return The navigator object to access the xml document*/
		private XPathNavigator GetNodeNavigator(string key)
		{
			if ( Xdoc == null || string.IsNullOrEmpty( key ) ) return null;

			XPathNavigator nav = Xdoc.CreateNavigator();
			XPathExpression expr = nav.Compile(key);
			expr.AddSort(EXPR_NAME, XmlSortOrder.Ascending, XmlCaseOrder.None, string.Empty, XmlDataType.Text);
			XPathNodeIterator nodes = nav.Select(expr);
			if ( nodes == null ) return null;
			nodes.MoveNext();
			XPathNavigator newNav = nodes.Current.Clone();
			newNav.MoveToFirstChild();
			return newNav;
		}
	}
}
