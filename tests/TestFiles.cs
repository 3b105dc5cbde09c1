using System;
using System.Drawing;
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

	/// <summary>
	/// Small DORTEBEX motion files: a body model (.cf) and 3-D data (.3d).
	/// </summary>
	public static class MotionFiles
	{
		public static readonly float[][] Cp = { new float[] { 0, 0, 0 }, new float[] { 2, 0, 0 }, new float[] { 0, 2, 0 }, new float[] { 0, 0, 2 },
			new float[] { 2, 2, 0 }, new float[] { 2, 0, 2 }, new float[] { 0, 2, 2 }, new float[] { 2, 2, 2 }, new float[] { 1, 1, 1 }, new float[] { 1, 0, 2 } };

		// A camera as DLT coefficients L1..L11; its projection centre is (-1, -20, -3).
		public static readonly double[] L = { 0.1, 0.02, 0, 0.5, 0, 0.01, 0.1, 0.5, 0, 0.05, 0 };

		public static PointF Project(float[] p)
		{
			double h = L[8] * p[0] + L[9] * p[1] + L[10] * p[2] + 1;
			return new PointF((float)((L[0] * p[0] + L[1] * p[1] + L[2] * p[2] + L[3]) / h), (float)((L[4] * p[0] + L[5] * p[1] + L[6] * p[2] + L[7]) / h));
		}

		/// <summary>Camera view (revision 3.20): control points (3 missing), 2 points x 3 frames, then -99 -99.</summary>
		public static string WriteView(int headerX)
		{
			Bin b = new Bin().T("DORTEBEX VIEW", 16).B(32).At(90);
			for (int i = 0; i < 10; i++)
			{
				PointF uv = Project(Cp[i]);
				if (i == 3) b.S(0, 0, 0); else b.S(1, (int)Math.Round(uv.X * 9000), (int)Math.Round(uv.Y * 9000));
			}
			b.At(840).S(-3, -3).At(846).S(640, 480).T("trial.cam1.avi", 50).At(940);
			for (int f = 0; f < 3; f++)
				b.S(1, headerX, 40 * f, f, 1).S(1, 900 * (f + 1), 1800, 1, 0, 0);
			return b.S(-99, -99).Save("trial.1t");
		}

		/// <summary>Body model: unit code, 10 control points in cm (2 decimals), 3 joints, 1 segment.</summary>
		public static string WriteCf(int unit, int controlPoints = 10)
		{
			Bin b = new Bin().S(unit).At(12).S(2, controlPoints).T("Jump test", 78).At(176);
			for (int i = 0; i < controlPoints; i++) b.S(2, (int)(Cp[i][0] * 100), (int)(Cp[i][1] * 100), (int)(Cp[i][2] * 100));
			b.At(542).T("Head", 10).T("Hip", 10).T("Toe", 10).At(1150).S(1).At(1554).T("Leg", 10).B(2).B(3).F(12.5f, 0.4f, 0.3f);
			return b.Save("trial.cf");
		}

		/// <summary>.3d file: 2 (or `points`) points x 3 (or `written`) frames, its header counting `frames`, optionally with the extended block (positions, velocities, accelerations).</summary>
		public static string Write3d(bool extended, int frames = 3, int points = 2, int written = 3)
		{
			Bin b = new Bin().At(8).S(3).At(24).S(points, frames).F(0, 2, -1, 1, 0, 0);
			for (int f = 0; f < written; f++)
			{
				b.S(0, 1000 + 20 * f);
				for (int p = 0; p < points; p++) b.F(f, p, 0, 0).S(0);
			}
			if (extended)
			{
				b.At(2 * (30 + 3 * (2 + points * 9) + points * 6));
				for (int f = 0; f < 3; f++)
				{
					b.S(0, 1000 + 50 * f);
					for (int p = 0; p < points; p++) b.F(f + 10, p, 0, 1, 2, 3, 4, 5, 6);
				}
			}
			return b.Save("trial.3d");
		}
	}
}
