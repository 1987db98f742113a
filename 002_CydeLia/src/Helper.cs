/*
 * Loads a context-help XML document, copying it from an embedded resource into the preference
 * directory the first time, and answers lookups by control key or numeric help ID as CHelpData
 * records. Open must succeed before FindByKey or FindByID, which dereference Xdoc directly; IsOpen
 * reports whether a load succeeded and Close drops the document. Lookups that find nothing return
 * the shared Unknown value.
 */
using System;

using System.IO;
using Microsoft.Win32;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;

namespace CydeLia
{
	public struct CHelpData
	{
		public string   key;  // Help control key
		public int id;  // Help context ID
		public Status   stat;   // Status
		public Priority Prior;  // Priority
		public string   msg;    // Message
		public CHelpData(string k0, int id0) 
		{ 
			key = k0; 
			id = id0; 
			stat = Status.None;
			Prior = Priority.None;
			msg = string.Empty;
		}
		/// <summary>
		/// Sentinel returned when no entry matches; its status and priority stay None and its id is
		/// 0.
		/// </summary>
		public static readonly CHelpData Unknown = new CHelpData("data_not_found", 0);
	}

	public class ContextHelper : IContextHelper
	{
		// Name of the context help file
		public	const	string	CHELP_FILE		  =	"contexthelp.xml";
		public  const   string	CHELP_RESOURCE	  = "CydeLia.contexthelp.xml";
		public	const	string	ID_ATTR			  = "helpid";
		public	const	string	STATUS_ATTR		  = "status";
		public	const	string	PRI_ATTR		  = "pri";

		XmlDocument Xdoc;

		public ContextHelper()
		{
		}

		void IContextHelper.Open()
		{
			// get name of resource
			string fullPath = GetCHelpFileName();

			// check if we need to copy the file out
			if ( ! File.Exists(fullPath) )
			{
				Assembly me = Assembly.GetExecutingAssembly();
				using ( Stream resStream = me.GetManifestResourceStream(CHELP_RESOURCE) )
					if (  ! PrefManager.CopyStreamToFile(resStream, fullPath) ) return;
			}

			(this as IContextHelper).Open(fullPath);
		}

		void IContextHelper.Open(string fileName)
		{
			Xdoc = new XmlDocument();
			try { Xdoc.Load(fileName); }
			catch ( XmlException )
			{
				// A malformed file leaves the helper closed rather than throwing; I/O errors such
				// as a missing file still propagate from Load.
				Xdoc = null;
			}
		}

		void IContextHelper.Close()
		{
			Xdoc = null;
		}

		CHelpData IContextHelper.FindByKey(string key)
		{
			// GetElementById only finds elements whose attribute is declared as an ID type in the
			// document's DTD; without such a declaration every key returns Unknown.
			XmlElement elem = Xdoc.GetElementById(key);
			if ( elem == null ) return CHelpData.Unknown;

			CHelpData cdata = new CHelpData(key, 0);
			cdata.key = key;
			string val = null;
			XmlNode attr = elem.Attributes.GetNamedItem(ID_ATTR);
			if ( attr != null )
			{
				val = attr.Value;
				cdata.id = Convert.ToInt32(val);
			}

			// check for optional attributes
			attr = elem.Attributes.GetNamedItem(STATUS_ATTR);
			if ( attr != null )
			{
				val = attr.Value;
				int iStatus = Convert.ToInt32(val);
				// A numeric status outside the enum, for example 7, is dropped and the field stays
				// None; non-numeric text throws FormatException.
				if ( Enum.IsDefined( typeof(Status), iStatus ) )
					cdata.stat = (Status)iStatus;
			}
			attr = elem.Attributes.GetNamedItem(PRI_ATTR);
			if ( attr != null )
			{
				val = attr.Value;
				int iPri = Convert.ToInt32(val);
				if ( Enum.IsDefined( typeof(Priority), iPri ) )
					cdata.Prior = (Priority)iPri;
			}

			// get the text element
			XmlNode txtNode = elem.NextSibling;
			if ( txtNode != null )
			{
				cdata.msg = txtNode.InnerXml;
			}
			return cdata;
		}

		CHelpData IContextHelper.FindByID(int id)
		{
			// The entry whose helpid equals the ID (an XPath number comparison), read as
			// FindByKey reads it.
			XmlElement elem = Xdoc.SelectSingleNode("//*[@" + ID_ATTR + "=" + id + "]") as XmlElement;
			if ( elem == null ) return CHelpData.Unknown;
			// The second lookup passes the matched element's key attribute as an ID, so it
			// succeeds only when that value equals the element's ID-typed attribute value.
			return (this as IContextHelper).FindByKey(elem.GetAttribute("key"));
		}

		bool IContextHelper.IsOpen
		{
			get
			{
				return ( this.Xdoc != null );
			}
		}


		static public string GetCHelpFileName()
		{
			string fullPath = PrefManager.GetDirectory();
			// PrefManager.GetDirectory returns null when the folder cannot be created.
			if ( fullPath == null ) return null;
			fullPath=Path.Combine(fullPath, CHELP_FILE);
			return fullPath;
		}

	}
}
