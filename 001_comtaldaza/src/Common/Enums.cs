/*
 * Declares enumerations shared across the namespace; some fix their integer values explicitly, and
 * two attach a Description attribute with display text for their combined member.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace com.taldaza.Common
{
  //------------------------------------------------
  public enum BlendMode 
  { 
    /// <summary>
    /// With no explicit values, members are numbered from 0 in declaration order (Distance is 0,
    /// Multiply is 6), so inserting or reordering members changes stored values.
    /// </summary>
    Distance,
    Maximum,
    Minimum,
    Motion, 
    Normal, 
    Subtract,
    Multiply
  }

  //------------------------------------------------
  public enum Channel 
  { 
    /// <summary>
    /// Implicit numbering gives Blue 0, Green 1, Red 2, Alpha 3 and All 4.
    /// </summary>
    Blue, 
    Green, 
    Red, 
    Alpha, 
    
    [Description("All channels")]
    All 
  }

	//------------------------------------------------
	public enum AnalogMode
	{
		AD	= 0,
		COP	= 1,
		File= 2,
		Full= 3,
		Review= 4
	}

	//------------------------------------------------
  public enum ClueMode
	{
      Point		= 0,
      Segment	= 1,
      Segments  = 2,
      PointToPoint	= 3,
      PointToSegment	= 4,
      TwoSegmentToTwoSegment	= 5
	}

	//------------------------------------------------
  public enum ClueComponent
	{
      X         = 0,
      Y         = 1,
      Z         = 2,
      
      [Description("3D")]  
      All   = 3,
      Magnitude = 4,
      Vectors   = 5
  }

	//------------------------------------------------
	public enum Action
	{
		Clear		= 0,
		Add			= 1,
		Remove		= 2,
		Other		= 3		
	}
}
