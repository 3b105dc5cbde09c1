/*
 * Loads still images and single video frames as 32bppArgb bitmaps and combines them pixel by pixel
 * into blends, overlays, temporal medians and filtered frames. Most methods lock the bitmap data
 * and walk it with raw byte pointers four bytes at a time in B, G, R, A memory order, skipping the
 * row padding after each row. The alpha byte often carries a per-pixel difference or motion weight
 * rather than plain transparency. SetAlphaChannel, FractionToAlpha and the Distance and Motion
 * blends write such a weight, and the Normal blend, CreateOverlay, Convolve and Deinterlace later
 * read it to decide how strongly to mix. CreateTemporalMedian reads the static Size, so Size must
 * be set to the frames' dimensions before that call.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using com.taldaza.Wizard;

namespace com.taldaza.Common
{
	public class BitmapProcessor
	{
        /// <summary>
        /// Each pointer walk steps this many bytes per pixel, whatever the bitmap's actual format,
        /// so these methods expect four-byte pixels. Every strideDiff below is the stride minus
        /// width times this value: the bytes skipped at the end of each row.
        /// </summary>
        private static int bytesperpixel = 4;

        /// <summary>
        /// Shared dimensions that CreateTemporalMedian uses to size its buffers and bound its
        /// loops. They are not checked against the frames it reads.
        /// </summary>
        private static Size _size;
        private static int _threshold;
        /// <summary>
        /// Lower and upper bounds of the FractionToAlpha ramp. A normalised difference at or below
        /// t1 gives alpha 0, and one at or above t2 gives 255.
        /// </summary>
        private static float t1 = 0.2f;
        private static float t2 = 0.6f;
        
        public static Size Size
        {
            set { _size = value; }
            get { return _size; }
        }

        public static int Threshold
        {
            set { _threshold = value; }
            get { return _threshold; }
        }

		public BitmapProcessor() {}

		/// <summary>
		/// Disposes a non-null image. Setting the parameter to null clears only the local copy, so
		/// callers still hold a reference to the disposed object and must not use it.
		/// </summary>
		public static void Destroy(Image image)
		{
			if (null == image) return;
			image.Dispose();
			image = null;
		}

        /// <summary>
        /// Chooses the loader from the file type. A supported image is opened directly, and a
        /// supported video yields one frame from VideoProcessor.
        /// </summary>
        public static Bitmap FromFile(string filename)
        {
            Bitmap bitmap = null;
            if (FileManager.IsSupportedImageType(filename))
            {
                bitmap = new Bitmap(filename);
            }
            if (FileManager.IsSupportedVideoType(filename))
            {
                VideoProcessor vp = new VideoProcessor();
                bitmap = vp.GetFrame(filename);
            }
            // Frames and pictures are converted so that the blend methods, which require 32bppArgb,
            // can use them; a file that is neither stays null.
            return ConvertPixelFormat(bitmap, PixelFormat.Format32bppArgb);
        }

        #region Create
        /// <summary>
        /// Builds a placeholder bitmap of the given size: a rectangle outline in the system
        /// inactive-border colour and the label drawn at (2,2). The two-argument Bitmap constructor
        /// creates 32bppArgb, so the placeholder can go straight into the blend methods.
        /// </summary>
        public static Bitmap Create(Size size)
        {
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            Pen p = new Pen(System.Drawing.SystemColors.InactiveBorder);
            g.DrawRectangle(p, 0, 0, size.Width, size.Height);
            p.Dispose();
            Brush b = new SolidBrush(Color.Black);
            Font f = new Font("System", 9.0f);
            g.DrawString("Video N/A", f, b, 2, 2);
            b.Dispose();
            return bitmap;
        }
        #endregion

        #region FromFile
        /// <summary>
        /// Unlike the one-argument overload, this opens any file GDI+ can read, with no type check,
        /// and converts it to the requested format.
        /// </summary>
        public static Bitmap FromFile(string filename, PixelFormat format)
        {
            return ConvertPixelFormat(new Bitmap(filename), format);
        }
        #endregion
        
        #region ConvertPixelFormat
        /// <summary>
        /// Ownership rule: when a conversion is drawn, the input is disposed and a new bitmap is
        /// returned, so callers should keep only the returned reference. A null input gives null.
        /// </summary>
        public static Bitmap ConvertPixelFormat(Bitmap bitmap, PixelFormat format)
        {
            if (null == bitmap) return null;

            // Already in the target format: the same object comes back and nothing is copied.
            if (bitmap.PixelFormat.Equals(format)) return bitmap;
            // 32bppRgb to 32bppArgb is copied byte for byte instead of drawn, so the stored fourth
            // byte becomes alpha. On this path the input is not disposed.
            if (format.Equals(PixelFormat.Format32bppArgb) & bitmap.PixelFormat.Equals(PixelFormat.Format32bppRgb))
            {
                return RecoverAlphaChannel(bitmap);
            }
            // Every other conversion redraws the image unscaled onto a new bitmap of the target
            // format.
            Bitmap s = new Bitmap(bitmap.Width, bitmap.Height, format);
            Graphics g = Graphics.FromImage(s);
            g.DrawImageUnscaled(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            Destroy(bitmap);
            return s;
        }
        #endregion

        #region FromBits
        public static Bitmap FromBits(System.Drawing.Size size, IntPtr pointer)
        {
            // The pixel data starts 40 bytes past the pointer. Rows are read as unpadded 24 bpp,
            // width * 3 bytes each, bottom row first, and copied into the bitmap's own rows.
            Bitmap bm = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            BitmapData data = bm.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte[] row = new byte[size.Width * 3];
            for (int y = 0; y < size.Height; y++)
            {
                // Source rows are read in reverse order. With a height of 4, output row 0 reads
                // source row 3 at offset 40 + 3 * width * 3.
                System.Runtime.InteropServices.Marshal.Copy(new IntPtr(pointer.ToInt64() + 40 + (long)(size.Height - 1 - y) * row.Length), row, 0, row.Length);
                // The destination offset uses data.Stride, which GDI+ pads to a multiple of four
                // bytes. With a width of 5, 15 bytes go into each 16-byte row.
                System.Runtime.InteropServices.Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row.Length);
            }
            bm.UnlockBits(data);
            return bm;
        }
        #endregion

        #region RecoverAlphaChannel	
		/// <summary>
		/// Throws ArgumentException unless the source is 32bppRgb. All four bytes of each pixel are
		/// copied into a new 32bppArgb bitmap, so whatever the source holds in its fourth byte
		/// becomes the alpha. The source stays locked only for the duration of the copy and is
		/// neither modified nor disposed.
		/// </summary>
		public unsafe static Bitmap RecoverAlphaChannel(Bitmap bmSource) 
		{
            if (bmSource.PixelFormat.Equals(PixelFormat.Format32bppRgb) == false)
            {
                throw new System.ArgumentException("Supplied bitmap is not 32bppRgb");
            }

            int w = bmSource.Width;
            int h = bmSource.Height;

            Bitmap bm = new Bitmap(w,h,PixelFormat.Format32bppArgb);

            Rectangle rm = new Rectangle(0,0,w,h);

            BitmapData bd = bm.LockBits(rm, ImageLockMode.ReadWrite, bm.PixelFormat);
            BitmapData bs = bmSource.LockBits(rm, ImageLockMode.ReadOnly, bmSource.PixelFormat);

            IntPtr pd = bd.Scan0;
            IntPtr ps = bs.Scan0;

            // One strideDiff serves both pointers. Both bitmaps have the same width and four bytes
            // per pixel, so their rows have the same padding.
            int strideDiff = bd.Stride - bm.Width * bytesperpixel;

            byte* dP = (byte*)pd.ToPointer();
            byte* sP = (byte*)ps.ToPointer();

			for (int y = 0; y < h; y++) 
			{
				for (int x = 0; x < w; x++) 
				{
					for (int n = 0; n < 4; n++) 
					{
						dP[n] = sP[n];
					}
					dP += bytesperpixel;
					sP += bytesperpixel;
				}
				dP += strideDiff;
				sP += strideDiff;
			}
			bm.UnlockBits(bd);
			bmSource.UnlockBits(bs);
            return bm;
		}
        #endregion

        #region SetAlphaChannel
		/// <summary>
		/// Writes only byte 3 of each pixel, which is alpha in B, G, R, A order, and leaves the
		/// colour untouched. The format is not checked, so the bitmap must have four-byte pixels.
		/// </summary>
		public unsafe static void SetAlphaChannel(Bitmap bm, byte alpha)
		{
            int w = bm.Width;
            int h = bm.Height;
            Rectangle rm = new Rectangle(0,0,w,h);
            BitmapData bd = bm.LockBits(rm, ImageLockMode.ReadWrite, bm.PixelFormat);

            IntPtr pd = bd.Scan0;			
            int strideDiff = bd.Stride - bm.Width * bytesperpixel;
			byte* dP = (byte*)pd.ToPointer();
			for (int y = 0; y < h; y++) 
			{
				for (int x = 0; x < w; x++)
				{
					*(dP+3) = alpha;
					dP+=bytesperpixel;
				}
				dP+=strideDiff;
			}
			bm.UnlockBits(bd);
		}
        #endregion

        #region SetAlphaChannel
		/// <summary>
		/// Works in two passes. The first pass stores each pixel's Lab difference between bitmap
		/// and reference and tracks the largest. The second pass writes each difference divided by
		/// that maximum through FractionToAlpha into bitmap's alpha. The alpha therefore marks
		/// change relative to the most-changed pixel. Dimensions come from the reference, so both
		/// bitmaps must be the same size with four-byte pixels.
		/// </summary>
		public unsafe static void SetAlphaChannel(Bitmap bitmap, Bitmap bmReference)
		{
			int w = bmReference.Width;
			int h = bmReference.Height;

            Rectangle rm = new Rectangle(0,0,w,h);

            BitmapData bd = bitmap.LockBits(rm, ImageLockMode.ReadWrite, bitmap.PixelFormat);
            BitmapData bs = bmReference.LockBits(rm,  ImageLockMode.ReadOnly, bmReference.PixelFormat);

            IntPtr pd = bd.Scan0;
            IntPtr ps = bs.Scan0;

            int strideDiff = bd.Stride - bitmap.Width * bytesperpixel;

            // The differences are buffered because the maximum used to normalise them is known
            // only after the whole image has been scanned.
            float[,] delta = new float[w,h];

            byte* dP = (byte*)pd.ToPointer();
            byte* sP = (byte*)ps.ToPointer();

            // Starts at 0. Since differences are non-negative, max ends as the largest one.
            float max = 0;
            for (int y = 0; y < h; y++) 
			{
				for (int x = 0; x < w; x++) 
				{
                    // Colour is read at offsets +2, +1, +0 because 32-bit pixels sit in memory as
                    // B, G, R, A.
                    ColorLab c1 = ColorLab.FromRGB(*(dP+2),*(dP+1),*dP);
                    ColorLab c2 = ColorLab.FromRGB(*(sP+2),*(sP+1),*sP);
                    delta[x,y] = c1.Difference(c2);
                    max = Math.Max(max,delta[x,y]);
					dP += bytesperpixel;
					sP += bytesperpixel;
				}
				dP += strideDiff;
				sP += strideDiff;
			}

            // Rewinds the destination pointer for the second pass. The reference pointer is not
            // needed again.
            dP = (byte*)pd.ToPointer();
			for (int y = 0; y < h; y++) 
			{
				// Example: a difference of 30 with a maximum of 60 gives 0.5, which
				// FractionToAlpha maps to (0.5 - 0.2) / 0.4 * 255 = 191.
				for (int x = 0; x < w; x++) 
				{
                    *(dP+3) = FractionToAlpha((delta[x,y]/max));
					dP += bytesperpixel;
				}
				dP += strideDiff;
			}
			bitmap.UnlockBits(bd);
			bmReference.UnlockBits(bs);
		}
        #endregion

        #region FractionToAlpha
        public static Byte FractionToAlpha(float difference)
        {
            // Inputs must be fractions. Anything below 0 or above 1 throws
            // ArgumentOutOfRangeException.
            if ((difference < 0) | (difference > 1)) throw new ArgumentOutOfRangeException("Luminance difference");
            if (difference <= t1) return (Byte) (0);
            if (difference >= t2) return (Byte) (255);

            // Linear ramp between the two thresholds, 0.2 and 0.6: a difference of 0.4 gives
            // 0.5*255, which truncates to 127.
            return (Byte) ((difference - t1)/(t2-t1)*255);
        }
        #endregion

        /// <summary>
        /// Keeps the source size and uses the default JPEG quality of 75.
        /// </summary>
        public static void SaveAs (Image source, string destination)
        {
            SaveAs(source, destination, source.Size);
        }

        #region Save as 'jpg'
        /// <summary>
        /// Always encodes as JPEG, whatever extension the destination has. The image first goes
        /// through Scale, so even a save at the original size encodes a new 32bppArgb copy, which
        /// is disposed after saving. The quality is passed as a long because the Encoder.Quality
        /// parameter expects one.
        /// </summary>
        public static void SaveAs (Image source, string destination, Size size, int quality)
        {
            Bitmap destinationImage = BitmapProcessor.Scale(source, size);

            ImageCodecInfo info  = GetEncoderInfo("image/jpeg");
            System.Drawing.Imaging.Encoder myEncoder = 
                System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters encoderParameters = 
                new EncoderParameters(1);
            EncoderParameter encoderParameter = 
                new EncoderParameter(myEncoder, (long)quality);
            encoderParameters.Param[0] = encoderParameter;
            destinationImage.Save(destination, info, encoderParameters);
            destinationImage.Dispose();
        }

        /// <summary>
        /// Uses quality 75.
        /// </summary>
        public static void SaveAs (Image source, string destination, Size size)
        {
            SaveAs(source, destination, size, 75);
        }
        
        /// <summary>
        /// Linear search over the installed encoders. It returns the first one whose MIME type
        /// matches exactly, or null if none does.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int i;
            ImageCodecInfo[] ici;

            ici = ImageCodecInfo.GetImageEncoders();
            for (i = 0; i < ici.Length; i++)
            {
                if (ici[i].MimeType == mimeType)
                    return ici[i];
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Defaults to 32bppArgb so the result can be passed to the blend methods.
        /// </summary>
        public static Bitmap Scale (Image source, Size size)
        {
            return Scale(source, size, PixelFormat.Format32bppArgb);
        }

        #region Scale
        /// <summary>
        /// Stretches the whole source onto the whole target with bicubic interpolation. The aspect
        /// ratio is not kept: 640x480 scaled to 100x100 is squeezed horizontally. The source is
        /// left unchanged.
        /// </summary>
        public static Bitmap Scale (Image source, System.Drawing.Size size, PixelFormat format)
        {
            int sourceX = 0;
            int sourceY = 0;
            int sourceWidth = source.Width;
            int sourceHeight = source.Height;
    
            int destX = 0;
            int destY = 0;

            Bitmap result = new Bitmap(size.Width, size.Height, format);
            Graphics g = Graphics.FromImage(result);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Draw the specified section of the source bitmap to the new one
            g.DrawImage(source, 
                new RectangleF(destX, destY, size.Width, size.Height), 
                new RectangleF(sourceX,sourceY, sourceWidth, sourceHeight), 
                GraphicsUnit.Pixel);
            g.Dispose();

            return result;
        }
        #endregion

        #region AddText
        /// <summary>
        /// Draws the caption onto bm in place, black at (4,4) and then white at (3,3). This gives
        /// white text with a one-pixel dark shadow down and to the right. Text wraps within the
        /// width minus 8 pixels and is clipped to a 100-pixel-tall box.
        /// </summary>
        public static void AddText(Bitmap bm, string s)
        {
            Graphics g = Graphics.FromImage(bm);
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            Font f = new Font("Times", 12.0f, FontStyle.Italic);
            StringFormat sf = new StringFormat();
            SolidBrush sb;
            Rectangle r;
   
            sb = new SolidBrush(Color.Black);
            r = new Rectangle(4, 4, bm.Width - 8, 100);
            g.DrawString(s, f, sb, r, sf);
            sb = new SolidBrush(Color.White);
            r = new Rectangle(3, 3, bm.Width - 8, 100);
            g.DrawString(s, f, sb, r, sf);
            g.Dispose();
        }
        #endregion

		#region ConvertBitmapToLab
		/// <summary>
		/// Returns an array indexed [x, y] with one Lab colour per pixel. It reads B, G, R at
		/// offsets 0, 1, 2 and ignores alpha, and it assumes four-byte pixels.
		/// </summary>
		public static unsafe ColorLab[,] ConvertBitmapToLab(Bitmap bitmap)
		{
			ColorLab[,] lab = new ColorLab[bitmap.Width,bitmap.Height];
			BitmapData bd = bitmap.LockBits(new Rectangle(0,0,bitmap.Width,bitmap.Height), ImageLockMode.ReadOnly,bitmap.PixelFormat);
			IntPtr p = bd.Scan0;
			int stride = bd.Stride;
			int strideDiff = stride - bitmap.Width * bytesperpixel;
			byte* bP = (byte*)p.ToPointer();
			for (int y = 0; y < bitmap.Height; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					lab[x,y] = ColorLab.FromRGB(*(bP+2),*(bP+1),*bP);
					bP += bytesperpixel;
				}
				bP += strideDiff;
			}
			bitmap.UnlockBits(bd);
			return lab;
		}
        #endregion

        #region ConvertLabToBitmap
        /// <summary>
        /// Inverse of ConvertBitmapToLab. The array's first dimension becomes the width, and every
        /// pixel is written fully opaque.
        /// </summary>
        public static unsafe Bitmap ConvertLabToBitmap(ColorLab[,] lab)
        {
            int w = lab.GetLength(0);
            int h = lab.GetLength(1);
            Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            BitmapData bd = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, b.PixelFormat);
            IntPtr p = bd.Scan0;
            int stride = bd.Stride;
            int strideDiff = stride - b.Width * bytesperpixel;
            byte* bP = (byte*)p.ToPointer();
            for (int y = 0; y < b.Height; y++)
            {
                for (int x = 0; x < b.Width; x++)
                {
                    Color c = lab[x, y].ToRGB();
                    *(bP + 0) = c.B;
                    *(bP + 1) = c.G;
                    *(bP + 2) = c.R;
                    *(bP + 3) = 255;
                    bP += bytesperpixel;
                }
                bP += strideDiff;
            }
            b.UnlockBits(bd);
            return b;
        }
        #endregion

        #region ConvertPixelsToBitmap
        /// <summary>
        /// Renders one chosen layer of a layered pixel grid as an opaque 32bppArgb bitmap. The
        /// layer index must exist in every pixel's array.
        /// </summary>
        public static unsafe System.Drawing.Bitmap ConvertPixelsToBitmap(Pixel[,][] pixels, int layer)
        {
            int width = pixels.GetLength(0);
            int height = pixels.GetLength(1);
            Bitmap result = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bd = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, result.PixelFormat);
            IntPtr p = bd.Scan0;
            int stride = bd.Stride;
            int strideDiff = stride - result.Width * bytesperpixel;
            byte* bP = (byte*)p.ToPointer();
            for (int y = 0; y < result.Height; y++)
            {
                for (int x = 0; x < result.Width; x++)
                {
                    Color c = pixels[x, y][layer].Color;
                    *(bP + 0) = c.B;
                    *(bP + 1) = c.G;
                    *(bP + 2) = c.R;
                    *(bP + 3) = 255;
                    bP += bytesperpixel;
                }
                bP += strideDiff;
            }
            result.UnlockBits(bd);
            return result;
        }
        #endregion

        /// <summary>
        /// For each pixel, sums the Lab components of its layers weighted by each layer's Alpha.
        /// The sums are not divided by the total weight, so the weights need to add up to 1 for an
        /// ordinary colour. Example: L 40 at weight 0.25 and L 80 at weight 0.75 give L 70. The
        /// layer count comes from pixels[0,0], so every pixel needs at least that many layers.
        /// </summary>
        public static unsafe Bitmap Blend(Pixel[,][] pixels)
        {
            int w = pixels.GetLength(0);
            int h = pixels.GetLength(1);
            
            int layers = pixels[0, 0].Length;
            
            Bitmap bm = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            
            Rectangle rm = new Rectangle(0, 0, bm.Width, bm.Height);
            
            PixelFormat pf = bm.PixelFormat;
            
            BitmapData bd = bm.LockBits(rm, ImageLockMode.ReadWrite, pf);
            
            IntPtr pd = bd.Scan0;
            
            int strideDiff = bd.Stride - bm.Width * bytesperpixel;
            
            byte* dP = (byte*)pd.ToPointer();
            
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    float l = 0; float a = 0; float b = 0; float v = 0;
                    for (int j = 0; j < layers; j++)
                    {
                        Pixel p = pixels[x, y][j];
                        ColorLab cl = p.ColorLab;
                        float k = p.Alpha;
                        l += cl.L * k;
                        a += cl.A * k;
                        b += cl.B * k;
                        v += p.Value;
                    }
                    Color c = ColorConverter.LabToRGB(l, a, b);
                    *(dP + 0) = c.B;
                    *(dP + 1) = c.G;
                    *(dP + 2) = c.R;
                    *(dP + 3) = 255;
                    dP += bytesperpixel;
                }
                dP += strideDiff;
            }
            bm.UnlockBits(bd);
            bd = null;
            return bm;
        }

        #region Blend
        /// <summary>
        /// Folds a list of file names: the first file is the running result, and each later file is
        /// blended into it in order. After each step the overlay and the previous result are
        /// disposed. An empty list returns null. All files must load to the same size, or Blend
        /// throws.
        /// </summary>
        public static Bitmap Blend(ArrayList list, BlendMode mode)
		{
			if (list.Count == 0) return null;

			Bitmap result = FromFile((string) list[0]);

			for (int i = 1; i < list.Count; i++)
			{
                Bitmap overlay = FromFile((string) list[i]);
                Bitmap previous = result;
                
                result = Blend(result, overlay, mode);
                Destroy(overlay);
                Destroy(previous);
			}
			return result;
        }

        /// <summary>
        /// Applies the blend to all channels.
        /// </summary>
        public static Bitmap Blend(Bitmap bm1, Bitmap bm2, BlendMode blendmode)
        {
            return Blend(bm1, bm2, blendmode, Channel.All );   
        }
        #endregion

        #region Blend
        /// <summary>
        /// Both inputs must be 32bppArgb and the same size, or ApplicationException is thrown. The
        /// result is always a new bitmap, and the inputs are only read.
        /// </summary>
        public static unsafe Bitmap Blend (Bitmap bm1, Bitmap bm2, BlendMode blendmode, Channel channel)
        {
            PixelFormat pixelFormat = PixelFormat.Format32bppArgb;
            if (bm1.PixelFormat != pixelFormat) throw new System.ApplicationException("PixelFormat is not Format32bppArgb");
            if (bm2.PixelFormat != pixelFormat) throw new System.ApplicationException("PixelFormat is not Format32bppArgb");
            if ((bm1.Width != bm2.Width) | (bm1.Height != bm2.Height))
            {   throw new System.ApplicationException("Bitmaps do not have same dimensions");         }
            
            int width = bm1.Width;
            int height = bm1.Height;
            
            Rectangle rm = new Rectangle(0, 0, width, height);

            Bitmap bm = new Bitmap(width, height, pixelFormat);
            BitmapData bd = bm.LockBits(rm, ImageLockMode.ReadWrite, pixelFormat);
            BitmapData bs1 = bm1.LockBits(rm, ImageLockMode.ReadOnly, pixelFormat);
            BitmapData bs2 = bm2.LockBits(rm, ImageLockMode.ReadOnly, pixelFormat);
            
            IntPtr pd = bd.Scan0;
            IntPtr ps1 = bs1.Scan0;
            IntPtr ps2 = bs2.Scan0;
            
            int strideDiff = bd.Stride - bm.Width * bytesperpixel;           
            
            byte* dP = (byte*)pd.ToPointer();
            byte* s1P = (byte*)ps1.ToPointer();
            byte* s2P = (byte*)ps2.ToPointer();

            for (int y = 0; y < height; y++)
            {
                // The destination and both source pointers advance together in the loop header, so
                // every case reads and writes the same pixel position.
                for (int x = 0; x < width; x++, dP+=bytesperpixel, s1P+=bytesperpixel, s2P+=bytesperpixel)
                {
                    if (channel == Channel.All)
                    {
                        switch (blendmode)
                        {
                            // Maximum and Minimum compare each of the four bytes on its own, alpha
                            // included, so the result can mix channels from both pixels.
                            case BlendMode.Maximum:
                                for (int i = 0; i < 4; i++)
                                {
                                    dP[i] = System.Math.Max(s1P[i],s2P[i]);
                                }
                                break;
                            case BlendMode.Minimum:
                                for (int i = 0; i < 4; i++)
                                {
                                    dP[i] = System.Math.Min(s1P[i],s2P[i]);
                                }
                                break;
                            // Distance and Motion keep bm1's colour. They store in alpha a weight
                            // that ColorManager derives from the R, G, B of both pixels.
                            case BlendMode.Distance :
                            case BlendMode.Motion :
                                for (int i = 0; i < 3; i++)
                                {
                                    dP[i] = s1P[i]; 
                                }
                                *(dP+3) = ColorManager.GetLuminanceDifferenceToAlpha(*(s1P+2),*(s1P+1),*s1P,*(s2P+2),*(s2P+1),*s2P);
                                break;
                            // Composites bm2 over bm1 using bm2's alpha, dividing by 256 through
                            // the shift. With s1 = 100, s2 = 200 and alpha 128, the result is 100
                            // + (128 * 100 >> 8) = 150. With s1 = 200 and s2 = 100, the negative
                            // product shifts to -50, giving 150. The output is opaque.
                            case BlendMode.Normal :
                                for (int i = 0; i < 3; i++)
                                {
                                    dP[i] =  (byte) (s1P[i] + (((*(s2P+3))*(s2P[i] - s1P[i])) >> 8));
                                }
                                *(dP+3) = 0xff;
                                break;
                            case BlendMode.Multiply :
                                // The colours of bm1; the alphas (motion) multiplied, so motion
                                // stays only where both show it.
                                for (int i = 0; i < 3; i++)
                                {
                                    dP[i] = s1P[i];
                                }
                                *(dP+3) = (byte) ((*(s1P+3)) * (*(s2P+3)) / 255);
                                break;
                            // Per-channel difference clamped at zero: 50 - 80 gives 0. The output
                            // is opaque.
                            case BlendMode.Subtract :
                                for (int i = 0; i < 3; i++)
                                {
                                    dP[i] = (byte) System.Math.Max(0, s1P[i] - s2P[i]);
                                }
                                *(dP+3) = 0xff;
                                break;
                        }
                    }
                }
                dP += strideDiff;
                s1P += strideDiff;
                s2P += strideDiff;
            }
            bm.UnlockBits(bd);
            bm1.UnlockBits(bs1);
            bm2.UnlockBits(bs2);
            return bm;
        }
        #endregion

        #region BlendStrobe
        /// <summary>
        /// Works like the Normal blend, except that the mixing weight is not read from bm2's alpha.
        /// It is computed per pixel from the difference between bm2 and bm3. bm2's colours
        /// therefore show over bm1 where bm2 and bm3 differ. All three inputs must be 32bppArgb and
        /// the same size, and the output is opaque.
        /// </summary>
        public static unsafe Bitmap BlendStrobe(Bitmap bm1, Bitmap bm2, Bitmap bm3)
        {
            PixelFormat pixelFormat = PixelFormat.Format32bppArgb;
            if (bm1.PixelFormat != pixelFormat) throw new System.ApplicationException("PixelFormat is not Format32bppArgb");
            if (bm2.PixelFormat != pixelFormat) throw new System.ApplicationException("PixelFormat is not Format32bppArgb");
            if (bm3.PixelFormat != pixelFormat) throw new System.ApplicationException("PixelFormat is not Format32bppArgb");
            if ((bm1.Width != bm2.Width) | (bm1.Height != bm2.Height))
            {   throw new System.ApplicationException("Bitmaps do not have same dimensions");         }
            if ((bm1.Width != bm3.Width) | (bm1.Height != bm3.Height))
            {   throw new System.ApplicationException("Bitmaps do not have same dimensions");         }
            if ((bm2.Width != bm3.Width) | (bm2.Height != bm3.Height))
            {   throw new System.ApplicationException("Bitmaps do not have same dimensions");         }
            
            int width = bm1.Width;
            int height = bm1.Height;
            
            Rectangle rm = new Rectangle(0, 0, width, height);

            Bitmap bm = new Bitmap(width, height, pixelFormat);
            BitmapData bd = bm.LockBits(rm, ImageLockMode.ReadWrite, pixelFormat);
            BitmapData bs1 = bm1.LockBits(rm, ImageLockMode.ReadOnly, pixelFormat);
            BitmapData bs2 = bm2.LockBits(rm, ImageLockMode.ReadOnly, pixelFormat);
            BitmapData bs3 = bm3.LockBits(rm, ImageLockMode.ReadOnly, pixelFormat);
            
            IntPtr pd = bd.Scan0;
            IntPtr ps1 = bs1.Scan0;
            IntPtr ps2 = bs2.Scan0;
            IntPtr ps3 = bs3.Scan0;
            
            int strideDiff = bd.Stride - bm.Width * bytesperpixel;           
            
            byte* dP = (byte*)pd.ToPointer();
            byte* s1P = (byte*)ps1.ToPointer();
            byte* s2P = (byte*)ps2.ToPointer();
            byte* s3P = (byte*)ps3.ToPointer();
            
            Byte a = 0;
            
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // The weight is recomputed for every pixel from bm2 against bm3. bm1 plays no
                    // part in it.
                    a = ColorManager.GetLuminanceDifferenceToAlpha(*(s2P+2),*(s2P+1),*s2P,*(s3P+2),*(s3P+1),*s3P);
                    for (int i = 0; i < 3; i++)
                    {
                        dP[i] =  (byte) (s1P[i] + (((a)*(s2P[i] - s1P[i])) >> 8));
                    }
                    *(dP+3) = 0xff;
                    dP += bytesperpixel;
                    s1P += bytesperpixel;
                    s2P += bytesperpixel;
                    s3P += bytesperpixel;
                }
                dP += strideDiff;
                s1P += strideDiff;
                s2P += strideDiff;
                s3P += strideDiff;
            }
            bm.UnlockBits(bd);
            bm1.UnlockBits(bs1);
            bm2.UnlockBits(bs2);
            bm3.UnlockBits(bs3);
            return bm;
        }
        #endregion

        #region CreateTemporalMedian
        /// <summary>
        /// Builds a background image by taking, for each pixel and each of B, G and R, the median
        /// of that channel's value across all frames in the list. Buffer sizes and loop bounds come
        /// from the static Size, not from the files, so every frame must match it and have
        /// four-byte pixels.
        /// </summary>
        public static unsafe Bitmap CreateTemporalMedian(ArrayList list)
        {
            Bitmap bm = null;
            Rectangle rm;
            PixelFormat pf;
            BitmapData bd = null;
            int n = list.Count;
            
            // Holds one byte array of frame values per pixel and channel. 640x480 with 10 frames
            // stores 640 * 480 * 3 * 10 = 9,216,000 values before array overhead.
            byte[,,][] temp = new byte[_size.Width, _size.Height, 3][];
            for (int i = 0; i < _size.Width; i++)
            {
                for (int j = 0; j < _size.Height; j++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        temp[i,j,k] = new byte[n];
                    }
                }
            }
            
            for (int i = 0; i < n; i++)
            {
                string filename = (string) list[i];
                // Frames are opened directly, without the FromFile conversion, so the pointer walk
                // depends on the files already decoding to four bytes per pixel.
                bm = new Bitmap(filename);
                rm = new Rectangle(0, 0, bm.Width, bm.Height);
                pf = bm.PixelFormat;
                bd = bm.LockBits(rm, ImageLockMode.ReadOnly, pf);
                IntPtr p = bd.Scan0;
                // This stride remainder uses the shared width rather than bm.Width.
                int strideDiff = bd.Stride - _size.Width * bytesperpixel;
                byte* dP = (byte*)p.ToPointer();
                for (int j = 0; j < _size.Height; j++)
                {
                    for (int k = 0; k < _size.Width; k++)
                    {
                        temp[k, j, 0][i] = *dP;
                        temp[k, j, 1][i] = *(dP+1);
                        temp[k, j, 2][i] = *(dP+2);
                        dP += bytesperpixel;
                    }
                    dP += strideDiff;
                }
                bm.UnlockBits(bd);
                bm.Dispose();
                bm = null;
            }
            
            for (int i = 0; i < _size.Width; i++)
            {
                for (int j = 0; j < _size.Height; j++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        // Sorts each channel's frame values in ascending order so the median sits
                        // at the middle index.
                        Array.Sort(temp[i, j, k]);
                    }
                }
            }
            
            bm = new Bitmap(_size.Width, _size.Height, PixelFormat.Format32bppArgb);
            rm = new Rectangle(0, 0, bm.Width, bm.Height);
            pf = bm.PixelFormat;
            bd = bm.LockBits(rm, ImageLockMode.ReadWrite, pf);
            IntPtr p2 = bd.Scan0;
            int strideDiff2 = bd.Stride - bm.Width * bytesperpixel;
            byte* dP2 = (byte*)p2.ToPointer();
            for (int j = 0; j < _size.Height; j++)
            {
                for (int k = 0; k < _size.Width; k++)
                {
                    // Odd count: the middle element, so 5 frames use index 2. Even count: the
                    // integer mean of the two middle elements, so with 4 frames, values 10 and 13
                    // at indexes 1 and 2 give 11.
                    if ((n % 2) == 1)
                    {
                        *dP2 = temp[k, j, 0][n/2];
                        *(dP2+1) = temp[k, j, 1][n/2];
                        *(dP2+2) = temp[k, j, 2][n/2];
                    }
                    else
                    {
                        *dP2 = (byte) ((temp[k,j,0][(n/2)-1] + temp[k,j,0][n/2])/2);
                        *(dP2+1) = (byte) ((temp[k,j,1][(n/2)-1] + temp[k,j,1][n/2])/2);
                        *(dP2+2) = (byte) ((temp[k,j,2][(n/2)-1] + temp[k,j,2][n/2])/2);
                    }
                    dP2 += bytesperpixel;
                }
                dP2 += strideDiff2;
            }
            bm.UnlockBits(bd);
            bd = null;
            temp = null;
            return bm;
        }
        #endregion

        #region CreateOverlay
        /// <summary>
        /// Composites each listed file over the given bitmap in turn with the Normal blend, so each
        /// overlay's alpha decides where it covers the image. An empty list returns the input
        /// bitmap itself. Each file must load to the input's size.
        /// </summary>
        public static Bitmap CreateOverlay(Bitmap bitmap, ArrayList list)
        {
            Bitmap bm = bitmap;

            for (int i = 0; i < list.Count; i++)
            {
				string filename = (string) list[i];
                Bitmap overlay = BitmapProcessor.FromFile(filename);
                // The blend returns a new bitmap each time, and the passed-in bitmap is never
                // modified; the earlier blends are released.
                Bitmap previous = bm;
                bm = Blend(bm, overlay, BlendMode.Normal);
                // Intermediate results are disposed, but the caller's bitmap never is, because it
                // still belongs to the caller.
                if (previous != bitmap) previous.Dispose();
				overlay.Dispose();
				overlay = null;
            }
            return bm;
        }
        #endregion

        #region Convolve        
        /// <summary>
        /// Convolves only the alpha byte. Any channel other than Alpha throws. The alpha values are
        /// copied into an array, filtered there, and written into the fourth byte of a clone, so
        /// the colour bytes and the source bitmap are unchanged.
        /// </summary>
        public static unsafe Bitmap Convolve(Bitmap bmSource, com.taldaza.Common.ConvolutionMatrix matrix, Channel channel, VideoDeinterlace lines)
        {
            if (channel != Channel.Alpha) 
            { 
                throw new System.ApplicationException("Requested convolution mode has not yet been implemented");
            }
            
            int h = bmSource.Height;
            int w = bmSource.Width;

            byte[,] src = new byte[w,h];
            byte[,] dst = new byte[w,h];

            Rectangle rm = new Rectangle(0,0,w,h);

            #region Push source bitmap into array
            BitmapData bd = bmSource.LockBits(rm, ImageLockMode.ReadOnly, bmSource.PixelFormat);
            IntPtr p = bd.Scan0;
            int strideDiff = bd.Stride - w * bytesperpixel;
            byte* bP = (byte*) p.ToPointer();

            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    // bytesperpixel - 1 is offset 3, the alpha byte.
                    src[x,y] = *(bP+bytesperpixel-1);
                    // dst starts as a copy of src, so the skipped field rows and the border keep
                    // their original alpha.
                    dst[x,y] = *(bP+bytesperpixel-1);
                    bP += bytesperpixel;
                }
                bP += strideDiff;
            }
            bmSource.UnlockBits(bd);
            bd = null;
            #endregion

            #region convolute
            int v = 0;
            
            // The radius is half the kernel size rounded down: a 3x3 kernel gives 1. Pixels within
            // that many of any edge are copied unfiltered by the else branch.
            int xRadius = ((matrix.Width - 1)/2);
            int yRadius = ((matrix.Height - 1)/2);

            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    if ((y >= yRadius) & (y < (h - yRadius)) & (x >= xRadius) & (x < (w - xRadius)))
                    {
                        // With Even, even rows are skipped and keep their alpha. With Odd, odd
                        // rows are skipped. With None, every inner row is filtered. Neighbours are
                        // always read from src, so skipped rows still feed their neighbours.
                        if (((lines == VideoDeinterlace.Even) & ((y % 2) == 0)) || ((lines == VideoDeinterlace.Odd) & ((y % 2) == 1)))
                        {
                            continue;
                        }	
                        v = 0;
                        for (int i = 0; i < matrix.Width; i++)
                        {
                            for (int j = 0; j < matrix.Height; j++)
                            {
                                // The first matrix index selects the row offset and the second the
                                // column offset, each shifted by the radius so the kernel centre
                                // lands on (x, y).
                                byte b = src[(x+j-xRadius), (y+i-yRadius)];
                                int  k = matrix.M[i,j];
                                v += ((b)*(k));    
                            }
                        }
                        // Example: a 3x3 kernel of ones with Factor 9 and Offset 0 over a uniform
                        // alpha of 90 gives 810 / 9 = 90. The result is then clamped to 0..255.
                        v = (v/matrix.Factor+matrix.Offset);
                        v = System.Math.Min(v, 255);
                        v = System.Math.Max(v, 0);
                        dst[x,y] = (byte) v;
                     }
                    else 
                    {
                        dst[x,y] = src[x,y];
                    }
                }
            }
            #endregion

            #region copy back
            // Cloning keeps the colour bytes, so the copy-back loop only has to overwrite alpha.
            Bitmap result = (Bitmap) bmSource.Clone();
            bd = result.LockBits(rm, ImageLockMode.ReadWrite, result.PixelFormat); 
            p = bd.Scan0;
            strideDiff = bd.Stride - w * bytesperpixel;
            bP = (byte*) p.ToPointer();

            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    *(bP+bytesperpixel-1) = dst[x,y];
                    bP += bytesperpixel;
                }
                bP += strideDiff;
            }
            result.UnlockBits(bd);
            bd = null;
            #endregion
            
            src = null;
            dst = null;

            return result;
        }
        #endregion

        #region Deinterlace (Fields)
        /// <summary>
        /// Rebuilds the rows of one video field by edge-directed interpolation and mixes the result
        /// in by each pixel's own alpha. A null bitmap or None throws ApplicationException. A clone
        /// is returned, and the source is unchanged.
        /// </summary>
        public static unsafe Bitmap Deinterlace(Bitmap bmSource, VideoDeinterlace lines)
        {
            if (bmSource == null) throw new ApplicationException("Not a valid bitmap");
            if (lines == VideoDeinterlace.None) throw new ApplicationException("Must choose even or odd lines");
			
            int h = bmSource.Height;
            int w = bmSource.Width;
            
            // All four bytes are buffered, and dst starts as a copy, so the one-pixel border and
            // the untouched bytes keep their source values.
            byte[,,] src = new byte[w,h,bytesperpixel];
            byte[,,] dst = new byte[w,h,bytesperpixel];
            
            Rectangle rm = new Rectangle(0,0,w,h);
            
            BitmapData bd = bmSource.LockBits(rm, ImageLockMode.ReadOnly, bmSource.PixelFormat);
            IntPtr p = bd.Scan0;
            int strideDiff = bd.Stride - w * bytesperpixel;
			
            byte* bP = (byte*) p.ToPointer();
            
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    for (int n = 0; n < bytesperpixel; n++)
                    {
                        dst[x,y,n] = src[x,y,n] = bP[n];
                    }
                    bP += bytesperpixel;
                }
                bP += strideDiff;
            }
            bmSource.UnlockBits(bd);

            // Starts and stops one pixel inside each edge because every interpolated pixel reads
            // its neighbours at x±1 and y±1.
            for (int y = 1; y < (h-1); y++)
            {
                for (int x = 1; x < (w-1); x++)				
                {
                    // Even rebuilds the odd rows and Odd rebuilds the even rows. This is the
                    // opposite parity to the rows Convolve skips for the same setting.
                    if ((((lines == VideoDeinterlace.Even) & ((y % 2) == 1)) | ((lines == VideoDeinterlace.Odd) & ((y % 2) == 0))))
                    {
                        // Three luminance differences across the pixel: d2 along the top-left to
                        // bottom-right diagonal, d1 vertically, and d3 along the other diagonal.
                        float d2 = ColorManager.GetLuminanceDifference(src[x-1,y-1,2],src[x-1,y-1,1],src[x-1,y-1,0],src[x+1,y+1,2],src[x+1,y+1,1],src[x+1,y+1,0]);
                        float d1 = ColorManager.GetLuminanceDifference(src[x  ,y-1,2],src[x  ,y-1,1],src[x  ,y-1,0],src[x  ,y+1,2],src[x  ,y+1,1],src[x  ,y+1,0]);
                        float d3 = ColorManager.GetLuminanceDifference(src[x+1,y-1,2],src[x+1,y-1,1],src[x+1,y-1,0],src[x-1,y+1,2],src[x-1,y+1,1],src[x-1,y+1,0]);
                        // The pixel's alpha sets how strongly the interpolated value replaces the
                        // original. The alpha byte itself is never changed, since the colour loop
                        // stops at offset 2.
                        byte a = (src[x,y,3]);
                        
                        for (int n = 0; n < bytesperpixel-1; n++)
                        {
                            byte b = src[x,y,n];
                            byte c;
                            // Interpolates along the direction with the smallest difference, which
                            // is most likely to follow an edge. Only a strictly smaller diagonal
                            // wins, so ties fall through to the vertical average.
                            if ((d2 < d1)&(d2 < d3))
                            {
                                c = (byte) ((src[x-1,y-1,n] + src[x+1,y+1,n])/2);
                            }
                            else if ((d3 < d2)&(d3 < d1))
                            {
                                c = (byte) ((src[x+1,y-1,n] + src[x-1,y+1,n])/2);
                            }
                            else
                            {
                                c = (byte) ((src[x,y-1,n] + src[x,y+1,n])/2);
                            }
                            // With alpha 0 the pixel keeps its value. With b = 100, c = 180 and
                            // alpha 128, it becomes 100 + (128 * 80 >> 8) = 140.
                            b = ((byte) (b + ((a * (c - b)) >> 8)));
							
                            dst[x,y,n]= b;
                        }
                    }
                    else
                    {
                        // Rows of the kept field copy their colour unchanged. Their alpha is
                        // already in dst from the initial copy.
                        for (int n = 0; n < bytesperpixel-1; n++)
                        {
                            dst[x,y,n] = src[x,y,n];
                        }
                    }
                }
            }

            // The clone is fully overwritten from dst, all four bytes per pixel.
            Bitmap result = (Bitmap) bmSource.Clone();
            bd = result.LockBits(rm, ImageLockMode.ReadWrite, result.PixelFormat); 
            p = bd.Scan0;
            strideDiff = bd.Stride - w * bytesperpixel;

            bP = (byte*) p.ToPointer();
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    for (int n = 0; n < bytesperpixel; n++)
                    {
                        bP[n] = dst[x,y,n];
                    }
                    bP += bytesperpixel;
                }
                bP += strideDiff;
            }
            result.UnlockBits(bd);
            bd = null;

            src = null;
            dst = null;
            return result;
        }
        #endregion
    }
}
