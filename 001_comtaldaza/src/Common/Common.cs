using Microsoft.Win32 ;
using System ;
using System.Collections.Generic ;
using System.ComponentModel ;
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.IO ;
using System.Management ;
using System.Net.Sockets ;
using System.Reflection ;
using System.Reflection.Emit ;
using System.Security.Cryptography ;
using System.Security.Permissions ;
using System.Timers ;
using System.Web.Services ;
using Color    = System.Drawing.Color ;
using WPF      = System.Windows ;

namespace com.taldaza.Common
{
#region Global Enums
///<summary>
///The Clue options.  Under Marker Based Motion Capture this represents the type of analysis that can be
///performed on the marker.
///</summary>
///<remarks>
///Displacement, Position, Velocity and Acceleration can be performed on both data channels and markers.
///<para />
///Marker Clues:<br />
///Projection Angle, Distance and Angle resuire additional markers.<br />
///<br />
///Angles and distances are currently not available for bone-based motion capture.
///</remarks>
public enum ClueParameter
{
	/// <summary>Performs Displacement triangulation</summary>
	Displacement,

	/// <summary>Performs Position triangulation</summary>
	Position,

	/// <summary>Performs Velocity triangulation</summary>
	Velocity,

	/// <summary>Performs Acceleration triangulation</summary>
	Acceleration,

	/// <summary>Performs Projection Angle Analysis (Distance, Angle and Angular Velocity for Signals, uses 2-3 markers)</summary>
	[Description("Projection Angle")]
	ProjectionAngle,

	/// <summary>Performs Distance Analysis (Angle and Angular Velocity for Markers, requires 2 Markers)</summary>
	Distance,

	/// <summary>Motion-based Angle (requires 3 Markers)</summary>
	Angle,

	/// <summary>Performs rotational velocity analysis (based on previously defined data, either via Marker-Cluster Info or Marker-Data/Vector Clues (Markers only).</summary>
	[Description("Angular Velocity")]
	AngularVelocity,

	/// <summary>Performs rotational acceleration analysis (based on previously defined data, either via Marker-Cluster Info or Marker-Data/Vector Clues (Markers only).</summary>
	[Description("Angular Acceleration")]
	AngularAcceleration,

	/// <summary>Angle of a segment, against a second segment or the reference vector.</summary>
	[Description("Segment Angle")]
	SegmentAngle,

	/// <summary>Angular velocity of a segment angle.</summary>
	[Description("Segment Angular Velocity")]
	SegmentAngularVelocity,

	/// <summary>Angular acceleration of a segment angle.</summary>
	[Description("Segment Angular Acceleration")]
	SegmentAngularAcceleration,

	/// <summary>Distance between two markers.</summary>
	[Description("Distance Between Two Points")]
	DistanceBetweenTwoPoints,

	/// <summary>Static position of a marker.</summary>
	[Description("Static Position")]
	StaticPosition,

	/// <summary>COR of a marker.</summary>
	COR
}

///<summary>
///The clustering algorithm for markers.
///</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Single:</b> Single-Linkage clustering algorithm.</description>
/// </item>
/// <item>
/// <description><b>Complete:</b> Complete-Linkage clustering algorithm</description>
/// </item>
/// <item>
/// <description><b>Average:</b> Average-Linkage clustering algorithm</description>
/// </item>
/// <item>
/// <description><b>UCLUS:</b> UCLUS clustering algorithm</description>
/// </item>
/// </list>
/// </value>
public enum Clustering
{
	///<summary>Single-Linkage clustering algorithm.</summary>
	[Description("Single-Linkage")]
	Single,

	///<summary>Complete-Linkage clustering algorithm.</summary>
	[Description("Complete-Linkage")]
	Complete,

	///<summary>Average-Linkage clustering algorithm.</summary>
	[Description("Average-Linkage")]
	Average,

	///<summary>UCLUS clustering algorithm.</summary>
	[Description("UCLUS")]
	UCLUS
}

///<summary>Defines the state of a component GroupBox.</summary>
///<remarks>A component which contains another component.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Collapsed:</b> display the component collapsed.</description>
/// </item>
/// <item>
/// <description><b>Expanded:</b> display the component expanded.</description>
/// </item>
/// </list>
/// </value>
public enum CollapseState
{
	///<summary>Display group collapsed.</summary>
	Collapsed,

	///<summary>Display group expanded.</summary>
	Expanded
}

///<summary>Algorithms for calculating color difference.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>CIE1976:</b> International Commission on Illumination 1976 difference formula.</description>
/// </item>
/// <item>
/// <description><b>CIE1994:</b> International Commission on Illumination 1994 difference formula.</description>
/// </item>
/// <item>
/// <description><b>CMC11:</b> A CMC 2:1 difference formula.</description>
/// </item>
/// <item>
/// <description><b>CMC21:</b> A CMC 1:1 difference formula.</description>
/// </item>
/// </list>
/// </value>
public enum ColorDifferenceType
{
	///<summary>International Commission on Illumination 1976 difference formula.</summary>
	[Description("CIE 1976")]
	CIE1976,

	///<summary>International Commission on Illumination 1994 difference formula.</summary>
	[Description("CIE 1994")]
	CIE1994,

	///<summary>A CMC 2:1 difference formula.</summary>
	[Description("CMC (2:1)")]
	CMC11,

	///<summary>A CMC 1:1 difference formula.</summary>
	[Description("CMC (1:1)")]
	CMC21
}

///<summary>Enums for config files</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>0:</b> Web.config.</description>
/// </item>
/// <item>
/// <description><b>1:</b> App.config.</description>
/// </item>
/// </list>
/// </value>
public enum ConfigFileType
{
	///<summary>Web.config.</summary>
	WebConfig,

	///<summary>App.config.</summary>
	AppConfig
}

///<summary>Database type</summary>
///<remarks>Determines database server</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>0:</b> Local.</description>
/// </item>
/// <item>
/// <description><b>1:</b> Online.</description>
/// </item>
/// <item>
/// <description><b>2:</b> Custom.</description>
/// </item>
/// </list>
/// </value>
public enum Database
{
	///<summary>Local.</summary>
	Local,

	///<summary>Online.</summary>
	Online,

	///<summary>Custom.</summary>
	Custom
}

///<summary>Units of distance measurement.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>1:</b> Millimeters.</description>
/// </item>
/// <item>
/// <description><b>2:</b> Centimeters.</description>
/// </item>
/// <item>
/// <description><b>3:</b> Meters.</description>
/// </item>
/// <item>
/// <description><b>4:</b> Kilometers.</description>
/// </item>
/// <item>
/// <description><b>5:</b> Inches.</description>
/// </item>
/// <item>
/// <description><b>6:</b> Feet.</description>
/// </item>
/// <item>
/// <description><b>7:</b> Miles.</description>
/// </item>
/// </list>
/// </value>
public enum DistanceUnits
{
	///<summary>Millimeters.</summary>
	[Description("Millimeters")]
	mm = 1,

	///<summary>Centimeters.</summary>
	[Description("Centimeters")]
	cm = 2,

	///<summary>Meters.</summary>
	[Description("Meters")]
	m = 3,

	///<summary>Kilometers.</summary>
	[Description("Kilometers")]
	km = 4,

	///<summary>Inches.</summary>
	[Description("Inches")]
	inch = 5,

	///<summary>Feet.</summary>
	[Description("Feet")]
	ft = 6,

	///<summary>Miles.</summary>
	[Description("Miles")]
	mi = 7
}

///<summary>Locations of the online documentation.</summary>
///<remarks>Gives the ability to select whether the documentation is available online, locally or both.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>0:</b> Automatically determined at run time based on internet connection.</description>
/// </item>
/// <item>
/// <description><b>1:</b> Local documentation.</description>
/// </item>
/// <item>
/// <description><b>2:</b> Online documentation only.</description>
/// </item>
/// </list>
/// </value>
public enum Documentation
{
	///<summary>Automated - determined at runtime.</summary>
	Automatic,

	///<summary>Local</summary>
	Local,

	///<summary>Describes an online location.</summary>
	Online
}

///<summary>How phase events are generated.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Spread:</b> Synch phase events are evenly spread across the analysis.</description>
/// </item>
/// <item>
/// <description><b>Random:</b> Synch phase events are randomly spread across the analysis.</description>
/// </item>
/// <item>
/// <description><b>Repeat:</b> Start/End phase event are repeated at every n'th frame.</description>
/// </item>
/// <item>
/// <description><b>Clue:</b> Uses indexes provided by clue motion analysis.</description>
/// </item>
/// <item>
/// <description><b>Manual:</b> Phase events are set manually.</description>
/// </item>
/// </list>
/// </value>
public enum EventSource
{
	///<summary>Evenly spread.</summary>
	[Description("Automatic - spread evenly")]
	Spread,

	///<summary>Randomly spread.</summary>
	///<remarks>Automatic - spread randomly</remarks>
	[Description("Automatic - spread randomly")]
	Random,

	///<summary>Repeated start/end phases.</summary>
	[Description("Automatic - repeat every n'th frame")]
	Repeat,

	///<summary>Uses clue events to synch phases.</summary>
	[Description("Automatic - based on clue")]
	Clue,

	///<summary>Use manual clue events.</summary>
	[Description("Manual")]
	Manual
}

///<summary>Types of phase events.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Single:</b> Provides a synch phase</description>
/// </item>
/// <item>
/// <description><b>Start:</b> Provides the start of a motion phase.</description>
/// </item>
/// <item>
/// <description><b>End:</b> Provides the end of a motion phase.</description>
/// </item>
/// </list>
/// </value>
public enum EventType
{
	///<summary>Describes a single frame phase event.</summary>
	[Description("Synch")]
	Single,

	///<summary>Describes the start of a motion phase.</summary>
	[Description("Start of phase")]
	Start,

	///<summary>Describes the end of a motion phase.</summary>
	[Description("End of phase")]
	End
}

///<summary>Types of filter algorithm.</summary>
///<remarks>Selects the filter algorithm used in data smoothing.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>DigitalFilter:</b> Uses the FFT based DigitalFilter_Butterworth algorithm.</description>
/// </item>
/// <item>
/// <description><b>CubicSpline:</b> Uses the cubic spline filter algorithm.</description>
/// </item>
/// <item>
/// <description><b>QuinticSpline:</b> Uses the quintic spline filter algorithm.</description>
/// </item>
/// </list>
/// </value>
public enum FilterAlgorithm
{
	///<summary>FFT based digital filter.</summary>
	[Description("Digital Filter")]
	DigitalFilter,

	///<summary>Cubic spline filter.</summary>
	[Description("Cubic Spline")]
	CubicSpline,

	///<summary>Quintic spline filter.</summary>
	[Description("Quintic Spline")]
	QuinticSpline
}

///<summary>Describes a Cholesky decomposition of a matrix.</summary>
public interface ICholeskyDecomposition
{
	///<summary>Solves the system for the given right hand side.</summary>
	IMatrix Solve(IMatrix rhs) ;

	///<summary>Whether the matrix is positive definite.</summary>
	bool IsPositiveDefinite
	{
		// A Cholesky factorization exists only for a symmetric positive definite matrix, so read
		// this before trusting Solve or LeftTriangularFactor.
		get ;
	}

	///<summary>Whether the matrix is symmetric.</summary>
	bool IsSymmetric
	{
		// Checked together with IsPositiveDefinite; both must hold for the factorization to
		// describe the input matrix.
		get ;
	}

	///<summary>The left triangular factor of the decomposition.</summary>
	IMatrix LeftTriangularFactor
	{
		// Lower triangular L such that L times its transpose rebuilds the input matrix when both
		// checks above are true.
		get ;
	}
}

///<summary>Checks whether a feature is licensed.</summary>
public delegate bool IsLicensedDelegate(bool log) ;

///<summary>Describes how to open a 3d file.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>0: Analysis</b> Open as Analysis.</description>
/// </item>
/// <item>
/// <description><b>1: Chart</b> Open in Charts.</description>
/// </item>
/// <item>
/// <description><b>2: Render</b> Open as a Render.</description>
/// </item>
/// </list>
/// </value>
public enum Open3dFile
{
	///<summary>Open as Analysis.</summary>
	Analysis,

	///<summary>Open in Charts</summary>
	Chart,

	///<summary>Open as a Render.</summary>
	Render
}

///<summary>Describes extreme value in a range of values.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Maximum:</b> Describes the upper limit of a range of values.</description>
/// </item>
/// <item>
/// <description><b>Minimum:</b> Describes the lower limit of a range of values.</description>
/// </item>
/// <item>
/// <description><b>LocalMaximum:</b> Describes a local peak.</description>
/// </item>
/// <item>
/// <description><b>LocalMinimum:</b> Describes a local trough.</description>
/// </item>
/// </list>
/// </value>
public enum Peak
{
	///<summary>Describes the upper limit of a range of values.</summary>
	Maximum,

	///<summary>Describes the lower limit of a range of values.</summary>
	Minimum,

	///<summary>Describes a local maximum or peak.</summary>
	LocalMaximum,

	///<summary>Describes a local minima or trough.</summary>
	LocalMinimum
}

///<summary>Describes local extreme value in a range of values.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>LocalMaxima:</b> Describes local peaks.</description>
/// </item>
/// <item>
/// <description><b>LocalMinima:</b> Describes local troughs.</description>
/// </item>
/// </list>
/// </value>
public enum Peaks
{
	///<summary>Describes local maxima or peaks.</summary>
	LocalMaxima,

	///<summary>Describes local minima or troughs.</summary>
	LocalMinima
}

///<summary>Describes predefined video aspect ratio types.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Square:</b> Describes a square pixel aspect ratio.</description>
/// </item>
/// <item>
/// <description><b>NTSC:</b> Describes a D1/DV NTSC pixel aspect ratio.</description>
/// </item>
/// <item>
/// <description><b>NTSCW:</b> Describes a D1/DV NTSC Widescreen pixel aspect ratio.</description>
/// </item>
/// <item>
/// <description><b>PAL:</b> Describes a D1/DV PAL pixel aspect ratio.</description>
/// </item>
/// <item>
/// <description><b>PALW:</b> Describes a D1/DV PAL Widescreen aspect ratio.</description>
/// </item>
/// <item>
/// <description><b>Anamorphic:</b> Describes User Defined Pixel Aspect Ratio.</description>
/// </item>
/// </list>
/// </value>
public enum PixelAspectRatioType
{
	///<summary>Square pixel aspect.</summary>
	Square,

	///<summary>D1/DV NTSC pixel aspect.</summary>
	[Description("D1/DV NTSC")]
	NTSC,

	///<summary>D1/DV NTSC Widescreen pixel aspect.</summary>
	[Description("D1/DV NTSC Widescreen")]
	NTSCW,

	///<summary>D1/DV PAL pixel aspect.</summary>
	[Description("D1/DV PAL")]
	PAL,

	///<summary>D1/DV PAL Widescreen aspect.</summary>
	[Description("D1/DV PAL Widescreen")]
	PALW,

	///<summary>User defined pixel aspect.</summary>
	Anamorphic
}

///<summary>Describes the type of force plate</summary>
///<remarks>Currently supported force plate types are Kistler or AMTI.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>None:</b> Describes no plate.</description>
/// </item>
/// <item>
/// <description><b>Kistler:</b> Describes a Kistler force plate type.</description>
/// </item>
/// <item>
/// <description><b>AMTI:</b> Describes an AMTI force plate type.</description>
/// </item>
/// </list>
/// </value>
public enum PlateType
{
	///<summary>Describes no plate.</summary>
	None,

	///<summary>Describes a Kistler force plate type.</summary>
	Kistler,

	///<summary>Describes an AMTI force plate type.</summary>
	AMTI
}

///<summary>Describes video playback state.</summary>
///<remarks>Provides interface feedback for changes in video playback.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Init:</b> Player has not yet been initialized.</description>
/// </item>
/// <item>
/// <description><b>Finished:</b> Playback has reached the end.</description>
/// </item>
/// <item>
/// <description><b>Paused:</b> Playback has been paused.</description>
/// </item>
/// <item>
/// <description><b>Playing:</b> Video is playing.</description>
/// </item>
/// <item>
/// <description><b>Stopped:</b> Video has been stopped.</description>
/// </item>
/// <item>
/// <description><b>Unknown:</b> Unknown video state.</description>
/// </item>
/// </list>
/// </value>
public enum PlayState
{
	///<summary>Player not yet initialized.</summary>
	Init,

	///<summary>Playback reached the end.</summary>
	Finished,

	///<summary>Playback is paused.</summary>
	Paused,

	///<summary>Playback is playing.</summary>
	Playing,

	///<summary>Playback is stopped.</summary>
	Stopped,

	///<summary>Unknown playback state.</summary>
	Unknown
}

///<summary>Describes the status of a motion mark.</summary>
///<remarks>Provides interface feedback for the status of an individual motion mark.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Missing (-1):</b> Marker is no longer visible in video.</description>
/// </item>
/// <item>
/// <description><b>Normal (0):</b> Marker is being tracked.</description>
/// </item>
/// <item>
/// <description><b>Estimated (1):</b> Marker position is estimated.</description>
/// </item>
/// </list>
/// </value>
public enum PointStatus
{
	///<summary>Marker is no longer visible in video.</summary>
	Missing = -1,

	///<summary>Marker is being tracked.</summary>
	Normal = 0,

	///<summary>Marker position is estimated.</summary>
	Estimated = 1
}

///<summary>Describes the trajectory type of a data point.</summary>
///<remarks>Provides interface feedback for the trajectory type.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>LocalMaximum:</b> Identifies a local maximum/peak in the trajectory.</description>
/// </item>
/// <item>
/// <description><b>LocalMinimum:</b> Identifies a local mimimum/trough in the trajectory.</description>
/// </item>
/// <item>
/// <description><b>Maximum:</b> Identifies a global maximum in the trajectory.</description>
/// </item>
/// <item>
/// <description><b>Minimum:</b> Identifies a global mimimum in the trajectory.</description>
/// </item>
/// </list>
/// </value>
public enum PointType
{
	///<summary>Declares a local maximum or peak.</summary>
	[Description("Local maximum")]
	LocalMaximum,

	///<summary>Declares a local minimum or trough.</summary>
	[Description("Local minimum")]
	LocalMinimum,

	///<summary>Declares the highest point (global maxima).</summary>
	Maximum,

	///<summary>Declares the lowest point (global minima).</summary>
	Minimum,

	///<summary>Not initialized.</summary>
	None
}

/// <summary>
/// Selects which extreme points are of interest. Its numeric values do not line up with PointType
/// or Peak: Maximum is 4 here, 2 in PointType and 0 in Peak. Map between these enums by name, never
/// by casting.
/// </summary>
public enum PointTypeInterest
{
	///<summary>Declares local maximum or minimum.</summary>
	[Description("Maximum and minimum")]
	Extremes,

	///<summary>Declares all local extremes.</summary>
	[Description("All local extremes")]
	LocalExtremes,

	///<summary>Declares the local maxima.</summary>
	[Description("All local maxima")]
	LocalMaxima,

	///<summary>Declares the local minima.</summary>
	[Description("All local minima")]
	LocalMinima,

	///<summary>Declares the highest point (global maxima).</summary>
	Maximum,

	///<summary>Declares the lowest point (global minima).</summary>
	Minimum
}

///<summary>Describes functional status of mmce.</summary>
///<remarks>Record keeping for the different mmce states.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Idle:</b> Not in use.</description>
/// </item>
/// <item>
/// <description><b>Running:</b> Running/being used.</description>
/// </item>
/// <item>
/// <description><b>Canceled:</b> The running process has been cancelled.</description>
/// </item>
/// </list>
/// </value>
public enum ProcessingState
{
	///<summary>Not running.</summary>
	Idle,

	///<summary>Is running.</summary>
	Running,

	///<summary>Process has be cancelled.</summary>
	Canceled
}

///<summary>Describes the RGB color space.</summary>
///<remarks>The color space provides and set of attributes to describe a color.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>AdobeRGB1998:</b> Describes the Adobe RGB (1998) color space.</description>
/// </item>
/// <item>
/// <description><b>AppleRGB:</b> Describes the Apple RGB color space.</description>
/// </item>
/// <item>
/// <description><b>BestRGB:</b> Describes the Best RGB color space.</description>
/// </item>
/// <item>
/// <description><b>BetaRGB:</b> Describes the Beta RGB color space.</description>
/// </item>
/// <item>
/// <description><b>BruceRGB:</b> Describes the Bruce RGB color space.</description>
/// </item>
/// <item>
/// <description><b>CIE:</b> Describes the CIE color space.</description>
/// </item>
/// <item>
/// <description><b>ColorMatch:</b> Describes the ColorMatch color space.</description>
/// </item>
/// <item>
/// <description><b>DonRGB:</b> Describes the DonRGB x color space.</description>
/// </item>
/// <item>
/// <description><b>ECI:</b> Describes the ECI color space.</description>
/// </item>
/// <item>
/// <description><b>EktaSpacePs5:</b> Describes the Ekta Space PS5 color space.</description>
/// </item>
/// <item>
/// <description><b>NTSC:</b> Describes the NTCS color space.</description>
/// </item>
/// <item>
/// <description><b>PALSECAM:</b> Describes the PAL / SECAM color space.</description>
/// </item>
/// <item>
/// <description><b>ProPhoto:</b> Describes the ProPhoto RGB color space.</description>
/// </item>
/// <item>
/// <description><b>SMTPEC:</b> Describes the SMTPE-C color space.</description>
/// </item>
/// <item>
/// <description><b>sRGB:</b> Describes the sRGB color space.</description>
/// </item>
/// <item>
/// <description><b>WideGamut:</b> Describes the WideGamut RGB color space.</description>
/// </item>
/// </list>
/// </value>
public enum RGBSpace
{
	///<summary>Yields Adobe RGB (1998) color space.</summary>
	[Description("Adobe RGB (1998)")]
	AdobeRGB1998,

	///<summary>Yields Apple RGB color space.</summary>
	[Description("Apple RGB")]
	AppleRGB,

	///<summary>Yields Best RGB color space.</summary>
	[Description("Best RGB")]
	BestRGB,

	///<summary>Yields Beta RGB color space.</summary>
	[Description("Beta RGB")]
	BetaRGB,

	///<summary>Yields Bruce RGB color space.</summary>
	[Description("Bruce RGB")]
	BruceRGB,

	///<summary>Yields CIE color space.</summary>
	[Description("CIE")]
	CIE,

	///<summary>Yields ColorMatch color space.</summary>
	[Description("ColorMatch")]
	ColorMatch,

	///<summary>Yields DonRGB4 color space.</summary>
	[Description("DonRGB4")]
	DonRGB,

	///<summary>Yields ECI color space.</summary>
	[Description("ECI")]
	ECI,

	///<summary>Yields Ekta Space PS5 color space.</summary>
	[Description("Ekta Space PS5")]
	EktaSpacePs5,

	///<summary>Yields NTCS color space.</summary>
	[Description("NTCS")]
	NTSC,

	///<summary>Yields PAL / SECAM color space.</summary>
	[Description("PAL / SECAM")]
	PALSECAM,

	///<summary>Yields ProPhoto color space.</summary>
	[Description("ProPhoto")]
	ProPhoto,

	///<summary>Yields SMTPE-C color space.</summary>
	[Description("SMTPE-C")]
	SMTPEC,

	///<summary>Yields sRGB color space.</summary>
	[Description("sRGB")]
	sRGB,

	///<summary>Yields WideGamut color space.</summary>
	[Description("WideGamut")]
	WideGamut
}

///<summary>Describes how points are displayed.</summary>
///<remarks>Allows for the selection of how points are displayed.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>None:</b> Don't display points.</description>
/// </item>
/// <item>
/// <description><b>Plain:</b> Display points in a plain color.</description>
/// </item>
/// <item>
/// <description><b>Color:</b> Display points in a user defined color.</description>
/// </item>
/// </list>
/// </value>
public enum ShowPoints
{
	///<summary>Don't show points.</summary>
	None,

	///<summary>Show points in a plain color.</summary>
	Plain,

	///<summary>Show points in user defined color.</summary>
	Color
}

///<summary>Describes which video data points should be displayed.</summary>
///<remarks>Provides interface feedback for phase-based segments and individual segments.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>None:</b> No segments.</description>
/// </item>
/// <item>
/// <description><b>Current:</b> All segments in the current phase.</description>
/// </item>
/// <item>
/// <description><b>History:</b> All segments from previous phases.</description>
/// </item>
/// <item>
/// <description><b>All:</b> All available segments.</description>
/// </item>
/// </list>
/// </value>
/// <seealso cref="ShowPoints">Selects point display mode.</seealso>
public enum ShowSegments
{
	///<summary>No segments.</summary>
	None,

	///<summary>All the segments in the current phase.</summary>
	Current,

	///<summary>All the segments in the previous phases.</summary>
	History,

	///<summary>All available segments.</summary>
	All
}

/// <summary>
/// Result of a Student t test. As a struct it is copied on assignment, so changing a copy leaves
/// the original untouched. A default instance has every number at zero and NullHypothesis false,
/// which cannot be told apart from a real result.
/// </summary>
public struct Stats
{
	/// <summary>
	/// Probability reported by the test.
	/// </summary>
	public double Probability ;
	/// <summary>
	/// Confidence level the test was run at.
	/// </summary>
	public double Confidence ;
	/// <summary>
	/// Degrees of freedom used to look up the t quantile.
	/// </summary>
	public int DegreesOfFreedom ;
	/// <summary>
	/// Outcome of the test against the null hypothesis.
	/// </summary>
	public bool NullHypothesis ;
	/// <summary>
	/// Computed t statistic, compared against StudentTQuantile.
	/// </summary>
	public double StudentT ;
	/// <summary>
	/// Critical t value for the given confidence and degrees of freedom.
	/// </summary>
	public double StudentTQuantile ;
}

///<summary>Describes the strobe background mode.</summary>
///<remarks>The strobe background is a static image that is painted across every frame of the strobe.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Automatic:</b> A processed image based on the first frame of the strobe is used as background.</description>
/// </item>
/// <item>
/// <description><b>Manual:</b> A manually selected image is used as background.</description>
/// </item>
/// <item>
/// <description><b>Video:</b> A single frame from a video file is used as background.</description>
/// </item>
/// </list>
/// </value>
public enum StrobeBackgroundMode
{
	///<summary>Background selected automatically.</summary>
	[Description("Automatic")]
	Automatic,

	///<summary>Use a reference color for background.</summary>
	[Description("Reference - Color")]
	Color,

	///<summary>Use a manual image for background.</summary>
	[Description("Reference - Image")]
	Manual,

	///<summary>Use a single video image as background.</summary>
	[Description("Reference - Video")]
	Video
}

///<summary>Describes the method by which images are blended into a strobe.</summary>
///<remarks>Two modes are provided, each providing more or less control of the way imagery is
///blended in the strobe.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Mode1:</b> The most flexible strobe blending mode providing adjustments for overwrite, contribution and opacity rates of each individual image frame as well as the blending mode.</description>
/// </item>
/// <item>
/// <description><b>Mode2:</b> A simplified strobe blending mode, useful for quick processing and providing adjustment of just overall contribution.</description>
/// </item>
/// </list>
/// </value>
public enum StrobeBlendMode
{
	///<summary>Full blending options for each frame.</summary>
	[Description("Mode 1 - Advanced")]
	Mode1,

	///<summary>Overall blending options.</summary>
	[Description("Mode 2 - Simple")]
	Mode2
}

///<summary>Describes the blending options used in the strobe blending.</summary>
///<remarks>Depending on the Strobe Mode, the Opacity and BlendingMode blending options may not be available.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Flat:</b> Sets the opacity to 100% for each image, blending in alpha so that a full alpha overwrites the background.</description>
/// </item>
/// <item>
/// <description><b>AutoGain:</b> Sets the opacity to 100% for each image, while automatically adjusting the overall contribution as each frame fades out.</description>
/// </item>
/// <item>
/// <description><b>Stack:</b> Sets the opacity to 10% for each image so that ten frames comprise the full blending strength, ideally creating a 'stack' of all images in a strobe.</description>
/// </item>
/// </list>
/// </value>
public enum StrobeBlendOptions
{
	///<summary>Opacity is fixed at 100%.</summary>
	[Description("Flattened")]
	Flat,

	///<summary>Opacity is fixed at 100%, with additional contribution controls.</summary>
	[Description("Auto Gain")]
	AutoGain,

	///<summary>Opacity is fixed at 10%.</summary>
	[Description("Stacked")]
	Stack,

	///<summary>Weight grows linearly with the event index.</summary>
	[Description("Linear")]
	Linear,

	///<summary>The last event holding the maximum is boosted.</summary>
	[Description("Maximum last index")]
	MaximumLastIndex,

	///<summary>Only the maximum events are kept.</summary>
	[Description("Maximum only")]
	MaximumOnly
}

///<summary>Describes the end of the distribution trajectory.</summary>
///<remarks>The end of the distribution can be the upper or lower end.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Lower:</b> Describes the lower end of the distribution.</description>
/// </item>
/// <item>
/// <description><b>Upper:</b> Describes the upper end of the distribution.</description>
/// </item>
/// </list>
/// </value>
public enum Tail
{
	///<summary>Lower end of tail.</summary>
	Lower,

	///<summary>Upper end of tail.</summary>
	Upper
}

///<summary>Describes the screen location of the text in video overlays.</summary>
///<remarks>Provides screen location of textual information in a video overlay.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>TopLeft:</b> Describes the top left corner of the screen.</description>
/// </item>
/// <item>
/// <description><b>TopRight:</b> Describes the top right corner of the screen.</description>
/// </item>
/// <item>
/// <description><b>BottomLeft:</b> Describes the bottom left corner of the screen.</description>
/// </item>
/// <item>
/// <description><b>BottomRight:</b> Describes the bottom right corner of the screen.</description>
/// </item>
/// </list>
/// </value>
public enum TextLocation
{
	///<summary>Top left corner.</summary>
	[Description("Top left")]
	TopLeft,
	///<summary>Top right corner.</summary>
	[Description("Top right")]
	TopRight,
	///<summary>Bottom left corner.</summary>
	[Description("Bottom left")]
	BottomLeft,
	///<summary>Bottom right corner.</summary>
	[Description("Bottom right")]
	BottomRight
}

///<summary>Describes a list of possible path bases.</summary>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Analysis:</b> Analysis folder from application data pathway.</description>
/// </item>
/// <item>
/// <description><b>Application:</b> Folder of current application executing.</description>
/// </item>
/// <item>
/// <description><b>Archives:</b> Archives folder from application data pathway.</description>
/// </item>
/// <item>
/// <description><b>Manual:</b> Manual folder from application data pathway.</description>
/// </item>
/// <item>
/// <description><b>Models:</b> Models folder from application data pathway.</description>
/// </item>
/// <item>
/// <description><b>Protocols:</b> Protocols folder from application data pathway.</description>
/// </item>
/// <item>
/// <description><b>Reports:</b> Reports folder from application data pathway.</description>
/// </item>
/// <item>
/// <description><b>Templates:</b> Templates folder from application data pathway.</description>
/// </item>
/// <item>
/// <description><b>TemporaryDirectory:</b> System Temporary Directory.</description>
/// </item>
/// <item>
/// <description><b>Timelines:</b> Timelines folder from application data pathway.</description>
/// </item>
/// </list>
/// </value>
public enum UriBase
{
	///<summary>Analysis folder from application data pathway.</summary>
	Analysis,
	///<summary>Folder of current application executing.</summary>
	Application,
	///<summary>Archives folder from application data pathway.</summary>
	Archives,
	///<summary>Manual folder from application data pathway.</summary>
	Manual,
	///<summary>Models folder from application data pathway.</summary>
	Models,
	///<summary>Protocols folder from application data pathway.</summary>
	Protocols,
	///<summary>Reports folder from application data pathway.</summary>
	Reports,
	///<summary>Templates folder from application data pathway.</summary>
	Templates,
	///<summary>System temporary directory.</summary>
	TemporaryDirectory,
	///<summary>Timelines folder from application data pathway.</summary>
	Timelines,
	///<summary>Folder of the report templates, layouts (xslt) and styles (css).</summary>
	Xslt,
	///<summary>DORTEBEX folder holding the images folder.</summary>
	dortebex,
	///<summary>The url is used as it stands.</summary>
	AbsolutePath,
	///<summary>Web address.</summary>
	Web,
	///<summary>Web directory.</summary>
	WebDirectory,
	///<summary>Web server.</summary>
	WebServer,
	///<summary>UNC directory.</summary>
	UncDirectory,
	///<summary>UNC server.</summary>
	UncServer,
	///<summary>UNC share.</summary>
	UncShare,
	///<summary>File system directory.</summary>
	FileDirectory,
	///<summary>Unknown base.</summary>
	Unknown,
	///<summary>No base.</summary>
	None
}

///<summary>Describes media processing behavior after a video capture.</summary>
///<remarks>Allows for the selection of automatic analysis after a video capture has completed.</remarks>
/// <value>
/// <list type="bullet">
/// <item>
/// <description><b>Nothing:</b> Do nothing with the capture.</description>
/// </item>
/// <item>
/// <description><b>Strobe:</b> Create a strobe of the capture using default strobe settings.</description>
/// </item>
/// <item>
/// <description><b>Play:</b> Play the captured video.</description>
/// </item>
/// </list>
/// </value>
public enum VideoCaptureNext
{
	///<summary>Does not open the capture after completion.</summary>
	[Description("Do nothing")]
	Nothing,

	///<summary>Runs the defined strobe behavior after the capture.</summary>
	[Description("Create strobe")]
	Strobe,

	///<summary>Opens the capture for review.</summary>
	[Description("Play video")]
	Play
}

/// <summary>
/// Deinterlacing choice for video frames. Unlike most enums here it has no Description attributes,
/// so any display code falls back to the member names.
/// </summary>
public enum VideoDeinterlace
{
	/// <summary>
	/// First member and therefore the default value of an unset field.
	/// </summary>
	Automatic,
	/// <summary>
	/// Keeps the even field of each interlaced frame.
	/// </summary>
	Even,
	/// <summary>
	/// Keeps the odd field of each interlaced frame.
	/// </summary>
	Odd,
	/// <summary>
	/// Frames are used as they are, with no deinterlacing.
	/// </summary>
	None
}
#endregion
}
