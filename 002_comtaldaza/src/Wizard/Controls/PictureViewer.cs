/*
 * A WinForms user control that shows an image on a DrawingCanvas and lets the user draw, select
 * and edit graphics objects over it. It also zooms the view, sets gamma and pixel aspect ratio,
 * and edits a reference grid. Toolbar clicks go through toolbar_ButtonClick to the Command
 * methods, and most of those only set the canvas's ActiveToolType. SetState runs on each
 * Application.Idle and copies the active tool back into the toggle buttons and the properties
 * panel. The properties editor is reloaded from the active layer's selection after mouse presses,
 * list edits and reference panel toggles. SaveImage flattens the image and its graphics into a new
 * bitmap file.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using com.taldaza.Common;
using com.taldaza.Wizard.Forms;

namespace com.taldaza.Wizard.Controls
{
	/// <summary>
	/// Implements IDropFileTarget through DropFiles, and hands itself to a DragDropManager in
	/// InitializeControls.
	/// </summary>
	public class PictureViewer : BaseControl, IDropFileTarget
	{
		private DragDropManager _dragdropmanager;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelBottom;
		private DropDownList ddlZoom;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ToolBar toolbar;
		private System.Windows.Forms.ToolBarButton cmdShow;
		private System.Windows.Forms.ToolBarButton cmdSave;
		private System.Windows.Forms.ToolBarButton cmdZoomIn;
		private System.Windows.Forms.ToolBarButton cmdZoomOut;
		private System.Windows.Forms.ToolBarButton cmdZoomReset;
		private System.Windows.Forms.ToolBarButton cmdToolSelect;
		private System.Windows.Forms.ToolBarButton cmdToolLine;
		private System.Windows.Forms.ToolBarButton cmdToolEllipse;
		private System.Windows.Forms.ToolBarButton cmdToolAngle;
		private System.Windows.Forms.ToolBarButton s1;
		private System.Windows.Forms.ToolBarButton cmdToolRectangle;
		private System.Windows.Forms.ToolBarButton cmdToolPencil;
		private System.Windows.Forms.ToolBarButton s2;
		private System.Windows.Forms.ToolBarButton cmdToolImage;
		private System.Windows.Forms.ContextMenu contextmenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem mnuSelectAll;
		private System.Windows.Forms.MenuItem mnuUnselectAll;
		private System.Windows.Forms.MenuItem mnuMoveToFront;
		private System.Windows.Forms.MenuItem mnuMoveToBack;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuDeleteAll;
		private System.Windows.Forms.MenuItem mnuProperties;
		private System.Windows.Forms.Panel panelProperties;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolBarButton s3;
		private System.Windows.Forms.ToolBarButton cmdShowProperties;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblZoom;
		private EditGraphicsProperties editProperties;
		private DropDownListEnum ddlPart;
		private System.Windows.Forms.Label lblPart;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private com.taldaza.Drawing.EditGraphicsList editGraphicsList;
		private Button cmdEditReference;
		private System.Windows.Forms.Label lblUnits;
		private DropDownListEnum ddlUnits;
		private DropDownList ddlReferenceObject;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private LinkLabel urlResetPerspective;
		private NumericUpDown numGridHeight;
		private NumericUpDown numGridWidth;
		private CollapsiblePanel panelObjects;
		private CollapsiblePanel panelReference;
		private CheckBox chkLockPerspective;
		private System.Windows.Forms.ToolBarButton cmdDelete;
		private CollapsiblePanel panelBackground;
		private System.Windows.Forms.TrackBar sliderGamma;
		private System.Windows.Forms.ToolBarButton cmdToolText;
		private System.Windows.Forms.Label lblGamma;
		private System.Windows.Forms.ToolBarButton cmdOpen;
		private DrawingCanvas drawingCanvas;
		
		/// <summary>
		/// Pass-through to the canvas, where 1 means 100 percent; the designer starts it at 1F.
		/// </summary>
		public float ZoomLevel
		{
			get { return drawingCanvas.ZoomLevel; }
			set { drawingCanvas.ZoomLevel = value; }
		}

		/// <summary>
		/// A null value still reaches the canvas, and the early return skips the size checks. A
		/// 720x480 frame selects NTSCW and a 720x576 frame selects PALW; any other size leaves
		/// ddlPart as it was. OnAspectRatioChanged, hooked to ddlPart.SelectedIndexChanged, passes
		/// that choice on to the canvas.
		/// </summary>
		public Image Image
		{
			get { return drawingCanvas.Image; }
			set 
			{
				drawingCanvas.Image = value;
				if (value == null)
					return;
				if (value.Width == 720 & value.Height == 480)
					ddlPart.SelectedValue = PixelAspectRatioType.NTSCW;
				if (value.Width == 720 & value.Height == 576)
					ddlPart.SelectedValue = PixelAspectRatioType.PALW;
			}
		}

		public PictureViewer()
		{
			// InitializeComponent must run first, because InitializeControls reads and wires the
			// controls it creates.
			InitializeComponent();
			InitializeControls();
		}

		private void InitializeControls()
		{
			// The manager is given this control and kept in a field for the control's lifetime.
			_dragdropmanager = new DragDropManager(this);
			// The list editor and the canvas share the canvas's active graphics list, so edits in
			// one show in the other.
			editGraphicsList.GraphicsList = drawingCanvas.ActiveGraphicsList;
			editProperties.Properties = null;

			// Toolbar
			toolbar.ImageList = Global.IconFactory.GetGeneralImageList();
			cmdShow.ImageIndex = Global.IconFactory.GetGeneralImageIndex("preview");
			cmdOpen.ImageIndex = Global.IconFactory.GetGeneralImageIndex("folder-open");
			cmdSave.ImageIndex = Global.IconFactory.GetGeneralImageIndex("save");
			cmdZoomIn.ImageIndex = Global.IconFactory.GetGeneralImageIndex("zoom-in");
			cmdZoomOut.ImageIndex = Global.IconFactory.GetGeneralImageIndex("zoom-out");
			cmdZoomReset.ImageIndex = Global.IconFactory.GetGeneralImageIndex("reset");
			cmdToolSelect.ImageIndex = Global.IconFactory.GetGeneralImageIndex("pointer");
			cmdToolText.ImageIndex = Global.IconFactory.GetGeneralImageIndex("drawtool-text");
			cmdToolPencil.ImageIndex = Global.IconFactory.GetGeneralImageIndex("pencil");
			cmdToolLine.ImageIndex = Global.IconFactory.GetGeneralImageIndex("line");
			cmdToolRectangle.ImageIndex = Global.IconFactory.GetGeneralImageIndex("rectangle");
			cmdToolEllipse.ImageIndex = Global.IconFactory.GetGeneralImageIndex("ellipse");
			cmdToolImage.ImageIndex = Global.IconFactory.GetGeneralImageIndex("image");
			cmdToolAngle.ImageIndex = Global.IconFactory.GetGeneralImageIndex("angle");
			cmdDelete.ImageIndex = Global.IconFactory.GetGeneralImageIndex("delete");
			cmdShowProperties.ImageIndex = Global.IconFactory.GetGeneralImageIndex("properties");

			// The designer leaves Type null, and it is set here so the lists hold the
			// PixelAspectRatioType and DistanceUnits values. ddlUnits then starts on
			// DistanceUnits.m.
			ddlPart.Type = typeof(PixelAspectRatioType);
			ddlUnits.Type = typeof(DistanceUnits);
			ddlUnits.SelectedValue = DistanceUnits.m;

			// Each item's text must parse as an integer once "%" is removed, because
			// ddlZoom_SelectedIndexChanged converts it into a zoom factor.
			ddlZoom.Items.Add("25%");
			ddlZoom.Items.Add("50%");
			ddlZoom.Items.Add("75%");
			ddlZoom.Items.Add("100%");
			ddlZoom.Items.Add("125%");
			ddlZoom.Items.Add("150%");
			ddlZoom.Items.Add("175%");
			ddlZoom.Items.Add("200%");
			ddlZoom.Items.Add("250%");
			ddlZoom.Items.Add("300%");
			ddlZoom.Items.Add("400%");
			ddlZoom.Items.Add("500%");

			// These handlers are wired here rather than in InitializeComponent, and several of
			// them reload editProperties from the current selection.
			panelReference.CollapsedStateChanged += new CollapsedStateChangedEventHandler(OnCollapsedStateChanged);
			editGraphicsList.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnGraphicsListChanged);
			editProperties.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertiesChanged);
			drawingCanvas.MouseDown += new MouseEventHandler(OnDrawingCanvasMouseDown);
			drawingCanvas.MouseUp += new MouseEventHandler(OnDrawingCanvasMouseUp);
			ddlPart.SelectedIndexChanged += new EventHandler(OnAspectRatioChanged);
			// Application.Idle is a static event, so this handler keeps the control reachable
			// until Dispose removes it.
			Application.Idle += new EventHandler(OnIdle);
		}

		/// <summary>
		/// Called on every idle pass, so the buttons follow the canvas even when its tool changes
		/// elsewhere. A button is pushed only when it matches ActiveToolType, and the pencil button
		/// maps to Polygon. The Grid tool has no button, so all the tool buttons show unpushed
		/// while it is active. The properties panel starts hidden in the designer, but
		/// cmdShowProperties starts pushed, so the first idle pass shows it.
		/// </summary>
		private void SetState()
		{
			cmdToolSelect.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Pointer);
			cmdToolText.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Text);
			cmdToolLine.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Line);
			cmdToolRectangle.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Rectangle);
			cmdToolEllipse.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Ellipse);
			cmdToolImage.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Image);
			cmdToolPencil.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Polygon);
			cmdToolAngle.Pushed = (drawingCanvas.ActiveToolType == Layer.DrawingToolType.Angle);
			panelProperties.Visible = cmdShowProperties.Pushed;
			mnuProperties.Checked = cmdShowProperties.Pushed;
		}
		#region Commands 

		private void ShowImage()
		{
			// The new window gets a clone, so it holds its own copy of the image.
			if (Image != null)
				Global.ShowForm(new FormPictureViewer((Image)Image.Clone()));
			else
				Global.ShowMessage("Image currently not available");
		}

		private void OpenImage()
		{
			openFileDialog.Title = "Select image file";
			// The filter joins the image and video filters. The loaded result goes through the
			// Image setter, so the aspect ratio guess applies.
			openFileDialog.Filter = FileManager.FilterOpenImages + "|" +  FileManager.FilterOpenVideos;
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				Image = BitmapProcessor.FromFile(openFileDialog.FileName);
			}
		}

		public void SaveImage()
		{
			if (Image != null)
			{
				string filename = "apaswizard-strobe";
				saveFileDialog.FileName = filename;
				saveFileDialog.Filter = FileManager.FilterSaveImages;
				saveFileDialog.Title = "Save Image File";
				// FilterIndex is 1-based, so this preselects the third entry of
				// FileManager.FilterSaveImages.
				saveFileDialog.FilterIndex = 3;

				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					// Only the width is scaled, by the canvas aspect ratio. For example, a 720x480
					// image with AspectRatio 0.9 gives a 648x480 bitmap.
					int width = (int)(Image.Width * drawingCanvas.AspectRatio);
					
					// Copy the object into a new bitmap
					Bitmap bmp = new Bitmap(width, Image.Height);
					Graphics g = Graphics.FromImage(bmp);
					Rectangle rect = new Rectangle(0, 0, width, Image.Height);
					g.DrawImage(Image, rect, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel);
					
					// The selection is cleared first so the objects are painted in their
					// unselected form.
					drawingCanvas.ActiveGraphicsList.UnselectAll();
					
					// Paint graphics objects on image
					drawingCanvas.ActiveGraphicsList.Paint(new PaintEventArgs(g, new Rectangle()));

					// Save image
					filename = saveFileDialog.FileName;
					string extension = new FileInfo(filename).Extension.ToLower();
					if (filename != "")
					{
						// The format comes from the chosen extension. Any other extension matches
						// no case, so no file is written.
						switch(extension)
						{
							case ".bmp": bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp); break;
							case ".gif": bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Gif); break;
							case ".jpg":
							case ".jpeg": bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Jpeg); break;
							case ".png": bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Png); break;
							case ".tif":
							case ".tiff": bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Tiff); break;
						}
					}

					// Clean up
					BitmapProcessor.Destroy(bmp);
				}
			}
			else
				Global.ShowMessage("Image currently not available");
		}

		private void CommandPointer()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Pointer;
		}

		private void CommandText()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Text;
		}

		private void CommandLine()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Line;
		}

		private void CommandRectangle()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Rectangle;
		}

		private void CommandEllipse()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Ellipse;
		}

		private void CommandPolygon()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Polygon;
		}

		/// <summary>
		/// Cancelling the dialog falls back to the Pointer tool.
		/// </summary>
		private void CommandImage()
		{
			// Get filename
			openFileDialog.Title = "Select image file";
			openFileDialog.Filter = FileManager.FilterOpenImages;
			
			// Set new state
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The tool type is set before the cast so that ActiveTool is already a ToolImage
				// when its Image is assigned.
				drawingCanvas.ActiveToolType = Layer.DrawingToolType.Image;
                ToolImage tool = (ToolImage)drawingCanvas.ActiveTool;
                tool.Image = BitmapProcessor.FromFile(openFileDialog.FileName);
			}
			else
				drawingCanvas.ActiveToolType = Layer.DrawingToolType.Pointer;
		}

		private void CommandAngle()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Angle;
		}

		private void CommandGrid()
		{
			drawingCanvas.ActiveToolType = Layer.DrawingToolType.Grid;
		}

		/// <summary>
		/// A non-empty selection is deleted without asking. With no selection, the user confirms
		/// before every object is deleted, and an empty list does nothing.
		/// </summary>
		private void CommandDelete()
		{
			if (drawingCanvas.ActiveLayer.GraphicsList.SelectionCount > 0)
			{
				drawingCanvas.ActiveLayer.Delete();
			}
			else
			{
				if (drawingCanvas.ActiveLayer.GraphicsList.Count > 0)
				{
					if (Global.ShowYesNoQuestion("Delete all objects?") == DialogResult.Yes)
						drawingCanvas.ActiveLayer.DeleteAll();
				}
			}
		}
		#endregion
      
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// A new delegate for the same method and instance compares equal, so this removes
				// the handler added in InitializeControls.
				Application.Idle -= new EventHandler(OnIdle);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelTop = new System.Windows.Forms.Panel();
			this.ddlZoom = new com.taldaza.Wizard.Controls.DropDownList();
			this.lblZoom = new System.Windows.Forms.Label();
			this.toolbar = new System.Windows.Forms.ToolBar();
			this.cmdShow = new System.Windows.Forms.ToolBarButton();
			this.cmdOpen = new System.Windows.Forms.ToolBarButton();
			this.cmdSave = new System.Windows.Forms.ToolBarButton();
			this.cmdZoomIn = new System.Windows.Forms.ToolBarButton();
			this.cmdZoomOut = new System.Windows.Forms.ToolBarButton();
			this.cmdZoomReset = new System.Windows.Forms.ToolBarButton();
			this.s1 = new System.Windows.Forms.ToolBarButton();
			this.cmdToolSelect = new System.Windows.Forms.ToolBarButton();
			this.cmdToolText = new System.Windows.Forms.ToolBarButton();
			this.cmdToolPencil = new System.Windows.Forms.ToolBarButton();
			this.cmdToolLine = new System.Windows.Forms.ToolBarButton();
			this.cmdToolRectangle = new System.Windows.Forms.ToolBarButton();
			this.cmdToolEllipse = new System.Windows.Forms.ToolBarButton();
			this.cmdToolImage = new System.Windows.Forms.ToolBarButton();
			this.s2 = new System.Windows.Forms.ToolBarButton();
			this.cmdToolAngle = new System.Windows.Forms.ToolBarButton();
			this.s3 = new System.Windows.Forms.ToolBarButton();
			this.cmdDelete = new System.Windows.Forms.ToolBarButton();
			this.cmdShowProperties = new System.Windows.Forms.ToolBarButton();
			this.lblPart = new System.Windows.Forms.Label();
			this.ddlPart = new com.taldaza.Wizard.Controls.DropDownListEnum();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelProperties = new System.Windows.Forms.Panel();
			this.editProperties = new EditGraphicsProperties();
			this.panelObjects = new com.taldaza.Wizard.Controls.CollapsiblePanel();
			this.editGraphicsList = new com.taldaza.Drawing.EditGraphicsList();
			this.panelReference = new com.taldaza.Wizard.Controls.CollapsiblePanel();
			this.urlResetPerspective = new com.taldaza.Wizard.Controls.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.numGridHeight = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.numGridWidth = new com.taldaza.Wizard.Controls.NumericUpDown();
			this.cmdEditReference = new com.taldaza.Wizard.Controls.Button();
			this.lblUnits = new System.Windows.Forms.Label();
			this.ddlUnits = new com.taldaza.Wizard.Controls.DropDownListEnum();
			this.ddlReferenceObject = new com.taldaza.Wizard.Controls.DropDownList();
			this.chkLockPerspective = new com.taldaza.Wizard.Controls.CheckBox();
			this.panelBackground = new com.taldaza.Wizard.Controls.CollapsiblePanel();
			this.lblGamma = new System.Windows.Forms.Label();
			this.sliderGamma = new System.Windows.Forms.TrackBar();
			this.contextmenu = new System.Windows.Forms.ContextMenu();
			this.mnuSelectAll = new System.Windows.Forms.MenuItem();
			this.mnuUnselectAll = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuMoveToFront = new System.Windows.Forms.MenuItem();
			this.mnuMoveToBack = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuDeleteAll = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuProperties = new System.Windows.Forms.MenuItem();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.drawingCanvas = new com.taldaza.Wizard.DrawingCanvas();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelProperties.SuspendLayout();
			this.panelObjects.SuspendLayout();
			this.panelReference.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGridHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGridWidth)).BeginInit();
			this.panelBackground.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sliderGamma)).BeginInit();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.AutoScroll = true;
			this.panelTop.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelTop.Controls.Add(this.ddlZoom);
			this.panelTop.Controls.Add(this.lblZoom);
			this.panelTop.Controls.Add(this.toolbar);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelTop.Location = new System.Drawing.Point(0, 496);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(680, 40);
			this.panelTop.TabIndex = 0;
			// 
			// ddlZoom
			// 
			this.ddlZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ddlZoom.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlZoom.Filter = "";
			this.ddlZoom.Location = new System.Drawing.Point(616, 18);
			this.ddlZoom.Name = "ddlZoom";
			this.ddlZoom.Size = new System.Drawing.Size(60, 21);
			this.ddlZoom.TabIndex = 4;
			this.ddlZoom.Text = "100%";
			this.ddlZoom.XmlElement = null;
			this.ddlZoom.SelectedIndexChanged += new System.EventHandler(this.ddlZoom_SelectedIndexChanged);
			// 
			// lblZoom
			// 
			this.lblZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblZoom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblZoom.Location = new System.Drawing.Point(616, 4);
			this.lblZoom.Name = "lblZoom";
			this.lblZoom.Size = new System.Drawing.Size(36, 14);
			this.lblZoom.TabIndex = 3;
			this.lblZoom.Text = "Zoom";
			// 
			// toolbar
			// 
			this.toolbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbar.AutoSize = false;
			this.toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.cmdShow,
																					   this.cmdOpen,
																					   this.cmdSave,
																					   this.cmdZoomIn,
																					   this.cmdZoomOut,
																					   this.cmdZoomReset,
																					   this.s1,
																					   this.cmdToolSelect,
																					   this.cmdToolText,
																					   this.cmdToolPencil,
																					   this.cmdToolLine,
																					   this.cmdToolRectangle,
																					   this.cmdToolEllipse,
																					   this.cmdToolImage,
																					   this.s2,
																					   this.cmdToolAngle,
																					   this.s3,
																					   this.cmdDelete,
																					   this.cmdShowProperties});
			this.toolbar.ButtonSize = new System.Drawing.Size(22, 22);
			this.toolbar.Divider = false;
			this.toolbar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolbar.DropDownArrows = true;
			this.toolbar.Location = new System.Drawing.Point(0, 12);
			this.toolbar.Name = "toolbar";
			this.toolbar.ShowToolTips = true;
			this.toolbar.Size = new System.Drawing.Size(432, 26);
			this.toolbar.TabIndex = 0;
			this.toolbar.Wrappable = false;
			this.toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
			// 
			// cmdShow
			// 
			this.cmdShow.ToolTipText = "Show image in new window";
			// 
			// cmdOpen
			// 
			this.cmdOpen.ToolTipText = "Open image";
			// 
			// cmdSave
			// 
			this.cmdSave.ToolTipText = "Save image";
			// 
			// cmdZoomIn
			// 
			this.cmdZoomIn.ToolTipText = "Zoom in 10%";
			// 
			// cmdZoomOut
			// 
			this.cmdZoomOut.ToolTipText = "Zoom out 10%";
			// 
			// cmdZoomReset
			// 
			this.cmdZoomReset.ToolTipText = "Reset zoom level to 100%";
			// 
			// s1
			// 
			this.s1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cmdToolSelect
			// 
			this.cmdToolSelect.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolSelect.ToolTipText = "Select";
			// 
			// cmdToolText
			// 
			this.cmdToolText.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolText.ToolTipText = "Text";
			// 
			// cmdToolPencil
			// 
			this.cmdToolPencil.Pushed = true;
			this.cmdToolPencil.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolPencil.ToolTipText = "Pencil";
			// 
			// cmdToolLine
			// 
			this.cmdToolLine.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolLine.ToolTipText = "Line";
			// 
			// cmdToolRectangle
			// 
			this.cmdToolRectangle.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolRectangle.ToolTipText = "Rectangle";
			// 
			// cmdToolEllipse
			// 
			this.cmdToolEllipse.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolEllipse.ToolTipText = "Ellipse";
			// 
			// cmdToolImage
			// 
			this.cmdToolImage.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolImage.ToolTipText = "Image";
			// 
			// s2
			// 
			this.s2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cmdToolAngle
			// 
			this.cmdToolAngle.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdToolAngle.ToolTipText = "Angle";
			// 
			// s3
			// 
			this.s3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cmdDelete
			// 
			this.cmdDelete.ToolTipText = "Delete";
			// 
			// cmdShowProperties
			// 
			this.cmdShowProperties.Pushed = true;
			this.cmdShowProperties.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.cmdShowProperties.ToolTipText = "Show/hide properties";
			// 
			// lblPart
			// 
			this.lblPart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPart.Location = new System.Drawing.Point(4, 16);
			this.lblPart.Name = "lblPart";
			this.lblPart.Size = new System.Drawing.Size(108, 14);
			this.lblPart.TabIndex = 1;
			this.lblPart.Text = "Pixel aspect ratio";
			// 
			// ddlPart
			// 
			this.ddlPart.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlPart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPart.Filter = "";
			this.ddlPart.Location = new System.Drawing.Point(4, 32);
			this.ddlPart.Name = "ddlPart";
			this.ddlPart.Size = new System.Drawing.Size(152, 21);
			this.ddlPart.TabIndex = 2;
			this.ddlPart.Type = null;
			this.ddlPart.XmlElement = null;
			// 
			// panelBottom
			// 
			this.panelBottom.AutoScroll = true;
			this.panelBottom.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelBottom.Controls.Add(this.drawingCanvas);
			this.panelBottom.Controls.Add(this.splitter1);
			this.panelBottom.Controls.Add(this.panelProperties);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBottom.Location = new System.Drawing.Point(0, 0);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(680, 496);
			this.panelBottom.TabIndex = 1;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(461, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 496);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// panelProperties
			// 
			this.panelProperties.AutoScroll = true;
			this.panelProperties.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelProperties.Controls.Add(this.editProperties);
			this.panelProperties.Controls.Add(this.panelObjects);
			this.panelProperties.Controls.Add(this.panelReference);
			this.panelProperties.Controls.Add(this.panelBackground);
			this.panelProperties.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelProperties.DockPadding.All = 2;
			this.panelProperties.Location = new System.Drawing.Point(464, 0);
			this.panelProperties.Name = "panelProperties";
			this.panelProperties.Size = new System.Drawing.Size(216, 496);
			this.panelProperties.TabIndex = 2;
			this.panelProperties.Visible = false;
			// 
			// editProperties
			// 
			this.editProperties.Dock = System.Windows.Forms.DockStyle.Top;
			this.editProperties.HelpTopic = null;
			this.editProperties.IsDirty = false;
			this.editProperties.Location = new System.Drawing.Point(2, 366);
			this.editProperties.Name = "editProperties";
			this.editProperties.Properties = null;
			this.editProperties.ShowGradient = false;
			this.editProperties.Size = new System.Drawing.Size(195, 336);
			this.editProperties.TabIndex = 0;
			// 
			// panelObjects
			// 
			this.panelObjects.BackColor = System.Drawing.Color.Transparent;
			this.panelObjects.Controls.Add(this.editGraphicsList);
			this.panelObjects.Description = "Graphics objects";
			this.panelObjects.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelObjects.Location = new System.Drawing.Point(2, 230);
			this.panelObjects.Name = "panelObjects";
			this.panelObjects.Size = new System.Drawing.Size(195, 136);
			this.panelObjects.TabIndex = 2;
			// 
			// editGraphicsList
			// 
			this.editGraphicsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.editGraphicsList.GraphicsList = null;
			this.editGraphicsList.HelpTopic = null;
			this.editGraphicsList.IsDirty = false;
			this.editGraphicsList.Location = new System.Drawing.Point(0, 16);
			this.editGraphicsList.Name = "editGraphicsList";
			this.editGraphicsList.ShowGradient = false;
			this.editGraphicsList.Size = new System.Drawing.Size(191, 120);
			this.editGraphicsList.TabIndex = 2;
			// 
			// panelReference
			// 
			this.panelReference.BackColor = System.Drawing.Color.Transparent;
			this.panelReference.Controls.Add(this.urlResetPerspective);
			this.panelReference.Controls.Add(this.label2);
			this.panelReference.Controls.Add(this.label1);
			this.panelReference.Controls.Add(this.numGridHeight);
			this.panelReference.Controls.Add(this.numGridWidth);
			this.panelReference.Controls.Add(this.cmdEditReference);
			this.panelReference.Controls.Add(this.lblUnits);
			this.panelReference.Controls.Add(this.ddlUnits);
			this.panelReference.Controls.Add(this.ddlReferenceObject);
			this.panelReference.Controls.Add(this.chkLockPerspective);
			this.panelReference.Description = "Reference plane";
			this.panelReference.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelReference.Location = new System.Drawing.Point(2, 120);
			this.panelReference.Name = "panelReference";
			this.panelReference.Size = new System.Drawing.Size(195, 110);
			this.panelReference.TabIndex = 1;
			// 
			// urlResetPerspective
			// 
			this.urlResetPerspective.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.urlResetPerspective.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.urlResetPerspective.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.urlResetPerspective.Location = new System.Drawing.Point(151, 20);
			this.urlResetPerspective.Name = "urlResetPerspective";
			this.urlResetPerspective.Size = new System.Drawing.Size(40, 14);
			this.urlResetPerspective.TabIndex = 1;
			this.urlResetPerspective.TabStop = true;
			this.urlResetPerspective.Text = "Reset";
			this.urlResetPerspective.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.urlResetPerspective.ToolTip = "Click for more information";
			this.urlResetPerspective.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlResetPerspective_LinkClicked);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label2.Location = new System.Drawing.Point(60, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 14);
			this.label2.TabIndex = 6;
			this.label2.Text = "Height";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label1.Location = new System.Drawing.Point(4, 68);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 14);
			this.label1.TabIndex = 4;
			this.label1.Text = "Width";
			// 
			// numGridHeight
			// 
			this.numGridHeight.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numGridHeight.DecimalPlaces = 2;
			this.numGridHeight.Location = new System.Drawing.Point(60, 84);
			this.numGridHeight.Maximum = new System.Decimal(new int[] {
																		  999,
																		  0,
																		  0,
																		  0});
			this.numGridHeight.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.numGridHeight.Name = "numGridHeight";
			this.numGridHeight.Size = new System.Drawing.Size(56, 20);
			this.numGridHeight.TabIndex = 7;
			this.numGridHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numGridHeight.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numGridHeight.ValueDouble = 1;
			this.numGridHeight.ValueInt32 = 1;
			this.numGridHeight.ValueSingle = 1F;
			this.numGridHeight.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(numGridHeight_PropertyChanged);
			// 
			// numGridWidth
			// 
			this.numGridWidth.BackColor = System.Drawing.Color.WhiteSmoke;
			this.numGridWidth.DecimalPlaces = 2;
			this.numGridWidth.Location = new System.Drawing.Point(4, 84);
			this.numGridWidth.Maximum = new System.Decimal(new int[] {
																		 999,
																		 0,
																		 0,
																		 0});
			this.numGridWidth.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.numGridWidth.Name = "numGridWidth";
			this.numGridWidth.Size = new System.Drawing.Size(56, 20);
			this.numGridWidth.TabIndex = 5;
			this.numGridWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numGridWidth.Value = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numGridWidth.ValueDouble = 1;
			this.numGridWidth.ValueInt32 = 1;
			this.numGridWidth.ValueSingle = 1F;
			this.numGridWidth.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.numGridWidth_PropertyChanged);
			// 
			// cmdEditReference
			// 
			this.cmdEditReference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdEditReference.Enabled = false;
			this.cmdEditReference.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdEditReference.Location = new System.Drawing.Point(171, 40);
			this.cmdEditReference.Name = "cmdEditReference";
			this.cmdEditReference.Size = new System.Drawing.Size(21, 21);
			this.cmdEditReference.TabIndex = 3;
			this.cmdEditReference.Text = "...";
			this.cmdEditReference.ToolTip = "Edit reference";
			// 
			// lblUnits
			// 
			this.lblUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblUnits.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblUnits.Location = new System.Drawing.Point(116, 68);
			this.lblUnits.Name = "lblUnits";
			this.lblUnits.Size = new System.Drawing.Size(76, 14);
			this.lblUnits.TabIndex = 8;
			this.lblUnits.Text = "Units";
			// 
			// ddlUnits
			// 
			this.ddlUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ddlUnits.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlUnits.Filter = "";
			this.ddlUnits.Location = new System.Drawing.Point(116, 84);
			this.ddlUnits.Name = "ddlUnits";
			this.ddlUnits.Size = new System.Drawing.Size(76, 21);
			this.ddlUnits.TabIndex = 9;
			this.ddlUnits.Type = null;
			this.ddlUnits.XmlElement = null;
			this.ddlUnits.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ddlUnits_PropertyChanged);
			// 
			// ddlReferenceObject
			// 
			this.ddlReferenceObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ddlReferenceObject.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ddlReferenceObject.Enabled = false;
			this.ddlReferenceObject.Filter = "";
			this.ddlReferenceObject.Location = new System.Drawing.Point(4, 40);
			this.ddlReferenceObject.Name = "ddlReferenceObject";
			this.ddlReferenceObject.Size = new System.Drawing.Size(167, 21);
			this.ddlReferenceObject.TabIndex = 2;
			this.ddlReferenceObject.Text = "Default reference plane";
			this.ddlReferenceObject.XmlElement = null;
			// 
			// chkLockPerspective
			// 
			this.chkLockPerspective.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chkLockPerspective.Checked = true;
			this.chkLockPerspective.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkLockPerspective.Filter = "";
			this.chkLockPerspective.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkLockPerspective.Location = new System.Drawing.Point(4, 20);
			this.chkLockPerspective.Name = "chkLockPerspective";
			this.chkLockPerspective.Size = new System.Drawing.Size(144, 16);
			this.chkLockPerspective.TabIndex = 0;
			this.chkLockPerspective.Text = "Lock perspective";
			this.chkLockPerspective.XmlElement = null;
			this.chkLockPerspective.CheckedChanged += new System.EventHandler(this.chkPerspective_CheckedChanged);
			// 
			// panelBackground
			// 
			this.panelBackground.BackColor = System.Drawing.Color.Transparent;
			this.panelBackground.Controls.Add(this.lblGamma);
			this.panelBackground.Controls.Add(this.sliderGamma);
			this.panelBackground.Controls.Add(this.lblPart);
			this.panelBackground.Controls.Add(this.ddlPart);
			this.panelBackground.Cursor = System.Windows.Forms.Cursors.Default;
			this.panelBackground.Description = "Background";
			this.panelBackground.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelBackground.Location = new System.Drawing.Point(2, 2);
			this.panelBackground.Name = "panelBackground";
			this.panelBackground.Size = new System.Drawing.Size(195, 118);
			this.panelBackground.TabIndex = 3;
			// 
			// lblGamma
			// 
			this.lblGamma.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblGamma.Location = new System.Drawing.Point(4, 56);
			this.lblGamma.Name = "lblGamma";
			this.lblGamma.Size = new System.Drawing.Size(108, 14);
			this.lblGamma.TabIndex = 3;
			this.lblGamma.Text = "Gamma";
			// 
			// sliderGamma
			// 
			this.sliderGamma.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.sliderGamma.LargeChange = 10;
			this.sliderGamma.Location = new System.Drawing.Point(0, 73);
			this.sliderGamma.Maximum = 100;
			this.sliderGamma.Minimum = 1;
			this.sliderGamma.Name = "sliderGamma";
			this.sliderGamma.Size = new System.Drawing.Size(195, 45);
			this.sliderGamma.SmallChange = 10;
			this.sliderGamma.TabIndex = 1;
			this.sliderGamma.TickStyle = System.Windows.Forms.TickStyle.None;
			this.sliderGamma.Value = 20;
			this.sliderGamma.Scroll += new System.EventHandler(this.sliderGamma_Scroll);
			// 
			// contextmenu
			// 
			this.contextmenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuSelectAll,
																						this.mnuUnselectAll,
																						this.menuItem3,
																						this.mnuMoveToFront,
																						this.mnuMoveToBack,
																						this.menuItem6,
																						this.mnuDelete,
																						this.mnuDeleteAll,
																						this.menuItem9,
																						this.mnuProperties});
			// 
			// mnuSelectAll
			// 
			this.mnuSelectAll.Index = 0;
			this.mnuSelectAll.Text = "&Select all";
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
			// 
			// mnuUnselectAll
			// 
			this.mnuUnselectAll.Index = 1;
			this.mnuUnselectAll.Text = "&Unselect all";
			this.mnuUnselectAll.Click += new System.EventHandler(this.mnuUnselectAll_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// mnuMoveToFront
			// 
			this.mnuMoveToFront.Index = 3;
			this.mnuMoveToFront.Text = "Bring to &Front";
			this.mnuMoveToFront.Click += new System.EventHandler(this.mnuMoveToFront_Click);
			// 
			// mnuMoveToBack
			// 
			this.mnuMoveToBack.Index = 4;
			this.mnuMoveToBack.Text = "Send to &Back";
			this.mnuMoveToBack.Click += new System.EventHandler(this.mnuMoveToBack_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "-";
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 6;
			this.mnuDelete.Text = "&Delete";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuDeleteAll
			// 
			this.mnuDeleteAll.Index = 7;
			this.mnuDeleteAll.Text = "Delete &All";
			this.mnuDeleteAll.Click += new System.EventHandler(this.mnuDeleteAll_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 8;
			this.menuItem9.Text = "-";
			// 
			// mnuProperties
			// 
			this.mnuProperties.Checked = true;
			this.mnuProperties.Index = 9;
			this.mnuProperties.RadioCheck = true;
			this.mnuProperties.Text = "&Properties...";
			this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
			// 
			// drawingCanvas
			// 
			this.drawingCanvas.ActiveToolType = Layer.DrawingToolType.Pointer;
			this.drawingCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.drawingCanvas.Gamma = 1F;
			this.drawingCanvas.HelpTopic = null;
			this.drawingCanvas.Image = null;
			this.drawingCanvas.IsDirty = false;
			this.drawingCanvas.Location = new System.Drawing.Point(0, 0);
			this.drawingCanvas.Name = "drawingCanvas";
			this.drawingCanvas.PixelAspectRatioType = com.taldaza.Common.PixelAspectRatioType.Square;
			this.drawingCanvas.ShowGradient = false;
			this.drawingCanvas.Size = new System.Drawing.Size(461, 496);
			this.drawingCanvas.TabIndex = 4;
			this.drawingCanvas.ZoomLevel = 1F;
			// 
			// PictureViewer
			// 
			this.ContextMenu = this.contextmenu;
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.panelTop);
			this.Name = "PictureViewer";
			this.Size = new System.Drawing.Size(680, 536);
			this.Load += new System.EventHandler(this.PictureViewer_Load);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelProperties.ResumeLayout(false);
			this.panelObjects.ResumeLayout(false);
			this.panelReference.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGridHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGridWidth)).EndInit();
			this.panelBackground.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sliderGamma)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
        
		private void ddlZoom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The percent sign is stripped and the number scaled; for example, "150%" gives 150
			// and a ZoomLevel of 1.5.
			int val = Parser.ToInt32(ddlZoom.Text.Replace("%", ""));
			ZoomLevel = val / 100f;
		}

		/// <summary>
		/// Each button is tested on its own, and the zoom buttons also rewrite ddlZoom's text to
		/// match the new level.
		/// </summary>
		private void toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == cmdShow)
				ShowImage();
			if (e.Button == cmdOpen)
				OpenImage();
			if (e.Button == cmdSave)
				SaveImage();
			if (e.Button == cmdZoomIn)
			{
				// The level steps by 0.1 only while it is below 5, and the text is truncated to
				// whole percent. For example, 1 becomes 1.1, which shows as "110%".
				if (ZoomLevel < 5) ZoomLevel += .1f;
				ddlZoom.Text = ((int)(ZoomLevel * 100)) + "%";
			}
			if (e.Button == cmdZoomOut)
			{
				// The level steps down only while it is above 0.1.
				if (ZoomLevel > 0.1f) ZoomLevel -= .1f;
				ddlZoom.Text = ((int)(ZoomLevel * 100)) + "%";
			}
			if (e.Button == cmdZoomReset)
			{
				ZoomLevel = 1;
				ddlZoom.Text = ((int)(ZoomLevel * 100)) + "%";
			}
			if (e.Button == cmdToolSelect)
				CommandPointer();
			if (e.Button == cmdToolText)
				CommandText();
			if (e.Button == cmdToolLine)
				CommandLine();
			if (e.Button == cmdToolRectangle)
				CommandRectangle();
			if (e.Button == cmdToolEllipse)
				CommandEllipse();
			if (e.Button == cmdToolPencil)
				CommandPolygon();
			if (e.Button == cmdToolImage)
				CommandImage();
			if (e.Button == cmdToolAngle)
				CommandAngle();
			if (e.Button == cmdDelete)
				CommandDelete();
		}
		
		private void mnuSelectAll_Click(object sender, System.EventArgs e)
		{
			drawingCanvas.ActiveLayer.SelectAll();
		}

		private void mnuUnselectAll_Click(object sender, System.EventArgs e)
		{
			drawingCanvas.ActiveLayer.UnselectAll();
		}

		private void mnuMoveToFront_Click(object sender, System.EventArgs e)
		{
			drawingCanvas.ActiveLayer.MoveSelectionToFront();
		}

		private void mnuMoveToBack_Click(object sender, System.EventArgs e)
		{
			drawingCanvas.ActiveLayer.MoveSelectionToBack();
		}

		/// <summary>
		/// Unlike CommandDelete, both menu deletes act at once with no confirmation question.
		/// </summary>
		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			drawingCanvas.ActiveLayer.Delete();
		}

		private void mnuDeleteAll_Click(object sender, System.EventArgs e)
		{
			drawingCanvas.ActiveLayer.DeleteAll();
		}

		private void mnuProperties_Click(object sender, System.EventArgs e)
		{
			// Only the button state flips here; SetState applies it to the panel and the menu
			// check on the next idle pass.
			cmdShowProperties.Pushed = !cmdShowProperties.Pushed;
		}
		
		private void OnIdle(object sender, EventArgs e)
		{
			SetState();
		}

		/// <summary>
		/// Each file whose extension appears in the list is loaded and added to the active list at
		/// its natural size, at y 0. Images are staggered 20 px apart along x, starting at 20, so
		/// three images land at x 20, 40 and 60. The offset advances only for files that are added.
		/// </summary>
		public void DropFiles(Array filenames)
		{
			int pos = 20;
			

			foreach (string s in filenames)
			{
				FileInfo fi = new FileInfo(s);
				string ext = fi.Extension.ToLower();
				string exts = ".bmp|.gif|.jpg|.jpeg|.png|.tif|.tiff";
				if (exts.IndexOf(ext) > -1)
				{
					Image img = BitmapProcessor.FromFile(s);
					DrawImage image = new DrawImage(pos, 0, img.Width, img.Height);
					image.Image = img;
					drawingCanvas.ActiveGraphicsList.Add(image);
					pos += 20;
				}
			}
			Refresh();
		}

		protected virtual void OnPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Edits in the properties editor only need the canvas to repaint; child controls are
			// invalidated too.
			drawingCanvas.Invalidate(true);
		}

		protected virtual void OnGraphicsListChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// List edits can change the selection, so the editor is reloaded before the repaint.
			editProperties.Properties = drawingCanvas.ActiveLayer.GraphicsList.GetSelectedProperties();
			drawingCanvas.Invalidate(true);
		}

		private void OnDrawingCanvasMouseDown(object sender, MouseEventArgs e)
		{
			// The editor is reloaded on both press and release, so it shows the selection before
			// and after the canvas handles the click.
			editProperties.Properties = drawingCanvas.ActiveLayer.GraphicsList.GetSelectedProperties();
		}

		private void OnDrawingCanvasMouseUp(object sender, MouseEventArgs e)
		{
			editProperties.Properties = drawingCanvas.ActiveLayer.GraphicsList.GetSelectedProperties();
		}

		private void OnAspectRatioChanged(object sender, EventArgs e)
		{
			// The cast assumes the selected value is a PixelAspectRatioType, which holds once
			// InitializeControls has set ddlPart.Type.
			drawingCanvas.PixelAspectRatioType = (PixelAspectRatioType)ddlPart.SelectedValue;
		}
		private void urlResetPerspective_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Resets the active layer's perspective, then repaints the canvas so the change
			// appears.
			drawingCanvas.ActiveLayer.ResetPerspective();
			drawingCanvas.Invalidate(true);
		}

		private void OnCollapsedStateChanged(object sender, EventArgs e)
		{
			// Deselect all to prevent editing of grid
			drawingCanvas.ActiveLayer.UnselectAll();

			// Set grid visibility according to grid plane state
			Layer.Grid.Selected = panelReference.Expanded;
			// The grid is both selected and visible only while the reference panel is expanded.
			Layer.Grid.Visible = panelReference.Expanded;

			// Update selection
			editProperties.Properties = drawingCanvas.ActiveLayer.GraphicsList.GetSelectedProperties();
			
			// Refresh drawing
			drawingCanvas.Invalidate(true);
		}

		private void chkPerspective_CheckedChanged(object sender, System.EventArgs e)
		{
			// Mirrors the checkbox into the grid; the designer starts the checkbox checked.
			Layer.Grid.LockPerspective = chkLockPerspective.Checked;
		}

		private void sliderGamma_Scroll(object sender, System.EventArgs e)
		{
			// The slider runs from 1 to 100, so gamma runs from 0.05 to 5. The default value of 20
			// gives 20 × 5 / 100 = 1.0, which matches the designer's Gamma of 1F.
			drawingCanvas.Gamma = sliderGamma.Value * 5f / sliderGamma.Maximum;
			drawingCanvas.Invalidate();
		}

		private void PictureViewer_Load(object sender, System.EventArgs e)
		{
			// All three side panels start collapsed when the control loads.
			panelBackground.Collapse();
			panelReference.Collapse();
			panelObjects.Collapse();
		}

		private void numGridWidth_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The value is limited by the designer to 1 through 999, with two decimals.
			Layer.Grid.Width = numGridWidth.ValueSingle;
			drawingCanvas.Invalidate(true);
		}

		private void numGridHeight_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Same as the width handler, for the grid height.
			Layer.Grid.Height = numGridHeight.ValueSingle;
			drawingCanvas.Invalidate(true);
		}

		private void ddlUnits_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Any failure in the cast or the assignment is swallowed, and the canvas is still
			// repainted.
			try{Layer.Homography.Units = (DistanceUnits)ddlUnits.SelectedValue ;}
			catch{}
			drawingCanvas.Invalidate(true);
		}
	}
}
