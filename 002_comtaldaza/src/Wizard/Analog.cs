/*
 * Holds the settings for an analog data-collection run as a BusinessObject tied to a "p:analog"
 * XML element, and starts the external cana.exe program with them. Each setter stores a new value
 * only when it differs from the current one, then reports the change through SetPropertyChanged.
 * LoadFromXml reads attributes into the properties, and SaveToXml writes them back along with the
 * derived channel count. LaunchAnalog calls Save first. CreateInstructions then wraps a copy of
 * the element in a "p:protocol" element, writes it to a temp file, and returns that file's path as
 * the argument for cana.exe.
 */
namespace com.taldaza.Wizard
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Reflection;
	using System.Diagnostics;
	using System.Windows.Forms;

	using com.taldaza;
	using com.taldaza.Common;

	using com.taldaza.Wizard.Forms;

	/// <summary>
	/// The defaults are channels 0 through 5, duration 10, rate 1000, trigger channel 2, full mode
	/// and auto start and zero on.
	/// </summary>
	public class Analog : BusinessObject
	{
		private bool _autostart = true;
		public bool AutoStart
		{
			get
			{
				return this._autostart;
			}
			set
			{
				// Assigning the current value returns early, so no change is reported. Every
				// setter below follows this same pattern.
				if (this._autostart == value)
					return;

				this._autostart = value;
				// Passes the running setter's MethodBase, found by reflection, instead of a
				// property name string.
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private bool _autozero = true;
		public bool AutoZero
		{
			get
			{
				return this._autozero;
			}
			set
			{
				if (this._autozero == value)
					return;

				this._autozero = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private string _trialid = string.Empty;
		public string TrialId
		{
			get
			{
				return this._trialid;
			}
			set
			{
				if (this._trialid == value)
					return;

				this._trialid = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private int _repeat = 1;
		public int Repeat
		{
			get
			{
				return this._repeat;
			}
			set
			{
				if (this._repeat == value)
					return;

				this._repeat = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private DORTEBEXFileAnalog _apasfileanalog = null;
		public DORTEBEXFileAnalog DORTEBEXFileAnalog
		{
			get
			{
				return this._apasfileanalog;
			}
			set
			{
				// The casts to object force a reference comparison. An equal but distinct instance
				// still counts as a change, and any == overload on the type is bypassed.
				if ((object) this._apasfileanalog == (object) value)
					return;

				this._apasfileanalog = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private int _firstchannel = 0;
		public int FirstChannel
		{
			get
			{
				return this._firstchannel;
			}
			set
			{
				if (this._firstchannel == value)
					return;

				this._firstchannel = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private int _lastchannel = 5;
		public int LastChannel
		{
			get
			{
				return this._lastchannel;
			}
			set
			{
				if (this._lastchannel == value)
					return;

				this._lastchannel = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		public int Channels
		{
			get
			{
				// Both ends are counted. For example, FirstChannel 2 and LastChannel 4 give 4 - 2
				// + 1 = 3, and the defaults give 6.
				return LastChannel - FirstChannel + 1;
			}
		}

		private double _duration = 10;
		public double Duration
		{
			get
			{
				return this._duration;
			}
			set
			{
				if (this._duration == value)
					return;

				this._duration = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private AnalogMode _mode = AnalogMode.Full;
		public AnalogMode Mode
		{
			get
			{
				return this._mode;
			}
			set
			{
				if (this._mode == value)
					return;

				this._mode = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private double _pretriggerpercentage = 0;
		public double PreTriggerPercentage
		{
			get
			{
				return this._pretriggerpercentage;
			}
			set
			{
				if (this._pretriggerpercentage == value)
					return;

				this._pretriggerpercentage = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private int _samplingrate = 1000;
		public int SamplingRate
		{
			get
			{
				return this._samplingrate;
			}
			set
			{
				if (this._samplingrate == value)
					return;

				this._samplingrate = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private int _triggerchannel = 2;
		public int TriggerChannel
		{
			get
			{
				return this._triggerchannel;
			}
			set
			{
				if (this._triggerchannel == value)
					return;

				this._triggerchannel = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}

		private double _triggervalue = 0;
		public double TriggerValue
		{
			get
			{
				return this._triggervalue;
			}
			set
			{
				if (this._triggervalue == value)
					return;

				this._triggervalue = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}


		private string _filename = string.Empty;
		public string FileName
		{
			get
			{
				return this._filename;
			}
			set
			{
				if (this._filename == value)
					return;

				this._filename = value;
				base.SetPropertyChanged(this, System.Reflection.MethodBase.GetCurrentMethod());
			}
		}



		public Analog() : base()
		{
			this.InitializeAnalog();
		}

		public Analog(XmlElement elem) : base(elem)
		{
			this.InitializeAnalog();
		}

		/// <summary>
		/// A static factory with the same effect as the XmlElement constructor.
		/// </summary>
		public static Analog Get(XmlElement elem)
		{
			return new Analog(elem);
		}

		/// <summary>
		/// Runs after the base constructor has finished, in both constructors. It sets the base's
		/// protected element name and display name.
		/// </summary>
		private void InitializeAnalog()
		{
			base._xmlElementName = "p:analog";

			base._name = "Analog";
		}

		public void LaunchAnalog()
		{
			base.Save();

			string apasinstallpath = Global.GetDORTEBEXInstallationPath();
			// The install path is joined directly to the executable name, so it must already end
			// with a directory separator.
			string apasanalog = apasinstallpath + "cana.exe";

			ProcessStartInfo psi = new ProcessStartInfo(apasanalog);
			psi.Arguments = this.CreateInstructions();
			psi.WorkingDirectory = apasinstallpath;

			Global.ProcessManager.StartAndWait(psi);
		}

		private string CreateInstructions()
		{
			// The file name is fixed, so each launch overwrites the instructions left by the
			// previous one.
			string path = System.IO.Path.GetTempPath() + "dortebex-analog-instructions.xml";
			// A null encoding makes XmlTextWriter write UTF-8 and leave the encoding out of the
			// declaration.
			XmlTextWriter writer2 = new XmlTextWriter(path, null);
			writer2.Formatting = Formatting.Indented;
			writer2.WriteStartDocument();
			writer2.WriteComment("Generated by DORTEBEX/Wizard on " + System.DateTime.Today.ToLongDateString() + " at " + System.DateTime.Now.ToLongTimeString());
			
			XmlElement element = XmlProcessor.CreateElement(base.XmlElement, "p:protocol");
			// The clone is appended instead of the original. AppendChild would otherwise move the
			// element out of its current parent.
			XmlElement element2 = (XmlElement) base.XmlElement.Clone();

			element.AppendChild(element2);

			// WriteRaw writes the formatted markup without escaping, after the declaration and the
			// comment.
			writer2.WriteRaw(XmlProcessor.FormatXml(element.OuterXml));
			writer2.Flush();
			writer2.Close();
			
			// When this app setting is true, the generated instructions file is shown in a form
			// before the program starts.
			if (Parser.ToBoolean(Global.GetAppSetting("DataCollectionShowCommunicationSettings")))
			{
				FormTemplate form = new FormTemplate(path);
				Global.ShowForm(form);
			}

            // The path is quoted so that a temp folder containing spaces stays a single argument,
            // e.g. xml="C:\Temp Dir\dortebex-analog-instructions.xml".
            return "xml=\"" + path + "\"";
		}

		protected override void LoadFromXml()
		{
			// The base loads first, so its own state is in place before the attributes here are
			// read.
			base.LoadFromXml();

			this.AutoStart = base.GetAttributeBoolean("autostart");
			this.AutoZero = base.GetAttributeBoolean("autozero");
			this.FirstChannel = base.GetAttributeInt32("firstchannel");
			this.LastChannel = base.GetAttributeInt32("lastchannel");
			this.Duration = base.GetAttributeDouble("duration");
			// Mode is parsed by enum type; a text that names no AnalogMode member keeps the mode.
			object mode = base.GetAttribute("mode", typeof(AnalogMode));
			if (mode is AnalogMode) this.Mode = (AnalogMode) mode;
			// The attribute names pretriggerpct, rate, triggerchan and triggerval differ from the
			// property names. They must match the names used in SaveToXml.
			this.PreTriggerPercentage = base.GetAttributeDouble("pretriggerpct");
			this.SamplingRate = base.GetAttributeInt32("rate");
			this.TriggerChannel = base.GetAttributeInt32("triggerchan");
			this.TriggerValue = base.GetAttributeDouble("triggerval");
			// FileName is resolved from the whole element by the file manager, not read from the
			// "value" attribute that SaveToXml writes.
			this.FileName = Global.FileManager.GetFullPath(base.XmlElement);
		}

		protected override void SaveToXml()
		{
			base.SaveToXml();

			base.SetAttribute("autostart", this.AutoStart);
			base.SetAttribute("autozero", this.AutoZero);
			base.SetAttribute("firstchannel", this.FirstChannel);
			base.SetAttribute("lastchannel", this.LastChannel);
			// Channels is written for readers of the file but never read back. LoadFromXml
			// restores only the first and last channel, and the count is derived from them.
			base.SetAttribute("channels", this.Channels);
			base.SetAttribute("duration", this.Duration);
			base.SetAttribute("mode", this.Mode);
			base.SetAttribute("pretriggerpct", this.PreTriggerPercentage);
			base.SetAttribute("rate", this.SamplingRate);
			base.SetAttribute("triggerchan", this.TriggerChannel);
			base.SetAttribute("triggerval", this.TriggerValue);
			// FileName is stored under the attribute name "value".
			base.SetAttribute("value", this.FileName);
		}
	}
}
