using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.taldaza.Drawing
{
	/// <summary>
	/// The program's plot control: scpl's Windows plot surface. Its axes are null until the first
	/// plot is added (and again after Clear); each Add widens the axes it is added against, and
	/// what was added shows after Refresh. Padding is the space in pixels around the plot.
	/// </summary>
	public class Chart : scpl.Windows.PlotSurface2D
	{
		public Chart()
		{
		}
	}
}
