using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// Resolves the program's file references: the UriBase folders and the paths named by
	/// settings (relative to the application folder), the files of XML elements (value, relative
	/// to the nearest path, or to a protocol's base), and other relative names (relative to this
	/// manager's base directory). Remote files (http, ftp, UNC) are fetched into CacheDirectory.
	/// Temporary file names are handed out and deleted here.
	/// </summary>
	public class FileManager
	{
		public const string FilterOpenImages = "Image Files (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff";
		public const string FilterOpenVideos = "Video Files (*.avi;*.dvr-ms;*.mpg;*.mpeg;*.wmv)|*.avi;*.dvr-ms;*.mpg;*.mpeg;*.wmv";
		/// <summary>
		/// The third entry (JPEG) is the one PictureViewer preselects.
		/// </summary>
		public const string FilterSaveImages = "Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|TIFF (*.tif)|*.tif";

		private const string _typesImage = ".bmp|.gif|.jpg|.jpeg|.png|.tif|.tiff|";
		private const string _typesVideo = ".avi|.dvr-ms|.mpg|.mpeg|.wmv|";

		private static string _cacheDirectory = "";
		private static ArrayList _tempFiles = new ArrayList();

		private string _baseDirectory;

		#region Constructors
		/// <summary>
		/// Relative names resolve against the current directory.
		/// </summary>
		public FileManager() : this(Environment.CurrentDirectory)
		{
		}

		public FileManager(string baseDirectory)
		{
			_baseDirectory = baseDirectory;
		}
		#endregion

		#region Static properties
		/// <summary>
		/// Folder of the program's executable.
		/// </summary>
		private static string ApplicationDirectory
		{
			get { return Path.GetDirectoryName(typeof(FileManager).Assembly.Location); }
		}

		public static string TemporaryDirectory
		{
			get { return Path.GetTempPath(); }
		}

		/// <summary>
		/// Folder that remote files are fetched into (setting UriCache). Empty means
		/// DORTEBEX/Cache in the temporary directory; a relative folder lies in the temporary
		/// directory. The folder is created when read.
		/// </summary>
		public static string CacheDirectory
		{
			get
			{
				string directory = _cacheDirectory;
				if (directory == null || directory == "")
					directory = Path.Combine(Path.Combine(TemporaryDirectory, "DORTEBEX"), "Cache");
				directory = Path.Combine(TemporaryDirectory, Normalize(directory));
				Directory.CreateDirectory(directory);
				return directory;
			}
			set { _cacheDirectory = value; }
		}
		#endregion

		#region Paths
		/// <summary>
		/// A URL is returned as it is, a file: URL as its local path, a relative name resolved
		/// against the base directory. An empty name stays empty.
		/// </summary>
		public string GetFullPath(string path)
		{
			if (path == null || path == "")
				return path;
			if (path.StartsWith("file:"))
				return new Uri(path).LocalPath;
			if (IsUrl(path))
				return path;
			return Path.GetFullPath(Path.Combine(_baseDirectory, Normalize(path)));
		}

		/// <summary>
		/// The attribute that holds an element's file: a view keeps its video under "video", the
		/// other elements their file under "value".
		/// </summary>
		static string FileAttribute(XmlElement elem)
		{
			return elem.LocalName == "view" ? "video" : "value";
		}

		/// <summary>
		/// The file of an element: its file attribute (FileAttribute), relative to the path attribute of the
		/// element or of its nearest ancestor that has one. An enclosing protocol's base (the
		/// folder of its motion files) comes before that protocol's path (the folder of the
		/// analysis file). Without a value this is that folder.
		/// </summary>
		public string GetFullPath(XmlElement elem)
		{
			string value = elem.GetAttribute(FileAttribute(elem));
			if (IsUrl(value) || Path.IsPathRooted(Normalize(value)))
				return GetFullPath(value);
			for (XmlNode node = elem; node is XmlElement; node = node.ParentNode)
			{
				XmlElement e = (XmlElement)node;
				string directory = e.GetAttribute("path");
				if (e != elem && e.LocalName == "protocol" && e.GetAttribute("base") != "")
					directory = e.GetAttribute("base");
				if (directory != "")
					return GetFullPath(Combine(GetFullPath(directory), value));
			}
			return GetFullPath(Combine(_baseDirectory, value));
		}

		/// <summary>
		/// The folders lie in the application folder (or where their setting says), whatever
		/// this manager's base directory; the other bases (AbsolutePath, None...) are that
		/// directory.
		/// </summary>
		public string GetFullPath(UriBase uriBase)
		{
			switch (uriBase)
			{
				case UriBase.Application:
					return ApplicationDirectory;
				case UriBase.TemporaryDirectory:
					return TemporaryDirectory;
				case UriBase.Archives:
					return GetFolder("UriDORTEBEXArchives", "archives");
				case UriBase.Templates:
					return GetFolder("UriTemplates", "templates");
				case UriBase.Xslt:
					return GetFolder("UriTemplatesReports", "templates/reports");
				case UriBase.dortebex:
					return ApplicationDirectory;
				case UriBase.Analysis:
				case UriBase.Manual:
				case UriBase.Models:
				case UriBase.Protocols:
				case UriBase.Reports:
				case UriBase.Timelines:
					return GetFolder(null, uriBase.ToString().ToLower());
				default:
					return _baseDirectory;
			}
		}

		/// <summary>
		/// The folder a setting names, or the given folder of the application folder when the
		/// setting is empty.
		/// </summary>
		private string GetFolder(string key, string folder)
		{
			string path = key == null ? "" : GetFullPathFromAppSetting(key);
			if (path == null || path == "")
				path = Path.Combine(ApplicationDirectory, Normalize(folder));
			return path;
		}

		/// <summary>
		/// A file in a UriBase folder; a URL or rooted file is returned as it is.
		/// </summary>
		public string GetFullPath(UriBase uriBase, string file)
		{
			if (IsUrl(file))
				return file;
			return Path.GetFullPath(Combine(GetFullPath(uriBase), file));
		}

		/// <summary>
		/// The path a setting names: a URL as it is, a relative path in the application folder.
		/// An empty setting gives an empty path.
		/// </summary>
		public string GetFullPathFromAppSetting(string key)
		{
			string value = Global.GetAppSetting(key);
			if (value == null || value == "" || IsUrl(value))
				return value;
			return Path.GetFullPath(Path.Combine(ApplicationDirectory, Normalize(value)));
		}

		/// <summary>
		/// The path relative to the base directory when it lies inside it, else the path itself.
		/// </summary>
		public string GetDisplayPath(string path)
		{
			string prefix = _baseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			if (path != null && path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				return path.Substring(prefix.Length);
			return path;
		}

		public string GetName(string path)
		{
			if (IsUrl(path))
				return path.Substring(path.LastIndexOf('/') + 1);
			return Path.GetFileName(Normalize(path));
		}

		public string Combine(string path1, string path2)
		{
			if (IsUrl(path1))
				return path1.TrimEnd('/') + "/" + path2.Replace('\\', '/').TrimStart('/');
			return Path.Combine(Normalize(path1), Normalize(path2));
		}

		/// <summary>
		/// Points the element at a file: path is its folder, value its name.
		/// </summary>
		public void SetFileName(XmlElement elem, string fullpath)
		{
			int i = IsUrl(fullpath) ? fullpath.LastIndexOf('/') : -1;
			elem.SetAttribute("path", i < 0 ? Path.GetDirectoryName(fullpath) : fullpath.Substring(0, i));
			elem.SetAttribute(FileAttribute(elem), i < 0 ? Path.GetFileName(fullpath) : fullpath.Substring(i + 1));
		}

		/// <summary>
		/// Stores a file reference in an attribute, relative to the base directory when the file
		/// lies inside it (the report's pages link to their images that way).
		/// </summary>
		public void SetFileName(XmlElement elem, string attribute, string value)
		{
			elem.SetAttribute(attribute, GetDisplayPath(value));
		}
		#endregion

		#region Files
		/// <summary>
		/// The local file for a name or URL; a remote file is fetched into the cache first unless
		/// it is there already.
		/// </summary>
		public FileInfo GetFileInfo(string uri)
		{
			if (IsRemote(uri))
			{
				Uri remote = new Uri(uri);
				string local = Path.Combine(Path.Combine(CacheDirectory, remote.Host), Uri.UnescapeDataString(remote.AbsolutePath).TrimStart('/'));
				if (local.EndsWith("/"))
					local += "index.html";
				local = Normalize(local);
				if (!File.Exists(local))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(local));
					// Fetched under a temporary name so that a failed transfer leaves no file
					// that would later pass for the cached copy.
					string part = local + ".part";
					new WebClient().DownloadFile(remote, part);
					File.Move(part, local);
				}
				return new FileInfo(local);
			}
			return new FileInfo(GetFullPath(uri));
		}

		public FileInfo GetFileInfo(XmlElement elem)
		{
			return GetFileInfo(GetFullPath(elem));
		}

		public FileInfo GetFileInfo(UriBase uriBase, string file)
		{
			return GetFileInfo(GetFullPath(uriBase, file));
		}

		/// <summary>
		/// The folder of the element's file, or the element's folder when it names no file.
		/// </summary>
		public DirectoryInfo GetDirectoryInfo(XmlElement elem)
		{
			string path = GetFullPath(elem);
			if (elem.GetAttribute("value") == "")
				return new DirectoryInfo(path);
			return new FileInfo(path).Directory;
		}

		public static bool IsSupportedImageType(string filename)
		{
			return IsType(filename, _typesImage);
		}

		public static bool IsSupportedVideoType(string filename)
		{
			return IsType(filename, _typesVideo);
		}
		#endregion

		#region Temporary files
		/// <summary>
		/// A new name in the temporary directory; the file is not created. DeleteTempFiles
		/// deletes it.
		/// </summary>
		public static string GetTempFileName()
		{
			return GetTempFileName(".tmp");
		}

		public static string GetTempFileName(string extension)
		{
			string filename = Path.Combine(TemporaryDirectory, "dortebex-" + Guid.NewGuid().ToString("N") + extension);
			lock (_tempFiles)
			{
				_tempFiles.Add(filename);
			}
			return filename;
		}

		/// <summary>
		/// A file that cannot be deleted now (still open) is left for DeleteTempFiles.
		/// </summary>
		public static void Delete(string filename)
		{
			try
			{
				if (File.Exists(filename))
					File.Delete(filename);
				lock (_tempFiles)
				{
					_tempFiles.Remove(filename);
				}
			}
			catch (Exception e)
			{
				Global.Trace(e);
			}
		}

		/// <summary>
		/// Deletes the temporary files handed out so far; those still in use stay listed.
		/// </summary>
		public static void DeleteTempFiles()
		{
			string[] filenames;
			lock (_tempFiles)
			{
				filenames = (string[])_tempFiles.ToArray(typeof(string));
			}
			foreach (string filename in filenames)
			{
				Delete(filename);
			}
		}
		#endregion

		#region Helpers
		private static bool IsUrl(string path)
		{
			return path != null && path.IndexOf("://") > 0;
		}

		/// <summary>
		/// http, https and ftp addresses, and UNC names where the system has them.
		/// </summary>
		private static bool IsRemote(string path)
		{
			string lower = path.ToLower();
			return lower.StartsWith("http:") || lower.StartsWith("https:") || lower.StartsWith("ftp:")
				|| (path.StartsWith(@"\\") && Path.DirectorySeparatorChar == '\\');
		}

		/// <summary>
		/// References written on Windows use backslashes; elsewhere they become the system's
		/// separator.
		/// </summary>
		private static string Normalize(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
		}

		private static bool IsType(string filename, string types)
		{
			string extension = Path.GetExtension(filename).ToLower();
			return extension != "" && types.IndexOf(extension + "|") > -1;
		}
		#endregion
	}
}
