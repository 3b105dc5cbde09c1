/*
 * Test compares one clue's time sequence against a second clue or a fixed parameter with a Student
 * t test, using either the local maxima or the local minima of each sequence. Its alpha, type and
 * subset settings round-trip as XML attributes, and the result is computed once, in the
 * constructor, from the element's p:clue and p:param children.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml;

using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	public class Test : BusinessObject
	{
		/// <summary>
		/// Clues and parameter are set only by Calculate; with two clues _parameter stays null,
		/// with one clue it is read from p:param.
		/// </summary>
		private Clue _clue1 = null;
		private Clue _clue2 = null;
		private Parameter _parameter = null;
		/// <summary>
		/// Alpha 0.01 gives Calculate a confidence level p of 0.99.
		/// </summary>
		private double _alpha = 0.01;
		private string _type = "StudentT";
		private string _subset = "LocalMaxima";
		private com.taldaza.Common.Stats _stats;

		#region Non-browsable properties
		[Description("Clue 1"), Category("Data")]
		public Clue Clue1
		{
			get { return _clue1; }
		}

		[Description("Clue 2"), Category("Data")]
		public Clue Clue2
		{
			get { return _clue2; }
		}

		[Description("Parameter"), Category("Data")]
		public Parameter Parameter
		{
			get { return _parameter; }
		}
		#endregion

		#region Browsable properties

		#region Category: Statistics

		[Description("Alpha"), Category("Statistics")]
		public double Alpha
		{
			set
			{
				if (_alpha == value) return;
				_alpha = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _alpha; 
			}
		}

		[Description("Type"), Category("Statistics")]
		public string Type
		{
			set
			{
				if (_type == value) return;
				_type = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _type; 
			}
		}

		[Description("Subset"), Category("Statistics")]
		public string SubSet
		{
			set
			{
				if (_subset == value) return;
				_subset = value;
				SetPropertyChanged(this, MethodInfo.GetCurrentMethod());			
			}
			get
			{
				return _subset; 
			}
		}

		[Description("Stats"), Category("Statistics")]
		public Stats Stats
		{
			get
			{
				return _stats; 
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Stats are computed only here, so later changes to Alpha, Type or SubSet leave Stats as
		/// it was.
		/// </summary>
		public Test(XmlElement elem) : base(elem)
		{
			InitializeTest();
			Calculate();
		}

		private void InitializeTest()
		{
			_xmlElementName = "p:test";
			_name = "Test";
		}

		private void Calculate()
		{
			// Returns early, leaving Stats null, when there is no element or for any type but
			// StudentT.
			if (XmlElement == null)
				return;

			if (Type != "StudentT")
				return;

			double p = 1 - _alpha;
			XmlElement elem = XmlProcessor.SelectSingleElement(XmlElement, "child::p:clue");

			if (elem == null) return;
			_clue1 = Clue.Get(elem);

			// A second p:clue makes this a two-sample test; otherwise the first p:param child
			// supplies a single value to test against.
			XmlElement elemClue2 = XmlProcessor.SelectSingleElement(XmlElement, "child::p:clue[position()=2]");
			if (elemClue2 != null)
			{
				_clue2 = Clue.Get(elemClue2);
			}
			else
			{
				XmlElement elemParam = XmlProcessor.SelectSingleElement(XmlElement, "child::p:param");
				_parameter = Parameter.GetParameter(elemParam);
			}

			if (_clue1 == null)
				throw new ApplicationException("Clue 1 in Test is not available");

			if (_clue2 == null && _parameter == null)
				throw new ApplicationException("Clue 2 / Parameter in Test is not available");

			// Before the analysis's 3-D file is chosen its kinematics hold no frames to test.
			if (_clue1.Kinematics.FrameCount == 0)
				return;

			if (_clue2 != null)
			{
				float[] set1;
				float[] set2;

				// Any subset other than LocalMaxima, not only LocalMinima, takes the minima.
				if (_subset == "LocalMaxima")
				{
					set1 = Statistics.LocalMaxima(_clue1.GetTimeSequenceSI());
					set2 = Statistics.LocalMaxima(_clue2.GetTimeSequenceSI());
				}
				else
				{
					set1 = Statistics.LocalMinima(_clue1.GetTimeSequenceSI());
					set2 = Statistics.LocalMinima(_clue2.GetTimeSequenceSI());
				}

				_stats = Statistics.StudentT(set1, set2, p);
			}
			else
			{
				double val = _parameter.Value;
				float[] set1;
				if (_subset == "LocalMaxima")
				{
					set1 = Statistics.LocalMaxima(_clue1.GetTimeSequenceSI());
				}
				else
				{
					set1 = Statistics.LocalMinima(_clue1.GetTimeSequenceSI());
				}

				_stats = Statistics.StudentT(set1, val, p);
			}
		}

		protected override void LoadFromXml()
		{
			base.LoadFromXml();
			// Fields are written directly, bypassing the setters, so loading raises no change
			// notices.
			_alpha = Parser.ToDouble(GetAttribute("alpha"));
			_type = GetAttribute("type");
			_subset = GetAttribute("subset");
		}

		protected override void SaveToXml()
		{
			base.SaveToXml();
			SetAttribute("alpha", Alpha);
			SetAttribute("type", Type);
			SetAttribute("subset", SubSet);
		}

		public override string ToString()
		{
			// Gives e.g. Test 7 for an Id of 7.
			return "Test " + Id;
		}
	}
}
