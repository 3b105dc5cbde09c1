/*
 * Holds an integer kernel with its size, a divisor Factor and an Offset; assigning M recomputes
 * Factor as the sum of the entries within Width by Height.
 */
namespace com.taldaza.Common
{
	/// <summary>
	/// A convolution matrix
	/// </summary>
	public class ConvolutionMatrix
	{
		private int factor = 1;
		private int offset = 0;
		private int width = 3;
		private int height = 3;
		
		public int[,] M
		{
			get { return m; }
			set { m = value; Refresh(); }
		}

		private int[,] m;

		public int Factor
		{
			get { return factor; }
			set { factor = value; } 
		}

		public int Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		public int Width
		{
			get { return width; }
		}
		public int Height
		{
			get { return height; }
		}

		public ConvolutionMatrix(int width, int height)
		{
            this.width = width;
            this.height = height;
        }

		/// <summary>
		/// Example: a 3x3 kernel of all 1s gives Factor 9; entries summing to zero give Factor 0,
		/// and an M smaller than Width by Height throws.
		/// </summary>
		private void Refresh()
		{
			 factor = 0;
			
			 for (int i = 0; i < width; i++)
			 {
				 for (int j = 0; j < height; j++)
				 {
					 factor += m[i,j];
				 }
			 }

		}
	}
}
