/*
 * Checks how FileManager turns names into full paths: an element's value against its own or
 * nearest ancestor's path, a 3D element against the protocol's base, and a relative ancestor path
 * against the manager's own folder. Program folders come from the assembly's folder, whatever base
 * the manager has. Remote URLs are downloaded once into a cache. Temporary file names handed out
 * are all deleted in one call.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using com.taldaza.Common;
using com.taldaza.Wizard;
using Xunit;

namespace com.taldaza.Tests
{
	/// <summary>
	/// FileManager's rules, which every job that opens a file rests on.
	/// </summary>
	public class FileManagerTests
	{
		/// <summary>
		/// A new GUID per run keeps each run's files and cache apart from earlier runs.
		/// </summary>
		private static readonly string Root = Path.Combine(Path.GetTempPath(), "dortebex-fm-" + Guid.NewGuid().ToString("N"));

		[Fact]
		public void ElementFilesResolveAgainstTheNearestPathAndTheProtocolBase()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<protocol path='" + Root + "/analysis' base='" + Root + "/motion' value='a.awe'>" +
				"<dortebex3d value='m.3d'/><group path='sub'><picture value='p.jpg'/></group><video value='" + Root + "/v.avi'/></protocol>");
			FileManager manager = new FileManager(Root + "/elsewhere");
			XmlElement protocol = doc.DocumentElement;
			// The protocol element's own path attribute is used: Root/analysis + a.awe.
			Assert.Equal(Path.Combine(Root, "analysis/a.awe"), manager.GetFullPath(protocol));
			// The 3D element takes the protocol's base (Root/motion), not its path.
			Assert.Equal(Path.Combine(Root, "motion/m.3d"), manager.GetFullPath((XmlElement)protocol.ChildNodes[0]));
			// The group's path 'sub' is relative, so it is joined to the manager's folder
			// Root/elsewhere, not to the protocol's path.
			Assert.Equal(Path.Combine(Root, "elsewhere/sub/p.jpg"), manager.GetFullPath((XmlElement)protocol.ChildNodes[1].FirstChild));
			// An absolute value is returned unchanged.
			Assert.Equal(Path.Combine(Root, "v.avi"), manager.GetFullPath((XmlElement)protocol.ChildNodes[2]));

			manager.SetFileName((XmlElement)protocol.ChildNodes[0], Path.Combine(Root, @"x/n.3d"));
			Assert.Equal(Path.Combine(Root, "x/n.3d"), manager.GetFullPath((XmlElement)protocol.ChildNodes[0]));
			// A bare relative string with a backslash also resolves against the manager's folder,
			// with separators normalised.
			Assert.Equal(Path.Combine(Root, "elsewhere/w/f.xml"), manager.GetFullPath(@"w\f.xml"));
		}

		[Fact]
		public void ProgramFoldersDoNotDependOnTheManagersBase()
		{
			string application = new FileManager().GetFullPath(UriBase.Application);
			Assert.Equal(Path.GetDirectoryName(typeof(FileManager).Assembly.Location), application);
			// The Xslt folder is templates/reports under the application folder, even though this
			// manager's folder is Root.
			Assert.Equal(Path.Combine(application, "templates/reports/layout.xslt"), new FileManager(Root).GetFullPath(UriBase.Xslt, "layout.xslt"));
			Assert.Equal("schemas/protocol.xsd", Global.GetAppSetting("UriSchemaProtocol"));
			// The setting holds a relative path, which must resolve to an existing file among the
			// program's folders.
			Assert.True(File.Exists(new FileManager(Root).GetFullPathFromAppSetting("UriSchemaProtocol")));
		}

		[Fact]
		public void RemoteFilesAreFetchedIntoTheCacheOnceAndFailedOnesLeaveNothing()
		{
			HttpListener listener = null;
			int port = 0;
			// Tries ports 18080 to 18179 until a listener starts.
			for (int p = 18080; listener == null && p < 18180; p++)
			{
				try { listener = new HttpListener(); listener.Prefixes.Add("http://127.0.0.1:" + p + "/"); listener.Start(); port = p; }
				catch (HttpListenerException) { listener = null; }
			}
			int requests = 0;
			Thread server = new Thread(delegate()
			{
				try
				{
					while (true)
					{
						HttpListenerContext context = listener.GetContext();
						requests++;
						byte[] body = System.Text.Encoding.ASCII.GetBytes("3d data");
						// Only paths ending in a.3d get 200; any other gets 404 with the same
						// body.
						context.Response.StatusCode = context.Request.Url.AbsolutePath.EndsWith("a.3d") ? 200 : 404;
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				}
				catch (Exception) { }
			});
			server.IsBackground = true;
			server.Start();
			try
			{
				// CacheDirectory is static and shared by all managers, so it is put back from the
				// app setting in finally.
				FileManager.CacheDirectory = Path.Combine(Root, "cache");
				FileManager manager = new FileManager(Root);
				string url = "http://127.0.0.1:" + port + "/dir/a.3d";
				FileInfo file = manager.GetFileInfo(url);
				// The cached copy sits under the cache folder, then the host, then the URL's path.
				Assert.Equal(Path.Combine(Root, "cache/127.0.0.1/dir/a.3d"), file.FullName);
				Assert.Equal("3d data", File.ReadAllText(file.FullName));
				manager.GetFileInfo(url);
				// The second call is answered from the cache, so the server saw one request.
				Assert.Equal(1, requests);

				Assert.Throws<WebException>(() => manager.GetFileInfo("http://127.0.0.1:" + port + "/dir/b.3d"));
				// The pattern b.3d* also catches any partly written copy of the failed download.
				Assert.Empty(Directory.GetFiles(Path.Combine(Root, "cache/127.0.0.1/dir"), "b.3d*"));
			}
			finally
			{
				listener.Stop();
				FileManager.CacheDirectory = Global.GetAppSetting("UriCache");
			}
		}

		[Fact]
		public void TemporaryFilesHandedOutAreDeletedTogether()
		{
			string first = FileManager.GetTempFileName(".xml");
			string second = FileManager.GetTempFileName();
			File.WriteAllText(first, "x");
			File.WriteAllText(second, "x");
			FileManager.DeleteTempFiles();
			Assert.False(File.Exists(first));
			Assert.False(File.Exists(second));
		}
	}
}
