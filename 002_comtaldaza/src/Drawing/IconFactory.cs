/*
 * Builds WinForms image lists for icons: general icons from the assembly's embedded .ico
 * resources, analysis images from .gif files in an images folder on disk, and a fixed toolbar set.
 * The general and analysis lists are built once and kept in static fields shared by every
 * instance, together with name-to-index tables. The index lookups read those tables, so the
 * matching list getter must run first.
 */
using System;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using com.taldaza.Wizard;
using com.taldaza.Common;

namespace com.taldaza.Drawing
{
	public class IconFactory
	{
		private static ImageList _ILGeneral;
		private static ImageList _ILLargeNewAnalysis;
		private static ImageList _ILSmallNewAnalysis;
		private string prefix = @"com.taldaza.Wizard.resources.";
		private string postfix = @".ico";
		static Hashtable _hashGeneral;
		static Hashtable _hashNewAnalysis;

		public IconFactory() {
		}

		public ImageList GetGeneralImageList() {
			if (_ILGeneral == null) {
				_ILGeneral = new ImageList();

				int i = 0;
				_hashGeneral = new Hashtable();
				Assembly assembly = Assembly.GetExecutingAssembly();
				string[] resourceNames = assembly.GetManifestResourceNames();
				for (int j=0; j<resourceNames.Length; j++) {
					if (resourceNames[j].EndsWith(".ico")) {
						_ILGeneral.Images.Add(GetIcon(resourceNames[j]));
						// The key is the resource name without the prefix and postfix; for
						// example, com.taldaza.Wizard.resources.toolbar-new.ico becomes
						// toolbar-new. Indices follow the order in which resources are added.
						string name = resourceNames[j].Replace(prefix, "");
						name = name.Replace(postfix, "");
						_hashGeneral.Add(name, i++);
					}
				}
			}
			return _ILGeneral;
		}

		public int GetGeneralImageIndex(string name) {
			int i;
			if (_hashGeneral.ContainsKey(name)) {
				i = (int)_hashGeneral[name];
			} else {
				// Names that are not found fall back to the icon keyed unknown.
				i = (int)_hashGeneral["unknown"];
			}
			return i;
		}

		public ImageList GetLargeImageListNewAnalysis() {
			if (_ILLargeNewAnalysis  == null) {
				InitializeImageLists();
			}
			return _ILLargeNewAnalysis;
		}

		public ImageList GetSmallImageListNewAnalysis() {
			if (_ILSmallNewAnalysis == null) {
				InitializeImageLists();
			}
			return _ILSmallNewAnalysis;
		}

		/// <summary>
		/// Both analysis lists are filled in the same pass, so one index from _hashNewAnalysis
		/// selects the same image in the 52x52 list and the 16x16 list.
		/// </summary>
		private void InitializeImageLists() {
			_hashNewAnalysis = new Hashtable();
			_ILLargeNewAnalysis = new ImageList();
			_ILLargeNewAnalysis.ImageSize = new Size(52,52);

			_ILSmallNewAnalysis = new ImageList();
			_ILSmallNewAnalysis.ImageSize = new Size(16,16);
			
			string path = Global.FileManager.GetFullPath(UriBase.dortebex, "images");
			DirectoryInfo di = new DirectoryInfo(path);
			int i = 0;
			foreach (FileInfo fi in di.GetFiles("*.gif")) {
				// store the relative reference to the icon file in a hashtable with its numeric index
				_hashNewAnalysis.Add("images/"+fi.Name, i++);

				Bitmap bmLarge = new Bitmap(fi.FullName);
				_ILLargeNewAnalysis.Images.Add(bmLarge);
				// The small list gets a copy of each image scaled to 16x16 beforehand.
				Bitmap bmSmall = BitmapProcessor.Scale(bmLarge,new Size(16,16));
				_ILSmallNewAnalysis.Images.Add(bmSmall);
			}
		}

		public int GetImageIndexNewAnalysis(string name) {
			int i;
			if (_hashNewAnalysis.ContainsKey(name)) {
				i = (int)_hashNewAnalysis[name];
			} else {
				// Names that are not found fall back to images/general.gif.
				i = (int)_hashNewAnalysis["images/general.gif"];
			}
			return i;
		}

		public Icon GetIcon(string resource) {
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream stream = assembly.GetManifestResourceStream(resource);
			return new Icon(stream);
		}

		/// <summary>
		/// Load toolbar icons in correct order
		/// </summary>
		public ImageList GetToolBarImageList() {
			// Images are added in a fixed order, so toolbar indices 0 to 7 run from new to
			// settings.
			ImageList il = new ImageList();
			il.ImageSize = new Size(16,16);
			il.Images.Add(GetIcon(prefix+"toolbar-new.ico"));
			il.Images.Add(GetIcon(prefix+"toolbar-open.ico"));
			il.Images.Add(GetIcon(prefix+"toolbar-database.ico"));
			il.Images.Add(GetIcon(prefix+"toolbar-chart.ico"));
			il.Images.Add(GetIcon(prefix+"toolbar-renderer.ico"));
			il.Images.Add(GetIcon(prefix+"toolbar-capture.ico"));
			il.Images.Add(GetIcon(prefix+"toolbar-strobe.ico"));
			il.Images.Add(GetIcon(prefix+"toolbar-settings.ico"));
			return il;
		}
	}
}
