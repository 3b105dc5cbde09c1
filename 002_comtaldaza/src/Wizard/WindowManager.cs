/*
 * Opens a file path in the window that handles its type, and copies screen pixels into bitmaps
 * through GDI calls. OpenFile lower-cases the extension and tests it against fixed extension
 * lists. For a .3d file it first asks the user, in a modal dialog, whether to build an analysis,
 * chart the file or render it. The .awe, video and image files go straight to their open methods.
 * The capture methods copy from a window's or the screen's device context into a new bitmap that
 * the caller then owns.
 */
using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace com.taldaza.Wizard
{
	public class WindowManager
	{
		public WindowManager()
		{
		}

		/// <summary>
		/// Each element is cast to string by the foreach, so the array must hold only strings.
		/// </summary>
		public void OpenFiles(Array filenames)
		{
			foreach(string filename in filenames)
				OpenFile(filename);
		}

		public void OpenFile(string filename)
		{
			FileInfo fileinfo= new FileInfo(filename);
			// Lower-casing lets ".3D" or ".JPG" match the lower-case lists below; a path with no
			// extension is ignored.
			string extension= fileinfo.Extension.ToLower();
			if(extension.Length == 0)
				return;

			const string types3dfile= ".3d";
			// An extension matches when it occurs anywhere in the list string, so ".mpeg" is found
			// inside the pipe-separated video list.
			if(types3dfile.IndexOf(extension) > -1)
			{
				com.taldaza.Wizard.Forms.FormDialogOpen3dFile formopen3dfile= new Forms.FormDialogOpen3dFile();
				// The dialog is modal, and the user's choice is read from the form only after OK;
				// Cancel opens nothing.
				DialogResult results= Global.ShowFormDialog(formopen3dfile);

				if(results == DialogResult.OK)
				{
					if(formopen3dfile.Open3dFile == Common.Open3dFile.Analysis)
					{
						NewAnalysis(filename);
					}

					if(formopen3dfile.Open3dFile == Common.Open3dFile.Chart)
					{
						OpenFileInChart(filename);
					}
					if(formopen3dfile.Open3dFile == Common.Open3dFile.Render)
					{
						OpenFileInRenderer(filename);
					}
				}
				// Runs whatever the dialog result was, releasing the dialog's resources.
				formopen3dfile.Dispose();
			}

			const string typesanalysis= ".awe";
			if(typesanalysis.IndexOf(extension) > -1)
			{
				OpenFileAnalysis(filename);
			}

			const string typesvideo= ".avi|.dvr-ms|.mpg|.mpeg|.wmv";
			if(typesvideo.IndexOf(extension) > -1)
			{
				OpenFileVideo(filename);
			}

			const string typesimage= ".bmp|.gif|.jpg|.jpeg|.png|.tif|.tiff";
			if(typesimage.IndexOf(extension) > -1)
			{
				OpenFileImage(filename);
			}
		}

		/// <summary>
		/// Writes an .awe file next to the .3d file through XmlDocAnalysis, then opens the path it
		/// returns, whether or not an existing file was replaced.
		/// </summary>
		public void NewAnalysis(string filename)
		{
			string analysis= XmlDocAnalysis.CreateNewAnalysis(filename);
			OpenFileAnalysis(analysis);
		}

		public void OpenFileAnalysis(string filename)
		{
			if(!File.Exists(filename))
			{
				string message= string.Format("{0} cannot be found", filename);
				throw new FileNotFoundException(message);
			}

			FileInfo fileinfo= new FileInfo(filename);
			string pathOfAnalysis= fileinfo.DirectoryName;
			// Setting the process working directory to the analysis folder makes later relative
			// paths resolve against it; the folder is also stored as the next initial directory.
			Environment.CurrentDirectory= pathOfAnalysis;
			Global.Registry.SetValue("Initial Directory", pathOfAnalysis);

			//Create a new wizard document
			Forms.FormWizard fwizard= new Forms.FormWizard(filename);
			Global.ShowForm(fwizard);
		}

		public void OpenFileInChart(string filename)
		{
			Kinematics kinematics= Kinematics.GetKinematics(filename);

			Forms.FormChart formchart= new Forms.FormChart(kinematics);
			Global.ShowForm(formchart);
		}

		public void OpenFileInRenderer(string filename)
		{
			Kinematics kinematics= Kinematics.GetKinematics(filename);

			Forms.FormRenderer formrenderer= new Forms.FormRenderer();
			Global.ShowForm(formrenderer);
			// The renderer form is shown before the kinematics are added to its scene.
			formrenderer.AddToScene(kinematics);
		}

		public void OpenFileImage(string filename)
		{
			if(!File.Exists(filename))
			{
				string message= string.Format("{0} cannot be found", filename);
				throw new FileNotFoundException(message);
			}

			Forms.FormPictureViewer fpictureviewer= new Forms.FormPictureViewer(filename);
			Global.ShowForm(fpictureviewer);
		}

		public void OpenFileVideo(string filename)
		{
			if(!File.Exists(filename))
			{
				string message= string.Format("{0} cannot be found", filename);
				throw new FileNotFoundException(message);
			}

			Forms.FormStrobeImage formvideo= new Forms.FormStrobeImage();
			Global.ShowForm(formvideo);
			// The file name is assigned only after the form is shown.
			formvideo.FileName= filename;
		}

		#region Capture
		//Windows API call declarations
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt (IntPtr hdcDest, int nXDest, int nYDest,
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		[DllImport("User32.dll")]
		public static extern IntPtr GetDC (IntPtr hWnd);

		[DllImport("User32.dll")]
		public static extern int ReleaseDC (IntPtr hWnd, IntPtr hDC);

		/// <summary>
		/// Captures the control's whole client area, from its top-left corner to its width and
		/// height.
		/// </summary>
		public Bitmap CaptureBackgroundControl(Control control)
		{
			return CaptureBackgroundControl(control, 0, 0, control.Width, control.Height);
		}

		public Bitmap CaptureBackgroundControl(Control control, int x, int y, int width, int height)
		{
			// The control's device context must be given back with ReleaseDC once the copy is
			// done.
			IntPtr Handle= GetDC(control.Handle);
			Bitmap bitmap= new Bitmap(width, height);
			Graphics graphics= Graphics.FromImage(bitmap);
			IntPtr hDC= graphics.GetHdc();
			// 0xCC0020 is the GDI SRCCOPY raster operation, which copies source pixels unchanged;
			// x and y pick the source corner, and the copy lands at 0,0 in the bitmap.
			BitBlt(hDC, 0, 0, width, height, Handle, x, y, Convert.ToInt32(0xCC0020));
			ReleaseDC(control.Handle, Handle);
			// The bitmap's HDC must be released before the Graphics is disposed and before the
			// bitmap is used elsewhere.
			graphics.ReleaseHdc(hDC);
			graphics.Dispose();
			return bitmap;
		}

		public Bitmap CaptureBackgroundDesktop()
		{
			// A null window handle asks GetDC for the device context of the entire screen.
			IntPtr Handle= GetDC(IntPtr.Zero);
			// VirtualScreen spans all monitors, so the bitmap is sized to cover every display.
			Bitmap bitmap= new Bitmap(SystemInformation.VirtualScreen.Width, SystemInformation.VirtualScreen.Height);
			Graphics graphics= Graphics.FromImage(bitmap);
			IntPtr hDC= graphics.GetHdc();
			BitBlt(hDC, 0, 0, bitmap.Width, bitmap.Height, Handle, 0, 0, Convert.ToInt32(0xCC0020));
			ReleaseDC(IntPtr.Zero, Handle);
			graphics.ReleaseHdc(hDC);
			graphics.Dispose();
			return bitmap;
		}
		#endregion
	}
}
