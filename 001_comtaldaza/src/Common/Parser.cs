using System;
using System.Globalization;

namespace com.taldaza.Common
{
	/// <summary>
	/// Summary description for Parser.
	/// </summary>
	public class Parser
	{
		/// <summary>
		/// Static, so setting CurrentCulture changes parsing for every later call from any caller.
		/// </summary>
		static CultureInfo culture = CultureInfo.CurrentCulture;

		static public System.Globalization.CultureInfo CurrentCulture
		{
			get
			{
				return culture;
			}
			set
			{
				culture = value;
			}
		}

		public Parser()
		{
		}
		public static bool ToBoolean(string s)
		{
			bool tempBool = false;
			// Only FormatException is caught, so text like "yes" gives false.
			try
			{
				tempBool = Convert.ToBoolean(s);
			}
			catch (FormatException) 
			{
			}

			return tempBool;
		}
		public static DateTime ToDateTime(string s)
		{
			try
			{
				return Convert.ToDateTime(s, culture);
			
			}
			catch 
			{ // supporting US format
				// If this second parse also fails, its exception reaches the caller.
				return Convert.ToDateTime(s, new CultureInfo("en-US", false));
			}
		}
		static public float ToFloat(string s)
		{
		  return Convert.ToSingle(ToDouble(s));
		}
		static public int ToInt32(string s)
		{
			// Convert rounds half to even, so "2.5" gives 2 and "3.5" gives 4.
			return Convert.ToInt32(ToDouble(s));
		}
		static public decimal ToDecimal(string s)
		{
			return Convert.ToDecimal(ToDouble(s));
		}
		static public double ToDouble(string s)
		{
			double p;

			// Float allows no group separators, so under a German culture "1.5" fails here and the
			// en-US pass below reads it as 1.5.
			if (Double.TryParse(s, NumberStyles.Float, culture, out p))
				return p;
			if (Double.TryParse(s, NumberStyles.Any, new CultureInfo("en-US", false), out p))
				return p; // US format
			else
				return 0;
		}
		static public double[] ToDoubles(string s)
		{
			return ToDoubles(s, ";");
		}
		static public double[] ToDoubles(string s, string delimiters)
		{
			return ToDoubles(s, delimiters.ToCharArray());
		}
		static public double[] ToDoubles(string s, char[] delimiters)
		{
			// Empty tokens parse as 0, so "1;;2" gives {1, 0, 2}.
			string[] tokens = s.Split(delimiters);
			double[] doubles = new double[tokens.Length];
			for (int i = 0; i < tokens.Length; i++)
			{
				doubles[i] = ToDouble(tokens[i]);
			}
			
			return doubles;
		}

	}

}
