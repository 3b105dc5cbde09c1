/*
 * Keeps a length with its unit, converts it to other units through meters, and prints it with a
 * short unit name.
 */
using System;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
	/// <summary>
	/// A length in one of the DistanceUnits, shown with the unit's abbreviation.
	/// </summary>
	public class Distance
	{
		private float _value;
		private DistanceUnits _units;

		public Distance(float value, DistanceUnits units)
		{
			_value = value;
			_units = units;
		}

		/// <summary>
		/// The same length in other units.
		/// </summary>
		public Distance Convert(DistanceUnits units)
		{
			// Scales to meters and back in double, then casts to float: 523.4 mm to cm gives 523.4
			// × 0.001 / 0.01 = 52.34.
			return new Distance((float)(_value * MetersPer(_units) / MetersPer(units)), units);
		}

		/// <summary>
		/// For example "523.4 mm".
		/// </summary>
		public override string ToString()
		{
			// The format keeps at most two decimals and drops trailing zeros, so 3 prints as 3 and
			// 2.456 as 2.46.
			return _value.ToString("0.##") + " " + Abbreviation(_units);
		}

		private static double MetersPer(DistanceUnits units)
		{
			switch (units)
			{
				case DistanceUnits.mm:		return 0.001;
				case DistanceUnits.cm:		return 0.01;
				case DistanceUnits.km:		return 1000.0;
				case DistanceUnits.inch:	return 0.0254;
				case DistanceUnits.ft:		return 0.3048;
				case DistanceUnits.mi:		return 1609.344;
				// Meters, and any unit not listed here, count as one meter each.
				default:					return 1.0;
			}
		}

		private static string Abbreviation(DistanceUnits units)
		{
			switch (units)
			{
				case DistanceUnits.mm:		return "mm";
				case DistanceUnits.cm:		return "cm";
				case DistanceUnits.m:		return "m";
				case DistanceUnits.km:		return "km";
				case DistanceUnits.inch:	return "in";
				case DistanceUnits.ft:		return "ft";
				case DistanceUnits.mi:		return "mi";
				default:					return units.ToString();
			}
		}
	}
}
