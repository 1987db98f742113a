/*
 * Stand-in for the Xceed Zip for .NET assembly, with only the members the program calls: a zip
 * archive on a disk file, and copying a folder's files into it by a name pattern. Its licence check
 * stays in force: an archive is made only with a licence key that this stand-in accepts, and it
 * has no way to tell a bought key from any other, so every key is refused.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;

namespace Xceed.Zip
{
	public class Licenser
	{
		public static string LicenseKey;

		internal static void Check()
		{
			throw new LicenseException(typeof(ZipArchive), null,
				"The Xceed Zip licence key \"" + LicenseKey + "\" is not valid.");
		}
	}

	public class ZipArchive : Xceed.FileSystem.AbstractFile
	{
		public ZipArchive(Xceed.FileSystem.AbstractFile file) : base(file.FullName)
		{
			Licenser.Check();
		}

		/// <summary>Adds the file under its own name, replacing an entry of that name if asked.</summary>
		internal void Add(string path, bool replaceExisting)
		{
			using (FileStream stream = new FileStream(FullName, FileMode.OpenOrCreate))
			using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Update))
			{
				string name = Path.GetFileName(path);
				ZipArchiveEntry old = zip.GetEntry(name);
				if (old != null)
				{
					if (!replaceExisting) return;
					old.Delete();
				}
				ZipArchiveEntry entry = zip.CreateEntry(name);
				using (Stream target = entry.Open())
				using (FileStream source = File.OpenRead(path))
					source.CopyTo(target);
			}
		}
	}
}

namespace Xceed.FileSystem
{
	public class AbstractFile
	{
		public readonly string FullName;

		public AbstractFile(string fullName)
		{
			FullName = fullName;
		}
	}

	public class DiskFile : AbstractFile
	{
		public DiskFile(string fullName) : base(fullName)
		{
		}
	}

	public class DiskFolder
	{
		private readonly string path;

		public DiskFolder(string fullName)
		{
			path = fullName;
		}

		/// <summary>Copies the folder's files that match the pattern into the archive.</summary>
		public void CopyFilesTo(Xceed.Zip.ZipArchive destination, bool recursive, bool replaceExisting, string filter)
		{
			SearchOption depth = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			foreach (string file in Directory.GetFiles(path, filter, depth))
			{
				if (file != destination.FullName)
					destination.Add(file, replaceExisting);
			}
		}
	}
}
