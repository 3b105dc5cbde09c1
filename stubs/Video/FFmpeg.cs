// Part of the stand-ins for video information and frames (Microsoft.DirectX.AudioVideoPlayback.Video,
// DexterLib.MediaDetClass): runs Debian's ffprobe/ffmpeg programs, which do the real work.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace stubs.Video
{
	/// <summary>
	/// Runs ffprobe and ffmpeg as processes.
	/// </summary>
	internal static class FFmpeg
	{
		/// <summary>
		/// Runs a program and returns what it wrote to its standard output; throws with its
		/// error text when it fails.
		/// </summary>
		public static byte[] Run(string program, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo(program, arguments);
			info.UseShellExecute = false;
			info.CreateNoWindow = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			StringBuilder errors = new StringBuilder();
			using (Process process = Process.Start(info))
			{
				process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e) { if (e.Data != null) errors.AppendLine(e.Data); };
				process.BeginErrorReadLine();
				MemoryStream output = new MemoryStream();
				process.StandardOutput.BaseStream.CopyTo(output);
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new IOException(program + " " + arguments + " failed: " + errors.ToString().Trim());
				}
				return output.ToArray();
			}
		}

		/// <summary>
		/// Quotes a file name for a command line.
		/// </summary>
		public static string Quote(string file)
		{
			return "\"" + file.Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// Formats seconds for ffmpeg's -ss option.
		/// </summary>
		public static string Seconds(double seconds)
		{
			return seconds.ToString("0.######", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Describes a media file: the first entry holds the container ("format") keys, one entry
		/// follows for each stream in stream order, each mapping ffprobe's keys to their values.
		/// </summary>
		public static Hashtable[] Probe(string file)
		{
			string text = Encoding.UTF8.GetString(Run("ffprobe", "-v error -show_entries format=duration:stream=index,codec_type,width,height,avg_frame_rate,r_frame_rate,duration -of compact " + Quote(file)));
			ArrayList streams = new ArrayList();
			Hashtable format = new Hashtable();
			foreach (string line in text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] fields = line.Split('|');
				Hashtable section = fields[0] == "format" ? format : new Hashtable();
				for (int i = 1; i < fields.Length; i++)
				{
					int eq = fields[i].IndexOf('=');
					if (eq > 0) section[fields[i].Substring(0, eq)] = fields[i].Substring(eq + 1);
				}
				if (fields[0] == "stream") streams.Add(section);
			}
			streams.Insert(0, format);
			return (Hashtable[])streams.ToArray(typeof(Hashtable));
		}

		/// <summary>
		/// Reads a number from probe results: plain ("1.5") or a ratio ("25/1"); 0 if absent.
		/// </summary>
		public static double Number(Hashtable section, string key)
		{
			string value = section[key] as string;
			if (value == null) return 0;
			string[] parts = value.Split('/');
			double result;
			if (!double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out result)) return 0;
			if (parts.Length == 2)
			{
				double divisor;
				if (!double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out divisor) || divisor == 0) return 0;
				result /= divisor;
			}
			return result;
		}
	}
}
