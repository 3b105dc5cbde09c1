using System;
using System.IO;
using System.Text;

namespace com.taldaza.Tests
{
	/// <summary>
	/// Builds a little-endian binary file at given byte offsets and saves it in a temporary folder.
	/// </summary>
	public class Bin
	{
		private readonly MemoryStream _m = new MemoryStream();
		private readonly BinaryWriter _w;

		public Bin() { _w = new BinaryWriter(_m); }

		public Bin At(int pos)
		{
			if (_m.Length < pos) _m.SetLength(pos);
			_m.Position = pos;
			return this;
		}

		public Bin S(params int[] v) { foreach (int x in v) _w.Write((short)x); return this; }
		public Bin I(int v) { _w.Write(v); return this; }
		public Bin F(params float[] v) { foreach (float x in v) _w.Write(x); return this; }
		public Bin B(byte v) { _w.Write(v); return this; }
		public Bin T(string s, int length) { _w.Write(Encoding.ASCII.GetBytes(s.PadRight(length).Substring(0, length))); return this; }

		private static readonly string Dir = CreateDir();

		private static string CreateDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dortebex-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			EventHandler remove = delegate { if (Directory.Exists(dir)) Directory.Delete(dir, true); };
			AppDomain.CurrentDomain.ProcessExit += remove;
			AppDomain.CurrentDomain.DomainUnload += remove;
			return dir;
		}

		public string Save(string name)
		{
			string path = Path.Combine(Dir, Guid.NewGuid().ToString("N") + "." + name);
			File.WriteAllBytes(path, _m.ToArray());
			return path;
		}
	}
}
