/*
 * Runs an external checker with a random challenge, has it write license results as XML to a
 * temporary file, and grants an option only if the file's signature matches a value recomputed
 * from that challenge, the declared level and the enabled option ids. CheckOption drives the steps
 * in order, and the challenge field carries state from CreateLicenseDocument to
 * VerifyAuthenticityAlgorithmAdi1. Any exception yields false, and the temporary file is removed
 * afterwards.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace com.taldaza.Common
{
	/// <summary>
	/// Checks licensed options through the external license checker.
	/// </summary>
	public sealed class License
	{

		/// <summary>
		/// When a file with this name exists, resolved against the current working directory, every
		/// option is reported as available without running the checker.
		/// </summary>
		const string SKIPFILE = "ADI.security.attributes";

		private const int COMPANY = 7956996;
		private const int PASSWORD = 1926099881;

		private const int TIMEOUT = 30000; // 30 seconds

		private string filename;
		private int challenge;

		private string checker = "ck.exe";


		public License()
		{
			checker = Path.Combine(new Registry().GetDORTEBEXInstallationPath(), checker);
		}

		/// <summary>
		/// Check if license check is approved.
		/// </summary>
		/// <returns>True if the license check must be performed</returns>
		private bool PerformCheck()
		{
			return (!File.Exists(SKIPFILE));
		}

		/// <summary>
		/// Check authorization for given item.
		/// </summary>
		/// <param name="option">Option to check</param>
		/// <returns>Check state</returns>
		public bool CheckOption(int option)
		{
			bool avail = false;

			// A new temporary path is made on each call, even when the check is skipped.
			filename = Path.GetTempFileName();

			if (PerformCheck())
			{
				try
				{
					CreateLicenseDocument();

					XmlDocument doc = GetLicenseDocument(filename);

					if (VerifyAuthenticityAlgorithmAdi1(doc))
						avail = CheckOption(option, doc);
				}
				catch (Exception)
				{
				} 
				finally 
				{
					if (File.Exists(filename))
						File.Delete(filename);
				}
			}
			else
			{
				avail = true;
			}
			return avail;
		}

		private bool CheckOption(int option, XmlDocument doc)
		{
			string xpath = String.Format("//option[@id='{0}']", option);
			XmlElement node = XmlProcessor.SelectSingleElement(doc, xpath);

			if (node == null)
				return false;
			return Boolean.Parse(node.GetAttribute("value"));
		}


		private bool CreateLicenseDocument()
		{
			byte[] bytes = new byte[4];
			using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
				rng.GetBytes(bytes);
			// The mask clears the sign bit, giving 0 to Int32.MaxValue, and the modulo maps
			// Int32.MaxValue itself to 0.
			challenge = (BitConverter.ToInt32(bytes, 0) & Int32.MaxValue) % Int32.MaxValue;

			ProcessStartInfo psi = new ProcessStartInfo(checker);
			psi.Arguments = String.Format("results=\"{0}\" challenge=\"{1}\"", filename, challenge);
			psi.WindowStyle = ProcessWindowStyle.Hidden;
			psi.WorkingDirectory = Application.StartupPath;
			Process p = Process.Start(psi);
			// Returns false if the checker is still running after TIMEOUT; the caller ignores this
			// and attempts to load the file anyway.
			return p.WaitForExit(TIMEOUT);
		}

		private XmlDocument GetLicenseDocument(string filename)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(filename);
			return doc;
		}


		private bool VerifyAuthenticityAlgorithmAdi1(XmlDocument doc)
		{
			Int32 level = 0;

			XmlElement node = XmlProcessor.SelectSingleElement(doc, "//ck");

			if (node != null)
				level = Parser.ToInt32(node.GetAttribute("level"));


			Int32 bitmapCode = 0;
			
			XPathNodeIterator iterator = XmlProcessor.GetXPathNodeIterator(doc, "//option");

			while (iterator.MoveNext())
			{
				XmlElement _node = (XmlElement) iterator.Current.UnderlyingObject;

				if (_node != null)
				{
					Int32 id = Parser.ToInt32(_node.GetAttribute("id"));
					bool value = Parser.ToBoolean(_node.GetAttribute("value"));

					// Option ids 1 to 27 that are set to true become bits 0 to 26, so id 3 sets
					// bit 2, adding 4.
					if (value && (id <= 27))
					{
						bitmapCode |= (1 << (id - 1));
					}
				}
			}

			// The level occupies bits 27 and up; for example, level 1 with id 3 enabled gives
			// 134217728 | 4.
			Int32 r2 = (level << 27) | bitmapCode; // Combine level and bitmap

			Int32 sig = 0;

			string xpath = String.Format("//signature[@algorithm='adi'][@version='1']");

			node = XmlProcessor.SelectSingleElement(doc, xpath);

			if (node != null)
				sig = Parser.ToInt32(node.GetAttribute("value"));

			return (sig == ChallengeResponse(challenge, r2));
		}


		private int ChallengeResponse(int r1, int r2)
		{
			int ret = 0;
			// Eleven rounds mix r1 and r2 with the constants; int multiplication wraps on
			// overflow, so intermediate values may be negative.
			for (int i = 0; i < 11; i++)
				ret = (ret * r1 + COMPANY) % 16381 + (ret * r2 + PASSWORD) % 16369;
			return ret;
		}
	}
}
