/*
 * Provides the dialog that edits the application's stored settings and the user's online account.
 * When the form loads, InitializeSettings reads each setting string through Global.GetAppSetting,
 * converts it with Parser or ColorManager, and places it in a control on one of seven tabs.
 * Pressing OK runs SaveSettings, which writes each control back under the same key as a string,
 * then closes the form. The Default button resets the stored settings and reloads them into the
 * controls. The Online tab saves and checks the account credentials and shows update status. The
 * Files tab lets the user view and clear the cache directory.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using com.taldaza.Wizard;
using com.taldaza.Wizard.Controls;

using com.taldaza.Common;

#endregion

namespace com.taldaza.Wizard.Forms {
	/// <summary>
	/// Dialog for editing the application settings.
	/// </summary>
	public class FormSettings : com.taldaza.Wizard.Forms.FormStandard {

		#region Instance Variables

		/// <summary>
		/// Reset button, wired to cmdReset_Click in InitializeComponent.
		/// </summary>
		private com.taldaza.Wizard.Controls.Button cmdDefault;
		private com.taldaza.Wizard.Controls.TabControl tabs;
		private com.taldaza.Wizard.Controls.TabPage tabOnline;
		private com.taldaza.Wizard.Controls.GroupBox dortebexGroupBox2;
		private com.taldaza.Wizard.Controls.Label lblLastChecked;
		/// <summary>
		/// Read-only status box. DisplayOnlineStatus and VerifyUserAccount both write to it, so
		/// whichever writes last decides what the user sees.
		/// </summary>
		private com.taldaza.Wizard.Controls.TextBoxMemo txtMessage;
		private com.taldaza.Wizard.Controls.Button cmdVerify;
		private com.taldaza.Wizard.Controls.LinkLabel lblLink;
		private com.taldaza.Wizard.Controls.GroupBox dortebexGroupBox1;
		private com.taldaza.Wizard.Controls.Label lblPassword2;
		private com.taldaza.Wizard.Controls.Label lblPassword1;
		private com.taldaza.Wizard.Controls.Label lblEmail;
		/// <summary>
		/// Second password box. VerifyUserAccount compares it with txtPassword1 and saves the
		/// credentials only when the two are equal.
		/// </summary>
		private com.taldaza.Wizard.Controls.TextBox txtPassword2;
		private com.taldaza.Wizard.Controls.TextBox txtPassword1;
		private com.taldaza.Wizard.Controls.TextBox txtEmail;
		private com.taldaza.Wizard.Controls.GroupBox dortebexGroupBox4;
		private com.taldaza.Wizard.Controls.TextBox txtUriTemplatesReports;
		private com.taldaza.Wizard.Controls.Label dortebexLabel7;
		private com.taldaza.Wizard.Controls.TextBox txtUriTemplates;
		private com.taldaza.Wizard.Controls.Label dortebexLabel8;
		private com.taldaza.Wizard.Controls.GroupBox dortebexGroupBox3;
		private com.taldaza.Wizard.Controls.TextBox txtUriManualLocal;
		private com.taldaza.Wizard.Controls.Label dortebexLabel4;
		private com.taldaza.Wizard.Controls.TextBox txtUriDatabaseOnline;
		private com.taldaza.Wizard.Controls.Label dortebexLabel3;
		private com.taldaza.Wizard.Controls.TextBox txtUriDatabaseLocal;
		private com.taldaza.Wizard.Controls.Label dortebexLabel2;
		private com.taldaza.Wizard.Controls.TextBox txtUriDORTEBEXArchives;
		private com.taldaza.Wizard.Controls.Label dortebexLabel1;
		private com.taldaza.Wizard.Controls.TabPage tabRendering;
		private com.taldaza.Wizard.Controls.GroupBox grpStickFigures;
		private com.taldaza.Wizard.Controls.NumericUpDown numSegmentHistoryAttenuation2;
		private com.taldaza.Wizard.Controls.NumericUpDown numSegmentHistoryAttenuation1;
		private com.taldaza.Wizard.Controls.NumericUpDown numReflectionAttenuation;
		private com.taldaza.Wizard.Controls.Label dortebexLabel6;
		private com.taldaza.Wizard.Controls.Label dortebexLabel9;
		private com.taldaza.Wizard.Controls.Label dortebexLabel5;
		private com.taldaza.Wizard.Controls.GroupBox grpRendering;
		private com.taldaza.Wizard.Controls.NumericUpDown numFogDensity;
		private com.taldaza.Wizard.Controls.CheckBox chkFogEnable;
		private com.taldaza.Wizard.Controls.CheckBox chkZBufferEnable;
		private com.taldaza.Wizard.Controls.DropDownList ddlPresentationInterval;
		private com.taldaza.Wizard.Controls.Label lblPresentationInterval;
		private com.taldaza.Wizard.Controls.TabPage tabReports;
		private com.taldaza.Wizard.Controls.GroupBox dortebexGroupBox5;
		private com.taldaza.Wizard.Controls.TextBox txtReportDefaultTemplate;
		private com.taldaza.Wizard.Controls.Label dortebexLabel10;
		private com.taldaza.Wizard.Controls.TextBox txtReportDefaultStyle;
		private com.taldaza.Wizard.Controls.Label lblReportDefaultStyle;
		private com.taldaza.Wizard.Controls.TextBox txtReportDefaultLayout;
		private com.taldaza.Wizard.Controls.Label lblReportDefaultLayout;
		private com.taldaza.Wizard.Controls.PanelBackground panelMain;
		private com.taldaza.Wizard.Controls.GroupBox panelReportsPreview;
		private com.taldaza.Wizard.Controls.Label dortebexLabel11;
		private com.taldaza.Wizard.Controls.DropDownList ddlReportPreviewWith;
		private com.taldaza.Wizard.Controls.CheckBox chkReportSaveXML;
		private com.taldaza.Wizard.Controls.GroupBox panelReportsStatistics;
		private com.taldaza.Wizard.Controls.NumericUpDown numStatisticsAlphaDefault;
		private com.taldaza.Wizard.Controls.CheckBox chkOverrideAlpha;
		private com.taldaza.Wizard.Controls.Label dortebexLabel12;
		private com.taldaza.Wizard.Controls.DropDownList ddlReportViewWith;
		/// <summary>
		/// Has DialogResult.OK and is the form's AcceptButton, so pressing Enter also runs
		/// cmdOkay_Click and saves.
		/// </summary>
		private com.taldaza.Wizard.Controls.Button cmdOkay;
		private com.taldaza.Wizard.Controls.TabPage tabForms;
		private com.taldaza.Wizard.Controls.GroupBox grpFormBehavior;
		private com.taldaza.Wizard.Controls.CheckBox chkFormConfirmRemoveNodeFromTree;
		private com.taldaza.Wizard.Controls.CheckBox chkFormConfirmExit;
		private com.taldaza.Wizard.Controls.GroupBox grpForms;
		private com.taldaza.Wizard.Controls.CheckBox chkFormKeepDocumentationSynchronized;
		private com.taldaza.Wizard.Controls.CheckBox chkFormRememberSizeAndLocation;
		private com.taldaza.Wizard.Controls.GroupBox grpCalibrationVideos;
		/// <summary>
		/// The six file selectors are enabled by numCameras_ValueChanged according to the camera
		/// count. Their file names are loaded and saved whether or not they are enabled.
		/// </summary>
		private com.taldaza.Wizard.Controls.FileSelector fsCamera1;
		private com.taldaza.Wizard.Controls.FileSelector fsCamera2;
		private com.taldaza.Wizard.Controls.FileSelector fsCamera3;
		private com.taldaza.Wizard.Controls.FileSelector fsCamera4;
		private com.taldaza.Wizard.Controls.FileSelector fsCamera5;
		private com.taldaza.Wizard.Controls.FileSelector fsCamera6;
		private com.taldaza.Wizard.Controls.Label lblCamera1;
		private com.taldaza.Wizard.Controls.Label lblCamera2;
		private com.taldaza.Wizard.Controls.Label lblCamera3;
		private com.taldaza.Wizard.Controls.Label lblCamera4;
		private com.taldaza.Wizard.Controls.Label lblCamera5;
		private com.taldaza.Wizard.Controls.Label lblCamera6;
		/// <summary>
		/// Limited to 1..6 by the designer. No setting is read into it, so it keeps its designer
		/// value of 1 or whatever the user last chose.
		/// </summary>
		private com.taldaza.Wizard.Controls.NumericUpDown numCameras;
		private com.taldaza.Wizard.Controls.Label dortebexLabel13;
		private com.taldaza.Wizard.Controls.GroupBox grpDataCollection;
		private com.taldaza.Wizard.Controls.CheckBox chkChangeCamera;
		private com.taldaza.Wizard.Controls.CheckBox chkShowCommunication;
		private com.taldaza.Wizard.Controls.TabPage tabVideo;
		private com.taldaza.Wizard.Controls.TabPage tabFiles;
		private com.taldaza.Wizard.Controls.TabPage tabCharts;
		private com.taldaza.Wizard.Controls.GroupBox grpQuickChart;
		private com.taldaza.Wizard.Controls.Label lblMarkerType;
		private com.taldaza.Wizard.Controls.DropDownList ddlChartEventMarkerType;
		private com.taldaza.Wizard.Controls.Label dortebexLabel14;
		private com.taldaza.Wizard.Controls.Label dortebexLabel15;
		private com.taldaza.Wizard.Controls.NumericUpDown numChartEventMarkerSize;
		private com.taldaza.Wizard.Controls.NumericUpDown numChartEventMarkerWidth;
		private com.taldaza.Wizard.Controls.GroupBox grpRenderingColors;
		private com.taldaza.Wizard.Controls.ColorSelector colBackground;
		private com.taldaza.Wizard.Controls.ColorSelector colGrid;
		private com.taldaza.Wizard.Controls.ColorSelector colText;
		private com.taldaza.Wizard.Controls.Label label2;
		private com.taldaza.Wizard.Controls.Label label3;
		private com.taldaza.Wizard.Controls.GroupBox grpTrail;
		private com.taldaza.Wizard.Controls.NumericUpDown numTrailDuration;
		private com.taldaza.Wizard.Controls.NumericUpDown numTrailCount;
		private com.taldaza.Wizard.Controls.ColorSelector colClueBorder;
		private com.taldaza.Wizard.Controls.GroupBox grpCache;
		private com.taldaza.Wizard.Controls.Button cmdClearMemory;
		private com.taldaza.Wizard.Controls.Button cmdClearDownloads;
		private com.taldaza.Wizard.Controls.Label lblCache;
		private com.taldaza.Wizard.Controls.Button cmdShowDownloads;
		private com.taldaza.Wizard.Controls.Label lblLogFileName;
		private com.taldaza.Wizard.Controls.GroupBox grpLogFile;
		private com.taldaza.Wizard.Controls.CheckBox chkLogFileEnabled;
		private com.taldaza.Wizard.Controls.TextBox txtLogFileName;
		/// <summary>
		/// The designer leaves Type null; InitializeSettings assigns the Documentation enum type
		/// before applying the stored value.
		/// </summary>
		private com.taldaza.Wizard.Controls.DropDownListEnum ddlDocumentation;
		private com.taldaza.Wizard.Controls.Label lblDocumentation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// constructor
		/// </summary>
		public FormSettings() {
			// Only builds the controls. Stored values are not loaded until the Load event runs
			// InitializeSettings.
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Initialize form
		/// </summary>
		private void InitializeSettings() {

			// online
			DisplayOnlineStatus();
			// The account fields come from Global.Borg.User, not from the app settings.
			// SaveSettings does not write them; only VerifyUserAccount stores them.
			txtEmail.Text = Global.Borg.User.Email;
			txtPassword1.Text = Global.Borg.User.Password;
			// Both password boxes receive the same stored value, so the match check in
			// VerifyUserAccount passes as long as neither box is edited.
			txtPassword2.Text = Global.Borg.User.Password;

			// data collection
			numCameras_ValueChanged(this, null);
			fsCamera1.FileName = Global.GetAppSetting("LastCalibrationVideo1");
			fsCamera2.FileName = Global.GetAppSetting("LastCalibrationVideo2");
			fsCamera3.FileName = Global.GetAppSetting("LastCalibrationVideo3");
			fsCamera4.FileName = Global.GetAppSetting("LastCalibrationVideo4");
			fsCamera5.FileName = Global.GetAppSetting("LastCalibrationVideo5");
			fsCamera6.FileName = Global.GetAppSetting("LastCalibrationVideo6");

			// Booleans are stored as text. SaveSettings writes them with bool.ToString, which
			// gives "True" or "False".
			chkChangeCamera.Checked = Parser.ToBoolean(Global.GetAppSetting("DataCollectionAllowChangeCameraSettings"));
			chkShowCommunication.Checked = Parser.ToBoolean(Global.GetAppSetting("DataCollectionShowCommunicationSettings"));

			// files
			txtUriDORTEBEXArchives.Text = Global.GetAppSetting("UriDORTEBEXArchives");
			txtUriDatabaseLocal.Text = Global.GetAppSetting("UriDatabaseLocal");
			txtUriDatabaseOnline.Text = Global.GetAppSetting("UriDatabaseOnline");
			txtUriManualLocal.Text = Global.GetAppSetting("UriManualLocal");
			txtUriTemplates.Text = Global.GetAppSetting("UriTemplates");
			txtUriTemplatesReports.Text = Global.GetAppSetting("UriTemplatesReports");

			// Shows the same directory that the Show files and Clear cache buttons act on.
			lblCache.Text = FileManager.CacheDirectory;

			// rendering
			ddlPresentationInterval.Items.Clear();
			ddlPresentationInterval.Items.Add("Default");
			ddlPresentationInterval.Items.Add("Immediate");
			// An item is selected only if the stored text equals one of the strings added above.
			// SaveSettings writes the selected item's text back under the same key.
			ddlPresentationInterval.SelectedItem = Global.GetAppSetting("PresentationInterval");
			chkZBufferEnable.Checked = Parser.ToBoolean(Global.GetAppSetting("ZBufferEnable"));
			
			chkFogEnable.Checked = Parser.ToBoolean(Global.GetAppSetting("FogEnable"));
			// Setting Checked to the value it already has does not raise CheckedChanged. The
			// handler is therefore called directly so numFogDensity's Enabled state always matches
			// the checkbox.
			chkFogEnable_CheckedChanged(this, null);
			// NumericUpDown.Value throws if the value is outside Minimum..Maximum. For fog density
			// that range is 0 to 1, in steps of 0.01.
			numFogDensity.Value = Parser.ToDecimal(Global.GetAppSetting("FogDensity"));			

			// The three attenuation boxes each accept 0 to 1, in steps of 0.01.
			numReflectionAttenuation.Value = Parser.ToDecimal(Global.GetAppSetting("ReflectionAttenuation"));
			numSegmentHistoryAttenuation1.Value = Parser.ToDecimal(Global.GetAppSetting("SegmentHistoryAttenuation1"));
			numSegmentHistoryAttenuation2.Value = Parser.ToDecimal(Global.GetAppSetting("SegmentHistoryAttenuation2"));
			
			// The integer converts implicitly to decimal. It must fall within the box's range of 1
			// to 99.
			numTrailCount.Value = Parser.ToInt32(Global.GetAppSetting("RendererPointTrailCount"));
			// Trail duration ranges from 0 to 2, in steps of 0.1.
			numTrailDuration.Value = Parser.ToDecimal(Global.GetAppSetting("RendererPointTrailDuration"));

			// ColorManager.FromString is paired with ColorManager.ToString in SaveSettings, so
			// each color goes out and back through the same text form.
			colBackground.Value = ColorManager.FromString(Global.GetAppSetting("RendererBackgroundColor"));
			colGrid.Value = ColorManager.FromString(Global.GetAppSetting("RendererGridColor"));
			colText.Value = ColorManager.FromString(Global.GetAppSetting("RendererTextColor"));
			colClueBorder.Value = ColorManager.FromString(Global.GetAppSetting("RendererClueBorderColor"));

			// reports
			txtReportDefaultTemplate.Text = Global.GetAppSetting("ReportDefaultTemplate");
			txtReportDefaultLayout.Text = Global.GetAppSetting("ReportDefaultLayout");
			txtReportDefaultStyle.Text = Global.GetAppSetting("ReportDefaultStyle");
			chkReportSaveXML.Checked = Parser.ToBoolean(Global.GetAppSetting("ReportSaveXML"));
			// Called directly for the same reason as the fog handler: the preview list is enabled
			// only while saving the XML report is checked.
			chkReportSaveXML_CheckedChanged(this, null);

			ddlReportPreviewWith.Items.Clear();
			ddlReportPreviewWith.Items.Add("Default XML");
			ddlReportPreviewWith.Items.Add("Template Editor");
			// The stored text must be exactly "Default XML" or "Template Editor" to be selected.
			ddlReportPreviewWith.SelectedItem = Global.GetAppSetting("ReportPreviewWith");

			ddlReportViewWith.Items.Clear();
			ddlReportViewWith.Items.Add("Default HTML");
			ddlReportViewWith.Items.Add("Report Viewer");
			ddlReportViewWith.SelectedItem = Global.GetAppSetting("ReportViewWith");

			chkOverrideAlpha.Checked = Parser.ToBoolean(Global.GetAppSetting("StatisticsAlphaOverride"));
			// Syncs numStatisticsAlphaDefault.Enabled with the checkbox, even when setting Checked
			// raised no event.
			chkOverrideAlpha_CheckedChanged(this, null);
			// Alpha accepts values from 0.0001 to 0.1, with four decimal places. The designer's
			// starting value is 0.01.
			numStatisticsAlphaDefault.Value = Parser.ToDecimal(Global.GetAppSetting("StatisticsAlphaDefault"));

			// forms
			chkFormConfirmRemoveNodeFromTree.Checked = Parser.ToBoolean(Global.GetAppSetting("FormConfirmRemoveNodeFromTree"));
			chkFormConfirmExit.Checked = Parser.ToBoolean(Global.GetAppSetting("FormConfirmExit"));
			chkFormRememberSizeAndLocation.Checked = Parser.ToBoolean(Global.GetAppSetting("FormRememberSizeAndLocation"));
			chkFormKeepDocumentationSynchronized.Checked = Parser.ToBoolean(Global.GetAppSetting("FormKeepDocumentationSynchronized"));

			chkLogFileEnabled.Checked = Parser.ToBoolean(Global.GetAppSetting("LogFileEnabled"));
			// Enables txtLogFileName only while logging is checked.
			chkLogFileEnabled_CheckedChanged(this, null);
			txtLogFileName.Text = Global.GetAppSetting("LogFileName");

			ddlDocumentation.Type = typeof(Documentation);
			// The stored text is passed to SetValue. SaveSettings writes back the text of the
			// selected item.
			ddlDocumentation.SetValue(Global.GetAppSetting("Documentation"));

			// charts
			ddlChartEventMarkerType.Items.Clear();
			ddlChartEventMarkerType.Items.Add("Circle");
			ddlChartEventMarkerType.Items.Add("Cross 1");
			ddlChartEventMarkerType.Items.Add("Cross 2");
			ddlChartEventMarkerType.Items.Add("Filled Circle");
			ddlChartEventMarkerType.Items.Add("Filled Square");
			ddlChartEventMarkerType.Items.Add("Filled Triangle");
			ddlChartEventMarkerType.Items.Add("Square");
			ddlChartEventMarkerType.Items.Add("Triangle");
			ddlChartEventMarkerType.SelectedItem = Global.GetAppSetting("ChartEventMarkerType");
			// Marker size is a whole number from 1 to 25. Marker width runs from 0.5 to 10, in
			// steps of 0.5.
			numChartEventMarkerSize.Value = Parser.ToDecimal(Global.GetAppSetting("ChartEventMarkerSize"));
			numChartEventMarkerWidth.Value = Parser.ToDecimal(Global.GetAppSetting("ChartEventMarkerWidth"));
		}

		/// <summary>
		/// Save all settings
		/// </summary>
		private void SaveSettings() {

			// files
			Global.SetAppSetting("UriDORTEBEXArchives", txtUriDORTEBEXArchives.Text);
			// Writes back each key that InitializeSettings reads, under the same names. The
			// account email and password are not among them.
			Global.SetAppSetting("UriDatabaseLocal", txtUriDatabaseLocal.Text);
			Global.SetAppSetting("UriDatabaseOnline", txtUriDatabaseOnline.Text);
			Global.SetAppSetting("UriManualLocal", txtUriManualLocal.Text);
			Global.SetAppSetting("UriTemplates", txtUriTemplates.Text);
			Global.SetAppSetting("UriTemplatesReports", txtUriTemplatesReports.Text);

			// bool.ToString produces "True" or "False", which Parser.ToBoolean reads back on the
			// next load.
			Global.SetAppSetting("DataCollectionAllowChangeCameraSettings", chkChangeCamera.Checked.ToString());
			Global.SetAppSetting("DataCollectionShowCommunicationSettings", chkShowCommunication.Checked.ToString());

			Global.SetAppSetting("LastCalibrationVideo1", fsCamera1.FileName);
			Global.SetAppSetting("LastCalibrationVideo2", fsCamera2.FileName);
			Global.SetAppSetting("LastCalibrationVideo3", fsCamera3.FileName);
			Global.SetAppSetting("LastCalibrationVideo4", fsCamera4.FileName);
			Global.SetAppSetting("LastCalibrationVideo5", fsCamera5.FileName);
			Global.SetAppSetting("LastCalibrationVideo6", fsCamera6.FileName);

			// rendering

			Global.SetAppSetting("PresentationInterval", ddlPresentationInterval.SelectedItem.ToString());
			Global.SetAppSetting("ZBufferEnable", chkZBufferEnable.Checked.ToString());

			Global.SetAppSetting("FogEnable", chkFogEnable.Checked.ToString());
			// decimal.ToString uses the current culture. For example, 0.25 is written as "0,25"
			// under a culture that uses a comma decimal separator.
			Global.SetAppSetting("FogDensity", numFogDensity.Value.ToString());

			Global.SetAppSetting("ReflectionAttenuation", numReflectionAttenuation.Value.ToString());
			Global.SetAppSetting("SegmentHistoryAttenuation1", numSegmentHistoryAttenuation1.Value.ToString());
			Global.SetAppSetting("SegmentHistoryAttenuation2", numSegmentHistoryAttenuation2.Value.ToString());

			// The count box has no decimal places, so this writes whole numbers such as "5", which
			// Parser.ToInt32 reads back.
			Global.SetAppSetting("RendererPointTrailCount", numTrailCount.Value.ToString());
			Global.SetAppSetting("RendererPointTrailDuration", numTrailDuration.Value.ToString());

			Global.SetAppSetting("RendererBackgroundColor", ColorManager.ToString(colBackground.Value));
			Global.SetAppSetting("RendererGridColor", ColorManager.ToString(colGrid.Value));
			Global.SetAppSetting("RendererTextColor", ColorManager.ToString(colText.Value));
			Global.SetAppSetting("RendererClueBorderColor", ColorManager.ToString(colClueBorder.Value));

			// reports
			Global.SetAppSetting("ReportDefaultTemplate", txtReportDefaultTemplate.Text);
			Global.SetAppSetting("ReportDefaultLayout", txtReportDefaultLayout.Text);
			Global.SetAppSetting("ReportDefaultStyle", txtReportDefaultStyle.Text);
			Global.SetAppSetting("ReportSaveXML", chkReportSaveXML.Checked.ToString());
			Global.SetAppSetting("ReportPreviewWith", ddlReportPreviewWith.SelectedItem.ToString());
			Global.SetAppSetting("ReportViewWith", ddlReportViewWith.SelectedItem.ToString());
			Global.SetAppSetting("StatisticsAlphaOverride", chkOverrideAlpha.Checked.ToString());
			Global.SetAppSetting("StatisticsAlphaDefault", numStatisticsAlphaDefault.Value.ToString());

			// forms
			Global.SetAppSetting("FormConfirmRemoveNodeFromTree", chkFormConfirmRemoveNodeFromTree.Checked.ToString());
			Global.SetAppSetting("FormConfirmExit", chkFormConfirmExit.Checked.ToString());
			Global.SetAppSetting("FormRememberSizeAndLocation", chkFormRememberSizeAndLocation.Checked.ToString());
			Global.SetAppSetting("FormKeepDocumentationSynchronized", chkFormKeepDocumentationSynchronized.Checked.ToString());

			Global.SetAppSetting("LogFileEnabled", chkLogFileEnabled.Checked.ToString());
			Global.SetAppSetting("LogFileName", txtLogFileName.Text);
			// Stores the enum item's text, which SetValue receives on the next load.
			Global.SetAppSetting("Documentation", ddlDocumentation.SelectedItem.ToString());

			Global.SetAppSetting("ChartEventMarkerType", ddlChartEventMarkerType.SelectedItem.ToString());
			Global.SetAppSetting("ChartEventMarkerSize", numChartEventMarkerSize.Value.ToString());
			Global.SetAppSetting("ChartEventMarkerWidth", numChartEventMarkerWidth.Value.ToString());
		}

		/// <summary>
		/// Display status
		/// </summary>
		private void DisplayOnlineStatus() {
			try {
				// When no "Last Verified" registry value exists, the default DateTime.Now is used,
				// so the label shows the current time.
				lblLastChecked.Text = "Last checked on " + Global.Registry.GetValue("Last Verified", DateTime.Now).ToString();
				// The non-short-circuit | evaluates both IsLatestVersion and WillExpireSoon every
				// time. The version message is shown if the version is not the latest or will
				// expire soon.
				if (!Global.Borg.IsLatestVersion() | Global.Borg.WillExpireSoon()) {
					txtMessage.Text = Global.Borg.GetLocalApplicationVersionExpirationMessage();
				} else {
					txtMessage.Text = "No updates available at this time";
				}
			} catch {
				// Any exception during the check shows the same text as the up-to-date case, so
				// the user cannot tell a failed check from no updates.
				txtMessage.Text = "No updates available at this time";
			}
		}

		/// <summary>
		/// Verify settings
		/// </summary>
		private void VerifyUserAccount() {
			// The wait cursor covers both the status refresh and the account check, and is
			// restored at the end.
			this.Cursor = Cursors.WaitCursor;

			// Status is refreshed first, so on a successful check txtMessage keeps the update
			// text. Failure messages below overwrite it.
			DisplayOnlineStatus();

			try {
				// string.Equals here is an ordinal, case-sensitive comparison of the two password
				// boxes.
				if (txtPassword1.Text.Equals(txtPassword2.Text)) {
					Global.Borg.User.Email = txtEmail.Text;
					Global.Borg.User.Password = txtPassword1.Text;
					// The credentials are saved before CheckUser runs, so they remain stored even
					// when the check then reports a log-on failure.
					Global.Borg.User.Save();

					if (!Global.Borg.CheckUser()) {
						txtMessage.Text = "Cannot log you on. Please make sure you entered the correct credentials.";
					}

				} else {
					txtMessage.Text = "Passwords do not match. Please try again.";
				}
			} catch (Exception ex) {
				// All exceptions from saving or checking end here: they are traced and replaced by
				// a connectivity message. Because of this, control always reaches the cursor
				// reset.
				Global.Trace(ex);
				txtMessage.Text = "Unable to check status. Please make sure you are connected to the internet.";
			}

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Reset application settings
		/// </summary>
		private void Reset() {
			// The confirmation is the only guard, since ResetAppSettings replaces the stored
			// values at once.
			string message = "You are about to reset all settings to their defaults. All your changes will be lost. Are you sure you want to continue?";
			if (Global.ShowYesNoQuestion(message) == DialogResult.Yes) {
				Global.ResetAppSettings();
				// Reloading puts the default values into every control and discards unsaved edits.
				// This is the second caller of InitializeSettings and the reason it clears its
				// lists before filling them.
				InitializeSettings();
				Global.ShowMessage("Your settings have been reset to their defaults");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components is never assigned in this class, so the null check skips it and only the
			// base form disposes its controls.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.cmdDefault = new com.taldaza.Wizard.Controls.Button();
            this.cmdOkay = new com.taldaza.Wizard.Controls.Button();
            this.tabs = new com.taldaza.Wizard.Controls.TabControl();
            this.tabOnline = new com.taldaza.Wizard.Controls.TabPage();
            this.dortebexGroupBox2 = new com.taldaza.Wizard.Controls.GroupBox();
            this.lblLastChecked = new com.taldaza.Wizard.Controls.Label();
            this.txtMessage = new com.taldaza.Wizard.Controls.TextBoxMemo();
            this.cmdVerify = new com.taldaza.Wizard.Controls.Button();
            this.lblLink = new com.taldaza.Wizard.Controls.LinkLabel();
            this.dortebexGroupBox1 = new com.taldaza.Wizard.Controls.GroupBox();
            this.lblPassword2 = new com.taldaza.Wizard.Controls.Label();
            this.lblPassword1 = new com.taldaza.Wizard.Controls.Label();
            this.lblEmail = new com.taldaza.Wizard.Controls.Label();
            this.txtPassword2 = new com.taldaza.Wizard.Controls.TextBox();
            this.txtPassword1 = new com.taldaza.Wizard.Controls.TextBox();
            this.txtEmail = new com.taldaza.Wizard.Controls.TextBox();
            this.tabFiles = new com.taldaza.Wizard.Controls.TabPage();
            this.grpCache = new com.taldaza.Wizard.Controls.GroupBox();
            this.lblCache = new com.taldaza.Wizard.Controls.Label();
            this.cmdShowDownloads = new com.taldaza.Wizard.Controls.Button();
            this.cmdClearDownloads = new com.taldaza.Wizard.Controls.Button();
            this.cmdClearMemory = new com.taldaza.Wizard.Controls.Button();
            this.dortebexGroupBox4 = new com.taldaza.Wizard.Controls.GroupBox();
            this.txtUriTemplatesReports = new com.taldaza.Wizard.Controls.TextBox();
            this.dortebexLabel7 = new com.taldaza.Wizard.Controls.Label();
            this.txtUriTemplates = new com.taldaza.Wizard.Controls.TextBox();
            this.dortebexLabel8 = new com.taldaza.Wizard.Controls.Label();
            this.dortebexGroupBox3 = new com.taldaza.Wizard.Controls.GroupBox();
            this.txtUriManualLocal = new com.taldaza.Wizard.Controls.TextBox();
            this.dortebexLabel4 = new com.taldaza.Wizard.Controls.Label();
            this.txtUriDatabaseOnline = new com.taldaza.Wizard.Controls.TextBox();
            this.dortebexLabel3 = new com.taldaza.Wizard.Controls.Label();
            this.txtUriDatabaseLocal = new com.taldaza.Wizard.Controls.TextBox();
            this.dortebexLabel2 = new com.taldaza.Wizard.Controls.Label();
            this.txtUriDORTEBEXArchives = new com.taldaza.Wizard.Controls.TextBox();
            this.dortebexLabel1 = new com.taldaza.Wizard.Controls.Label();
            this.tabForms = new com.taldaza.Wizard.Controls.TabPage();
            this.grpForms = new com.taldaza.Wizard.Controls.GroupBox();
            this.lblDocumentation = new com.taldaza.Wizard.Controls.Label();
            this.ddlDocumentation = new com.taldaza.Wizard.Controls.DropDownListEnum();
            this.chkFormKeepDocumentationSynchronized = new com.taldaza.Wizard.Controls.CheckBox();
            this.chkFormRememberSizeAndLocation = new com.taldaza.Wizard.Controls.CheckBox();
            this.grpLogFile = new com.taldaza.Wizard.Controls.GroupBox();
            this.txtLogFileName = new com.taldaza.Wizard.Controls.TextBox();
            this.lblLogFileName = new com.taldaza.Wizard.Controls.Label();
            this.chkLogFileEnabled = new com.taldaza.Wizard.Controls.CheckBox();
            this.grpFormBehavior = new com.taldaza.Wizard.Controls.GroupBox();
            this.chkFormConfirmExit = new com.taldaza.Wizard.Controls.CheckBox();
            this.chkFormConfirmRemoveNodeFromTree = new com.taldaza.Wizard.Controls.CheckBox();
            this.tabCharts = new com.taldaza.Wizard.Controls.TabPage();
            this.grpQuickChart = new com.taldaza.Wizard.Controls.GroupBox();
            this.numChartEventMarkerWidth = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.dortebexLabel15 = new com.taldaza.Wizard.Controls.Label();
            this.dortebexLabel14 = new com.taldaza.Wizard.Controls.Label();
            this.numChartEventMarkerSize = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.ddlChartEventMarkerType = new com.taldaza.Wizard.Controls.DropDownList();
            this.lblMarkerType = new com.taldaza.Wizard.Controls.Label();
            this.tabRendering = new com.taldaza.Wizard.Controls.TabPage();
            this.grpRenderingColors = new com.taldaza.Wizard.Controls.GroupBox();
            this.colClueBorder = new com.taldaza.Wizard.Controls.ColorSelector();
            this.colText = new com.taldaza.Wizard.Controls.ColorSelector();
            this.colGrid = new com.taldaza.Wizard.Controls.ColorSelector();
            this.colBackground = new com.taldaza.Wizard.Controls.ColorSelector();
            this.grpTrail = new com.taldaza.Wizard.Controls.GroupBox();
            this.numTrailDuration = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.numTrailCount = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.label2 = new com.taldaza.Wizard.Controls.Label();
            this.label3 = new com.taldaza.Wizard.Controls.Label();
            this.grpStickFigures = new com.taldaza.Wizard.Controls.GroupBox();
            this.numSegmentHistoryAttenuation2 = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.numSegmentHistoryAttenuation1 = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.numReflectionAttenuation = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.dortebexLabel6 = new com.taldaza.Wizard.Controls.Label();
            this.dortebexLabel9 = new com.taldaza.Wizard.Controls.Label();
            this.dortebexLabel5 = new com.taldaza.Wizard.Controls.Label();
            this.grpRendering = new com.taldaza.Wizard.Controls.GroupBox();
            this.numFogDensity = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.chkFogEnable = new com.taldaza.Wizard.Controls.CheckBox();
            this.chkZBufferEnable = new com.taldaza.Wizard.Controls.CheckBox();
            this.ddlPresentationInterval = new com.taldaza.Wizard.Controls.DropDownList();
            this.lblPresentationInterval = new com.taldaza.Wizard.Controls.Label();
            this.tabVideo = new com.taldaza.Wizard.Controls.TabPage();
            this.grpDataCollection = new com.taldaza.Wizard.Controls.GroupBox();
            this.chkChangeCamera = new com.taldaza.Wizard.Controls.CheckBox();
            this.chkShowCommunication = new com.taldaza.Wizard.Controls.CheckBox();
            this.grpCalibrationVideos = new com.taldaza.Wizard.Controls.GroupBox();
            this.dortebexLabel13 = new com.taldaza.Wizard.Controls.Label();
            this.numCameras = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.lblCamera6 = new com.taldaza.Wizard.Controls.Label();
            this.lblCamera5 = new com.taldaza.Wizard.Controls.Label();
            this.lblCamera4 = new com.taldaza.Wizard.Controls.Label();
            this.lblCamera3 = new com.taldaza.Wizard.Controls.Label();
            this.lblCamera2 = new com.taldaza.Wizard.Controls.Label();
            this.lblCamera1 = new com.taldaza.Wizard.Controls.Label();
            this.fsCamera6 = new com.taldaza.Wizard.Controls.FileSelector();
            this.fsCamera5 = new com.taldaza.Wizard.Controls.FileSelector();
            this.fsCamera4 = new com.taldaza.Wizard.Controls.FileSelector();
            this.fsCamera3 = new com.taldaza.Wizard.Controls.FileSelector();
            this.fsCamera2 = new com.taldaza.Wizard.Controls.FileSelector();
            this.fsCamera1 = new com.taldaza.Wizard.Controls.FileSelector();
            this.tabReports = new com.taldaza.Wizard.Controls.TabPage();
            this.panelReportsStatistics = new com.taldaza.Wizard.Controls.GroupBox();
            this.numStatisticsAlphaDefault = new com.taldaza.Wizard.Controls.NumericUpDown();
            this.chkOverrideAlpha = new com.taldaza.Wizard.Controls.CheckBox();
            this.panelReportsPreview = new com.taldaza.Wizard.Controls.GroupBox();
            this.dortebexLabel12 = new com.taldaza.Wizard.Controls.Label();
            this.ddlReportViewWith = new com.taldaza.Wizard.Controls.DropDownList();
            this.dortebexLabel11 = new com.taldaza.Wizard.Controls.Label();
            this.ddlReportPreviewWith = new com.taldaza.Wizard.Controls.DropDownList();
            this.chkReportSaveXML = new com.taldaza.Wizard.Controls.CheckBox();
            this.dortebexGroupBox5 = new com.taldaza.Wizard.Controls.GroupBox();
            this.txtReportDefaultTemplate = new com.taldaza.Wizard.Controls.TextBox();
            this.dortebexLabel10 = new com.taldaza.Wizard.Controls.Label();
            this.txtReportDefaultStyle = new com.taldaza.Wizard.Controls.TextBox();
            this.lblReportDefaultStyle = new com.taldaza.Wizard.Controls.Label();
            this.txtReportDefaultLayout = new com.taldaza.Wizard.Controls.TextBox();
            this.lblReportDefaultLayout = new com.taldaza.Wizard.Controls.Label();
            this.panelMain = new com.taldaza.Wizard.Controls.PanelBackground();
            this.tabs.SuspendLayout();
            this.tabOnline.SuspendLayout();
            this.dortebexGroupBox2.SuspendLayout();
            this.dortebexGroupBox1.SuspendLayout();
            this.tabFiles.SuspendLayout();
            this.grpCache.SuspendLayout();
            this.dortebexGroupBox4.SuspendLayout();
            this.dortebexGroupBox3.SuspendLayout();
            this.tabForms.SuspendLayout();
            this.grpForms.SuspendLayout();
            this.grpLogFile.SuspendLayout();
            this.grpFormBehavior.SuspendLayout();
            this.tabCharts.SuspendLayout();
            this.grpQuickChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numChartEventMarkerWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChartEventMarkerSize)).BeginInit();
            this.tabRendering.SuspendLayout();
            this.grpRenderingColors.SuspendLayout();
            this.grpTrail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTrailDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrailCount)).BeginInit();
            this.grpStickFigures.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSegmentHistoryAttenuation2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSegmentHistoryAttenuation1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReflectionAttenuation)).BeginInit();
            this.grpRendering.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFogDensity)).BeginInit();
            this.tabVideo.SuspendLayout();
            this.grpDataCollection.SuspendLayout();
            this.grpCalibrationVideos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCameras)).BeginInit();
            this.tabReports.SuspendLayout();
            this.panelReportsStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStatisticsAlphaDefault)).BeginInit();
            this.panelReportsPreview.SuspendLayout();
            this.dortebexGroupBox5.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdClose.Location = new System.Drawing.Point(280, 432);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.TabIndex = 4;
            this.cmdClose.Text = "Cancel";
            this.cmdClose.ToolTip = "Close this window without saving your changes";
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(8, 432);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.TabIndex = 2;
            // 
            // lblProductTitle
            // 
            this.lblProductTitle.Name = "lblProductTitle";
            // 
            // urlHome
            // 
            this.urlHome.Name = "urlHome";
            // 
            // cmdDefault
            // 
            this.cmdDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdDefault.Location = new System.Drawing.Point(88, 432);
            this.cmdDefault.Name = "cmdDefault";
            this.cmdDefault.TabIndex = 1;
            this.cmdDefault.Text = "&Default";
            this.cmdDefault.ToolTip = "Reset all settings to their default";
            this.cmdDefault.Click += new System.EventHandler(this.cmdReset_Click);
            // 
            // cmdOkay
            // 
            this.cmdOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOkay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOkay.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdOkay.Location = new System.Drawing.Point(192, 432);
            this.cmdOkay.Name = "cmdOkay";
            this.cmdOkay.Size = new System.Drawing.Size(80, 23);
            this.cmdOkay.TabIndex = 3;
            this.cmdOkay.Text = "OK";
            this.cmdOkay.ToolTip = "Save your settings and exit";
            this.cmdOkay.Click += new System.EventHandler(this.cmdOkay_Click);
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabOnline);
            this.tabs.Controls.Add(this.tabFiles);
            this.tabs.Controls.Add(this.tabForms);
            this.tabs.Controls.Add(this.tabCharts);
            this.tabs.Controls.Add(this.tabRendering);
            this.tabs.Controls.Add(this.tabVideo);
            this.tabs.Controls.Add(this.tabReports);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(8, 8);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.ShowToolTips = true;
            this.tabs.Size = new System.Drawing.Size(348, 408);
            this.tabs.TabIndex = 3;
            // 
            // tabOnline
            // 
            this.tabOnline.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabOnline.Controls.Add(this.dortebexGroupBox2);
            this.tabOnline.Controls.Add(this.dortebexGroupBox1);
            this.tabOnline.DockPadding.All = 4;
            this.tabOnline.ID = "";
            this.tabOnline.Location = new System.Drawing.Point(4, 23);
            this.tabOnline.Name = "tabOnline";
            this.tabOnline.Size = new System.Drawing.Size(340, 381);
            this.tabOnline.TabIndex = 0;
            this.tabOnline.Text = "Online";
            this.tabOnline.ToolTipText = "Online settings";
            // 
            // dortebexGroupBox2
            // 
            this.dortebexGroupBox2.Controls.Add(this.lblLastChecked);
            this.dortebexGroupBox2.Controls.Add(this.txtMessage);
            this.dortebexGroupBox2.Controls.Add(this.cmdVerify);
            this.dortebexGroupBox2.Controls.Add(this.lblLink);
            this.dortebexGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dortebexGroupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dortebexGroupBox2.Location = new System.Drawing.Point(4, 148);
            this.dortebexGroupBox2.Name = "dortebexGroupBox2";
            this.dortebexGroupBox2.Size = new System.Drawing.Size(332, 229);
            this.dortebexGroupBox2.TabIndex = 1;
            this.dortebexGroupBox2.TabStop = false;
            this.dortebexGroupBox2.Text = "Check updates available online";
            // 
            // lblLastChecked
            // 
            this.lblLastChecked.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLastChecked.Location = new System.Drawing.Point(88, 28);
            this.lblLastChecked.Name = "lblLastChecked";
            this.lblLastChecked.Size = new System.Drawing.Size(216, 14);
            this.lblLastChecked.TabIndex = 1;
            this.lblLastChecked.Text = "Label";
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMessage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtMessage.Filter = "";
            this.txtMessage.Location = new System.Drawing.Point(8, 80);
            this.txtMessage.MaxLength = 32765;
            this.txtMessage.MonitorTextChange = false;
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(312, 143);
            this.txtMessage.TabIndex = 0;
            this.txtMessage.Text = "";
            this.txtMessage.ValueAttribute = "value";
            this.txtMessage.XmlElement = null;
            // 
            // cmdVerify
            // 
            this.cmdVerify.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdVerify.Location = new System.Drawing.Point(8, 24);
            this.cmdVerify.Name = "cmdVerify";
            this.cmdVerify.Size = new System.Drawing.Size(72, 23);
            this.cmdVerify.TabIndex = 0;
            this.cmdVerify.Text = "Check";
            this.cmdVerify.ToolTip = null;
            this.cmdVerify.Click += new System.EventHandler(this.cmdVerify_Click);
            // 
            // lblLink
            // 
            this.lblLink.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblLink.Location = new System.Drawing.Point(8, 56);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(248, 16);
            this.lblLink.TabIndex = 3;
            this.lblLink.TabStop = true;
            this.lblLink.Text = "www.taldaza.com/wizard/product/download";
            this.lblLink.ToolTip = "Click for more information";
            this.lblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLink_LinkClicked);
            // 
            // dortebexGroupBox1
            // 
            this.dortebexGroupBox1.Controls.Add(this.lblPassword2);
            this.dortebexGroupBox1.Controls.Add(this.lblPassword1);
            this.dortebexGroupBox1.Controls.Add(this.lblEmail);
            this.dortebexGroupBox1.Controls.Add(this.txtPassword2);
            this.dortebexGroupBox1.Controls.Add(this.txtPassword1);
            this.dortebexGroupBox1.Controls.Add(this.txtEmail);
            this.dortebexGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dortebexGroupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dortebexGroupBox1.Location = new System.Drawing.Point(4, 4);
            this.dortebexGroupBox1.Name = "dortebexGroupBox1";
            this.dortebexGroupBox1.Size = new System.Drawing.Size(332, 144);
            this.dortebexGroupBox1.TabIndex = 0;
            this.dortebexGroupBox1.TabStop = false;
            this.dortebexGroupBox1.Text = "DORTEBEX/Wizard Account Settings";
            // 
            // lblPassword2
            // 
            this.lblPassword2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPassword2.Location = new System.Drawing.Point(8, 96);
            this.lblPassword2.Name = "lblPassword2";
            this.lblPassword2.Size = new System.Drawing.Size(104, 14);
            this.lblPassword2.TabIndex = 4;
            this.lblPassword2.Text = "Password (verify)";
            // 
            // lblPassword1
            // 
            this.lblPassword1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPassword1.Location = new System.Drawing.Point(8, 56);
            this.lblPassword1.Name = "lblPassword1";
            this.lblPassword1.Size = new System.Drawing.Size(72, 14);
            this.lblPassword1.TabIndex = 2;
            this.lblPassword1.Text = "Password";
            // 
            // lblEmail
            // 
            this.lblEmail.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblEmail.Location = new System.Drawing.Point(8, 16);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(56, 14);
            this.lblEmail.TabIndex = 0;
            this.lblEmail.Text = "E-mail";
            // 
            // txtPassword2
            // 
            this.txtPassword2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtPassword2.Filter = "";
            this.txtPassword2.Location = new System.Drawing.Point(8, 112);
            this.txtPassword2.MaxLength = 255;
            this.txtPassword2.MonitorTextChange = false;
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.PasswordChar = '*';
            this.txtPassword2.ReadOnly = true;
            this.txtPassword2.Size = new System.Drawing.Size(312, 20);
            this.txtPassword2.TabIndex = 5;
            this.txtPassword2.Text = "";
            this.txtPassword2.ValueAttribute = "value";
            this.txtPassword2.XmlElement = null;
            // 
            // txtPassword1
            // 
            this.txtPassword1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtPassword1.Filter = "";
            this.txtPassword1.Location = new System.Drawing.Point(8, 72);
            this.txtPassword1.MaxLength = 255;
            this.txtPassword1.MonitorTextChange = false;
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.PasswordChar = '*';
            this.txtPassword1.ReadOnly = true;
            this.txtPassword1.Size = new System.Drawing.Size(312, 20);
            this.txtPassword1.TabIndex = 3;
            this.txtPassword1.Text = "";
            this.txtPassword1.ValueAttribute = "value";
            this.txtPassword1.XmlElement = null;
            // 
            // txtEmail
            // 
            this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmail.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtEmail.Filter = "";
            this.txtEmail.Location = new System.Drawing.Point(8, 32);
            this.txtEmail.MaxLength = 255;
            this.txtEmail.MonitorTextChange = false;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.ReadOnly = true;
            this.txtEmail.Size = new System.Drawing.Size(312, 20);
            this.txtEmail.TabIndex = 1;
            this.txtEmail.Text = "";
            this.txtEmail.ValueAttribute = "value";
            this.txtEmail.XmlElement = null;
            // 
            // tabFiles
            // 
            this.tabFiles.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabFiles.Controls.Add(this.grpCache);
            this.tabFiles.Controls.Add(this.dortebexGroupBox4);
            this.tabFiles.Controls.Add(this.dortebexGroupBox3);
            this.tabFiles.DockPadding.All = 4;
            this.tabFiles.ID = "";
            this.tabFiles.Location = new System.Drawing.Point(4, 23);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Size = new System.Drawing.Size(340, 381);
            this.tabFiles.TabIndex = 3;
            this.tabFiles.Text = "Files";
            this.tabFiles.ToolTipText = "File locations";
            this.tabFiles.Visible = false;
            // 
            // grpCache
            // 
            this.grpCache.Controls.Add(this.lblCache);
            this.grpCache.Controls.Add(this.cmdShowDownloads);
            this.grpCache.Controls.Add(this.cmdClearDownloads);
            this.grpCache.Controls.Add(this.cmdClearMemory);
            this.grpCache.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCache.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpCache.Location = new System.Drawing.Point(4, 292);
            this.grpCache.Name = "grpCache";
            this.grpCache.Size = new System.Drawing.Size(332, 84);
            this.grpCache.TabIndex = 2;
            this.grpCache.TabStop = false;
            this.grpCache.Text = "Global Cache Settings";
            // 
            // lblCache
            // 
            this.lblCache.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCache.Location = new System.Drawing.Point(8, 16);
            this.lblCache.Name = "lblCache";
            this.lblCache.Size = new System.Drawing.Size(312, 32);
            this.lblCache.TabIndex = 3;
            this.lblCache.Text = "Label";
            // 
            // cmdShowDownloads
            // 
            this.cmdShowDownloads.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdShowDownloads.Location = new System.Drawing.Point(8, 48);
            this.cmdShowDownloads.Name = "cmdShowDownloads";
            this.cmdShowDownloads.Size = new System.Drawing.Size(104, 23);
            this.cmdShowDownloads.TabIndex = 2;
            this.cmdShowDownloads.Text = "Show files...";
            this.cmdShowDownloads.ToolTip = "Show downloads";
            this.cmdShowDownloads.Click += new System.EventHandler(this.cmdShowDownloads_Click);
            // 
            // cmdClearDownloads
            // 
            this.cmdClearDownloads.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdClearDownloads.Location = new System.Drawing.Point(120, 48);
            this.cmdClearDownloads.Name = "cmdClearDownloads";
            this.cmdClearDownloads.Size = new System.Drawing.Size(104, 23);
            this.cmdClearDownloads.TabIndex = 1;
            this.cmdClearDownloads.Text = "Clear cache";
            this.cmdClearDownloads.ToolTip = "Clear downloads";
            this.cmdClearDownloads.Click += new System.EventHandler(this.cmdClearDownloads_Click);
            // 
            // cmdClearMemory
            // 
            this.cmdClearMemory.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cmdClearMemory.Location = new System.Drawing.Point(232, 48);
            this.cmdClearMemory.Name = "cmdClearMemory";
            this.cmdClearMemory.Size = new System.Drawing.Size(88, 23);
            this.cmdClearMemory.TabIndex = 0;
            this.cmdClearMemory.Text = "Clear memory";
            this.cmdClearMemory.ToolTip = "Clear memory";
            this.cmdClearMemory.Click += new System.EventHandler(this.cmdClearMemory_Click);
            // 
            // dortebexGroupBox4
            // 
            this.dortebexGroupBox4.Controls.Add(this.txtUriTemplatesReports);
            this.dortebexGroupBox4.Controls.Add(this.dortebexLabel7);
            this.dortebexGroupBox4.Controls.Add(this.txtUriTemplates);
            this.dortebexGroupBox4.Controls.Add(this.dortebexLabel8);
            this.dortebexGroupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.dortebexGroupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dortebexGroupBox4.Location = new System.Drawing.Point(4, 188);
            this.dortebexGroupBox4.Name = "dortebexGroupBox4";
            this.dortebexGroupBox4.Size = new System.Drawing.Size(332, 104);
            this.dortebexGroupBox4.TabIndex = 1;
            this.dortebexGroupBox4.TabStop = false;
            this.dortebexGroupBox4.Text = "Uniform Resource Identifiers - Templates";
            // 
            // txtUriTemplatesReports
            // 
            this.txtUriTemplatesReports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUriTemplatesReports.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUriTemplatesReports.Filter = "";
            this.txtUriTemplatesReports.Location = new System.Drawing.Point(8, 72);
            this.txtUriTemplatesReports.MaxLength = 255;
            this.txtUriTemplatesReports.MonitorTextChange = false;
            this.txtUriTemplatesReports.Name = "txtUriTemplatesReports";
            this.txtUriTemplatesReports.Size = new System.Drawing.Size(312, 20);
            this.txtUriTemplatesReports.TabIndex = 3;
            this.txtUriTemplatesReports.Text = "";
            this.txtUriTemplatesReports.ValueAttribute = "value";
            this.txtUriTemplatesReports.XmlElement = null;
            // 
            // dortebexLabel7
            // 
            this.dortebexLabel7.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel7.Location = new System.Drawing.Point(8, 56);
            this.dortebexLabel7.Name = "dortebexLabel7";
            this.dortebexLabel7.Size = new System.Drawing.Size(128, 14);
            this.dortebexLabel7.TabIndex = 2;
            this.dortebexLabel7.Text = "URI Templates Reports";
            // 
            // txtUriTemplates
            // 
            this.txtUriTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUriTemplates.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUriTemplates.Filter = "";
            this.txtUriTemplates.Location = new System.Drawing.Point(8, 32);
            this.txtUriTemplates.MaxLength = 255;
            this.txtUriTemplates.MonitorTextChange = false;
            this.txtUriTemplates.Name = "txtUriTemplates";
            this.txtUriTemplates.Size = new System.Drawing.Size(312, 20);
            this.txtUriTemplates.TabIndex = 1;
            this.txtUriTemplates.Text = "";
            this.txtUriTemplates.ValueAttribute = "value";
            this.txtUriTemplates.XmlElement = null;
            // 
            // dortebexLabel8
            // 
            this.dortebexLabel8.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel8.Location = new System.Drawing.Point(8, 16);
            this.dortebexLabel8.Name = "dortebexLabel8";
            this.dortebexLabel8.Size = new System.Drawing.Size(144, 14);
            this.dortebexLabel8.TabIndex = 0;
            this.dortebexLabel8.Text = "URI Templates Protocols";
            // 
            // dortebexGroupBox3
            // 
            this.dortebexGroupBox3.Controls.Add(this.txtUriManualLocal);
            this.dortebexGroupBox3.Controls.Add(this.dortebexLabel4);
            this.dortebexGroupBox3.Controls.Add(this.txtUriDatabaseOnline);
            this.dortebexGroupBox3.Controls.Add(this.dortebexLabel3);
            this.dortebexGroupBox3.Controls.Add(this.txtUriDatabaseLocal);
            this.dortebexGroupBox3.Controls.Add(this.dortebexLabel2);
            this.dortebexGroupBox3.Controls.Add(this.txtUriDORTEBEXArchives);
            this.dortebexGroupBox3.Controls.Add(this.dortebexLabel1);
            this.dortebexGroupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dortebexGroupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dortebexGroupBox3.Location = new System.Drawing.Point(4, 4);
            this.dortebexGroupBox3.Name = "dortebexGroupBox3";
            this.dortebexGroupBox3.Size = new System.Drawing.Size(332, 184);
            this.dortebexGroupBox3.TabIndex = 0;
            this.dortebexGroupBox3.TabStop = false;
            this.dortebexGroupBox3.Text = "Uniform Resource Identifiers - General";
            // 
            // txtUriManualLocal
            // 
            this.txtUriManualLocal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUriManualLocal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUriManualLocal.Filter = "";
            this.txtUriManualLocal.Location = new System.Drawing.Point(8, 152);
            this.txtUriManualLocal.MaxLength = 255;
            this.txtUriManualLocal.MonitorTextChange = false;
            this.txtUriManualLocal.Name = "txtUriManualLocal";
            this.txtUriManualLocal.Size = new System.Drawing.Size(312, 20);
            this.txtUriManualLocal.TabIndex = 7;
            this.txtUriManualLocal.Text = "";
            this.txtUriManualLocal.ValueAttribute = "value";
            this.txtUriManualLocal.XmlElement = null;
            // 
            // dortebexLabel4
            // 
            this.dortebexLabel4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel4.Location = new System.Drawing.Point(8, 136);
            this.dortebexLabel4.Name = "dortebexLabel4";
            this.dortebexLabel4.Size = new System.Drawing.Size(80, 14);
            this.dortebexLabel4.TabIndex = 6;
            this.dortebexLabel4.Text = "URI Manual";
            // 
            // txtUriDatabaseOnline
            // 
            this.txtUriDatabaseOnline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUriDatabaseOnline.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUriDatabaseOnline.Filter = "";
            this.txtUriDatabaseOnline.Location = new System.Drawing.Point(8, 112);
            this.txtUriDatabaseOnline.MaxLength = 255;
            this.txtUriDatabaseOnline.MonitorTextChange = false;
            this.txtUriDatabaseOnline.Name = "txtUriDatabaseOnline";
            this.txtUriDatabaseOnline.Size = new System.Drawing.Size(312, 20);
            this.txtUriDatabaseOnline.TabIndex = 5;
            this.txtUriDatabaseOnline.Text = "";
            this.txtUriDatabaseOnline.ValueAttribute = "value";
            this.txtUriDatabaseOnline.XmlElement = null;
            // 
            // dortebexLabel3
            // 
            this.dortebexLabel3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel3.Location = new System.Drawing.Point(8, 96);
            this.dortebexLabel3.Name = "dortebexLabel3";
            this.dortebexLabel3.Size = new System.Drawing.Size(120, 14);
            this.dortebexLabel3.TabIndex = 4;
            this.dortebexLabel3.Text = "URI Database Online";
            // 
            // txtUriDatabaseLocal
            // 
            this.txtUriDatabaseLocal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUriDatabaseLocal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUriDatabaseLocal.Filter = "";
            this.txtUriDatabaseLocal.Location = new System.Drawing.Point(8, 72);
            this.txtUriDatabaseLocal.MaxLength = 255;
            this.txtUriDatabaseLocal.MonitorTextChange = false;
            this.txtUriDatabaseLocal.Name = "txtUriDatabaseLocal";
            this.txtUriDatabaseLocal.Size = new System.Drawing.Size(312, 20);
            this.txtUriDatabaseLocal.TabIndex = 3;
            this.txtUriDatabaseLocal.Text = "";
            this.txtUriDatabaseLocal.ValueAttribute = "value";
            this.txtUriDatabaseLocal.XmlElement = null;
            // 
            // dortebexLabel2
            // 
            this.dortebexLabel2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel2.Location = new System.Drawing.Point(8, 56);
            this.dortebexLabel2.Name = "dortebexLabel2";
            this.dortebexLabel2.Size = new System.Drawing.Size(112, 14);
            this.dortebexLabel2.TabIndex = 2;
            this.dortebexLabel2.Text = "URI Database Local";
            // 
            // txtUriDORTEBEXArchives
            // 
            this.txtUriDORTEBEXArchives.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUriDORTEBEXArchives.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUriDORTEBEXArchives.Filter = "";
            this.txtUriDORTEBEXArchives.Location = new System.Drawing.Point(8, 32);
            this.txtUriDORTEBEXArchives.MaxLength = 255;
            this.txtUriDORTEBEXArchives.MonitorTextChange = false;
            this.txtUriDORTEBEXArchives.Name = "txtUriDORTEBEXArchives";
            this.txtUriDORTEBEXArchives.Size = new System.Drawing.Size(312, 20);
            this.txtUriDORTEBEXArchives.TabIndex = 1;
            this.txtUriDORTEBEXArchives.Text = "";
            this.txtUriDORTEBEXArchives.ValueAttribute = "value";
            this.txtUriDORTEBEXArchives.XmlElement = null;
            // 
            // dortebexLabel1
            // 
            this.dortebexLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel1.Location = new System.Drawing.Point(8, 16);
            this.dortebexLabel1.Name = "dortebexLabel1";
            this.dortebexLabel1.Size = new System.Drawing.Size(120, 14);
            this.dortebexLabel1.TabIndex = 0;
            this.dortebexLabel1.Text = "URI DORTEBEX Archives";
            // 
            // tabForms
            // 
            this.tabForms.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabForms.Controls.Add(this.grpForms);
            this.tabForms.Controls.Add(this.grpLogFile);
            this.tabForms.Controls.Add(this.grpFormBehavior);
            this.tabForms.DockPadding.All = 4;
            this.tabForms.ID = "";
            this.tabForms.Location = new System.Drawing.Point(4, 23);
            this.tabForms.Name = "tabForms";
            this.tabForms.Size = new System.Drawing.Size(340, 381);
            this.tabForms.TabIndex = 5;
            this.tabForms.Text = "Forms";
            this.tabForms.ToolTipText = "Form settings";
            // 
            // grpForms
            // 
            this.grpForms.Controls.Add(this.lblDocumentation);
            this.grpForms.Controls.Add(this.ddlDocumentation);
            this.grpForms.Controls.Add(this.chkFormKeepDocumentationSynchronized);
            this.grpForms.Controls.Add(this.chkFormRememberSizeAndLocation);
            this.grpForms.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpForms.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpForms.Location = new System.Drawing.Point(4, 156);
            this.grpForms.Name = "grpForms";
            this.grpForms.Size = new System.Drawing.Size(332, 108);
            this.grpForms.TabIndex = 4;
            this.grpForms.TabStop = false;
            this.grpForms.Text = "Layout";
            // 
            // lblDocumentation
            // 
            this.lblDocumentation.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDocumentation.Location = new System.Drawing.Point(8, 64);
            this.lblDocumentation.Name = "lblDocumentation";
            this.lblDocumentation.Size = new System.Drawing.Size(88, 14);
            this.lblDocumentation.TabIndex = 3;
            this.lblDocumentation.Text = "Documentation";
            // 
            // ddlDocumentation
            // 
            this.ddlDocumentation.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlDocumentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlDocumentation.Filter = "";
            this.ddlDocumentation.Location = new System.Drawing.Point(8, 80);
            this.ddlDocumentation.Name = "ddlDocumentation";
            this.ddlDocumentation.Size = new System.Drawing.Size(96, 21);
            this.ddlDocumentation.TabIndex = 2;
            this.ddlDocumentation.Type = null;
            this.ddlDocumentation.XmlElement = null;
            // 
            // chkFormKeepDocumentationSynchronized
            // 
            this.chkFormKeepDocumentationSynchronized.Filter = "";
            this.chkFormKeepDocumentationSynchronized.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkFormKeepDocumentationSynchronized.Location = new System.Drawing.Point(8, 40);
            this.chkFormKeepDocumentationSynchronized.Name = "chkFormKeepDocumentationSynchronized";
            this.chkFormKeepDocumentationSynchronized.Size = new System.Drawing.Size(312, 24);
            this.chkFormKeepDocumentationSynchronized.TabIndex = 1;
            this.chkFormKeepDocumentationSynchronized.Text = "Keep documentation synchronized when running Wizard";
            this.chkFormKeepDocumentationSynchronized.XmlElement = null;
            // 
            // chkFormRememberSizeAndLocation
            // 
            this.chkFormRememberSizeAndLocation.Filter = "";
            this.chkFormRememberSizeAndLocation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkFormRememberSizeAndLocation.Location = new System.Drawing.Point(8, 16);
            this.chkFormRememberSizeAndLocation.Name = "chkFormRememberSizeAndLocation";
            this.chkFormRememberSizeAndLocation.Size = new System.Drawing.Size(256, 24);
            this.chkFormRememberSizeAndLocation.TabIndex = 0;
            this.chkFormRememberSizeAndLocation.Text = "Remember size and location of each window";
            this.chkFormRememberSizeAndLocation.XmlElement = null;
            // 
            // grpLogFile
            // 
            this.grpLogFile.Controls.Add(this.txtLogFileName);
            this.grpLogFile.Controls.Add(this.lblLogFileName);
            this.grpLogFile.Controls.Add(this.chkLogFileEnabled);
            this.grpLogFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpLogFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpLogFile.Location = new System.Drawing.Point(4, 76);
            this.grpLogFile.Name = "grpLogFile";
            this.grpLogFile.Size = new System.Drawing.Size(332, 80);
            this.grpLogFile.TabIndex = 5;
            this.grpLogFile.TabStop = false;
            this.grpLogFile.Text = "Logging";
            // 
            // txtLogFileName
            // 
            this.txtLogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogFileName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtLogFileName.Filter = "";
            this.txtLogFileName.Location = new System.Drawing.Point(8, 56);
            this.txtLogFileName.MaxLength = 255;
            this.txtLogFileName.MonitorTextChange = false;
            this.txtLogFileName.Name = "txtLogFileName";
            this.txtLogFileName.Size = new System.Drawing.Size(312, 20);
            this.txtLogFileName.TabIndex = 3;
            this.txtLogFileName.Text = "";
            this.txtLogFileName.ValueAttribute = "value";
            this.txtLogFileName.XmlElement = null;
            // 
            // lblLogFileName
            // 
            this.lblLogFileName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLogFileName.Location = new System.Drawing.Point(8, 40);
            this.lblLogFileName.Name = "lblLogFileName";
            this.lblLogFileName.Size = new System.Drawing.Size(120, 14);
            this.lblLogFileName.TabIndex = 2;
            this.lblLogFileName.Text = "Log file name";
            // 
            // chkLogFileEnabled
            // 
            this.chkLogFileEnabled.Filter = "";
            this.chkLogFileEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkLogFileEnabled.Location = new System.Drawing.Point(8, 16);
            this.chkLogFileEnabled.Name = "chkLogFileEnabled";
            this.chkLogFileEnabled.Size = new System.Drawing.Size(256, 24);
            this.chkLogFileEnabled.TabIndex = 0;
            this.chkLogFileEnabled.Text = "Enable log file";
            this.chkLogFileEnabled.XmlElement = null;
            this.chkLogFileEnabled.CheckedChanged += new System.EventHandler(this.chkLogFileEnabled_CheckedChanged);
            // 
            // grpFormBehavior
            // 
            this.grpFormBehavior.Controls.Add(this.chkFormConfirmExit);
            this.grpFormBehavior.Controls.Add(this.chkFormConfirmRemoveNodeFromTree);
            this.grpFormBehavior.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpFormBehavior.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpFormBehavior.Location = new System.Drawing.Point(4, 4);
            this.grpFormBehavior.Name = "grpFormBehavior";
            this.grpFormBehavior.Size = new System.Drawing.Size(332, 72);
            this.grpFormBehavior.TabIndex = 2;
            this.grpFormBehavior.TabStop = false;
            this.grpFormBehavior.Text = "Confirmations";
            // 
            // chkFormConfirmExit
            // 
            this.chkFormConfirmExit.Filter = "";
            this.chkFormConfirmExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkFormConfirmExit.Location = new System.Drawing.Point(8, 40);
            this.chkFormConfirmExit.Name = "chkFormConfirmExit";
            this.chkFormConfirmExit.Size = new System.Drawing.Size(120, 24);
            this.chkFormConfirmExit.TabIndex = 1;
            this.chkFormConfirmExit.Text = "Confirm before exit";
            this.chkFormConfirmExit.XmlElement = null;
            // 
            // chkFormConfirmRemoveNodeFromTree
            // 
            this.chkFormConfirmRemoveNodeFromTree.Filter = "";
            this.chkFormConfirmRemoveNodeFromTree.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkFormConfirmRemoveNodeFromTree.Location = new System.Drawing.Point(8, 16);
            this.chkFormConfirmRemoveNodeFromTree.Name = "chkFormConfirmRemoveNodeFromTree";
            this.chkFormConfirmRemoveNodeFromTree.Size = new System.Drawing.Size(256, 24);
            this.chkFormConfirmRemoveNodeFromTree.TabIndex = 0;
            this.chkFormConfirmRemoveNodeFromTree.Text = "Confirm before removing element from tree";
            this.chkFormConfirmRemoveNodeFromTree.XmlElement = null;
            // 
            // tabCharts
            // 
            this.tabCharts.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabCharts.Controls.Add(this.grpQuickChart);
            this.tabCharts.DockPadding.All = 4;
            this.tabCharts.ID = "";
            this.tabCharts.Location = new System.Drawing.Point(4, 23);
            this.tabCharts.Name = "tabCharts";
            this.tabCharts.Size = new System.Drawing.Size(340, 381);
            this.tabCharts.TabIndex = 7;
            this.tabCharts.Text = "Charts";
            this.tabCharts.ToolTipText = "Chart settings";
            // 
            // grpQuickChart
            // 
            this.grpQuickChart.Controls.Add(this.numChartEventMarkerWidth);
            this.grpQuickChart.Controls.Add(this.dortebexLabel15);
            this.grpQuickChart.Controls.Add(this.dortebexLabel14);
            this.grpQuickChart.Controls.Add(this.numChartEventMarkerSize);
            this.grpQuickChart.Controls.Add(this.ddlChartEventMarkerType);
            this.grpQuickChart.Controls.Add(this.lblMarkerType);
            this.grpQuickChart.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpQuickChart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpQuickChart.Location = new System.Drawing.Point(4, 4);
            this.grpQuickChart.Name = "grpQuickChart";
            this.grpQuickChart.Size = new System.Drawing.Size(332, 60);
            this.grpQuickChart.TabIndex = 0;
            this.grpQuickChart.TabStop = false;
            this.grpQuickChart.Text = "Quick Chart";
            // 
            // numChartEventMarkerWidth
            // 
            this.numChartEventMarkerWidth.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numChartEventMarkerWidth.DecimalPlaces = 1;
            this.numChartEventMarkerWidth.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numChartEventMarkerWidth.Location = new System.Drawing.Point(216, 32);
            this.numChartEventMarkerWidth.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numChartEventMarkerWidth.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numChartEventMarkerWidth.Name = "numChartEventMarkerWidth";
            this.numChartEventMarkerWidth.Size = new System.Drawing.Size(56, 20);
            this.numChartEventMarkerWidth.TabIndex = 5;
            this.numChartEventMarkerWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numChartEventMarkerWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numChartEventMarkerWidth.ValueDouble = 1D;
            this.numChartEventMarkerWidth.ValueInt32 = 1;
            this.numChartEventMarkerWidth.ValueSingle = 1F;
            // 
            // dortebexLabel15
            // 
            this.dortebexLabel15.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel15.Location = new System.Drawing.Point(216, 16);
            this.dortebexLabel15.Name = "dortebexLabel15";
            this.dortebexLabel15.Size = new System.Drawing.Size(72, 14);
            this.dortebexLabel15.TabIndex = 4;
            this.dortebexLabel15.Text = "Width";
            // 
            // dortebexLabel14
            // 
            this.dortebexLabel14.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel14.Location = new System.Drawing.Point(152, 16);
            this.dortebexLabel14.Name = "dortebexLabel14";
            this.dortebexLabel14.Size = new System.Drawing.Size(40, 14);
            this.dortebexLabel14.TabIndex = 2;
            this.dortebexLabel14.Text = "Size";
            // 
            // numChartEventMarkerSize
            // 
            this.numChartEventMarkerSize.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numChartEventMarkerSize.Location = new System.Drawing.Point(152, 32);
            this.numChartEventMarkerSize.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.numChartEventMarkerSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numChartEventMarkerSize.Name = "numChartEventMarkerSize";
            this.numChartEventMarkerSize.Size = new System.Drawing.Size(56, 20);
            this.numChartEventMarkerSize.TabIndex = 3;
            this.numChartEventMarkerSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numChartEventMarkerSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numChartEventMarkerSize.ValueDouble = 1D;
            this.numChartEventMarkerSize.ValueInt32 = 1;
            this.numChartEventMarkerSize.ValueSingle = 1F;
            // 
            // ddlChartEventMarkerType
            // 
            this.ddlChartEventMarkerType.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlChartEventMarkerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlChartEventMarkerType.Filter = "";
            this.ddlChartEventMarkerType.Location = new System.Drawing.Point(8, 32);
            this.ddlChartEventMarkerType.Name = "ddlChartEventMarkerType";
            this.ddlChartEventMarkerType.Size = new System.Drawing.Size(136, 21);
            this.ddlChartEventMarkerType.TabIndex = 1;
            this.ddlChartEventMarkerType.XmlElement = null;
            // 
            // lblMarkerType
            // 
            this.lblMarkerType.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMarkerType.Location = new System.Drawing.Point(8, 16);
            this.lblMarkerType.Name = "lblMarkerType";
            this.lblMarkerType.Size = new System.Drawing.Size(112, 14);
            this.lblMarkerType.TabIndex = 0;
            this.lblMarkerType.Text = "Marker Type";
            // 
            // tabRendering
            // 
            this.tabRendering.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabRendering.Controls.Add(this.grpRenderingColors);
            this.tabRendering.Controls.Add(this.grpTrail);
            this.tabRendering.Controls.Add(this.grpStickFigures);
            this.tabRendering.Controls.Add(this.grpRendering);
            this.tabRendering.DockPadding.All = 4;
            this.tabRendering.ID = "";
            this.tabRendering.Location = new System.Drawing.Point(4, 23);
            this.tabRendering.Name = "tabRendering";
            this.tabRendering.Size = new System.Drawing.Size(340, 381);
            this.tabRendering.TabIndex = 2;
            this.tabRendering.Text = "Rendering";
            this.tabRendering.ToolTipText = "Rendering settings";
            this.tabRendering.Visible = false;
            // 
            // grpRenderingColors
            // 
            this.grpRenderingColors.Controls.Add(this.colClueBorder);
            this.grpRenderingColors.Controls.Add(this.colText);
            this.grpRenderingColors.Controls.Add(this.colGrid);
            this.grpRenderingColors.Controls.Add(this.colBackground);
            this.grpRenderingColors.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpRenderingColors.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpRenderingColors.Location = new System.Drawing.Point(4, 280);
            this.grpRenderingColors.Name = "grpRenderingColors";
            this.grpRenderingColors.Size = new System.Drawing.Size(332, 52);
            this.grpRenderingColors.TabIndex = 2;
            this.grpRenderingColors.TabStop = false;
            this.grpRenderingColors.Text = "Colors";
            // 
            // colClueBorder
            // 
            this.colClueBorder.Description = "Clue border";
            this.colClueBorder.HelpTopic = null;
            this.colClueBorder.IsDirty = false;
            this.colClueBorder.Location = new System.Drawing.Point(208, 24);
            this.colClueBorder.Name = "colClueBorder";
            this.colClueBorder.ShowColor = false;
            this.colClueBorder.ShowGradient = false;
            this.colClueBorder.Size = new System.Drawing.Size(112, 14);
            this.colClueBorder.TabIndex = 3;
            this.colClueBorder.Value = System.Drawing.SystemColors.GrayText;
            // 
            // colText
            // 
            this.colText.Description = "Text";
            this.colText.HelpTopic = null;
            this.colText.IsDirty = false;
            this.colText.Location = new System.Drawing.Point(152, 24);
            this.colText.Name = "colText";
            this.colText.ShowColor = false;
            this.colText.ShowGradient = false;
            this.colText.Size = new System.Drawing.Size(48, 14);
            this.colText.TabIndex = 2;
            this.colText.Value = System.Drawing.SystemColors.GrayText;
            // 
            // colGrid
            // 
            this.colGrid.Description = "Grid";
            this.colGrid.HelpTopic = null;
            this.colGrid.IsDirty = false;
            this.colGrid.Location = new System.Drawing.Point(96, 24);
            this.colGrid.Name = "colGrid";
            this.colGrid.ShowColor = false;
            this.colGrid.ShowGradient = false;
            this.colGrid.Size = new System.Drawing.Size(48, 14);
            this.colGrid.TabIndex = 1;
            this.colGrid.Value = System.Drawing.SystemColors.GrayText;
            // 
            // colBackground
            // 
            this.colBackground.Description = "Background";
            this.colBackground.HelpTopic = null;
            this.colBackground.IsDirty = false;
            this.colBackground.Location = new System.Drawing.Point(8, 24);
            this.colBackground.Name = "colBackground";
            this.colBackground.ShowColor = false;
            this.colBackground.ShowGradient = false;
            this.colBackground.Size = new System.Drawing.Size(88, 14);
            this.colBackground.TabIndex = 0;
            this.colBackground.Value = System.Drawing.SystemColors.GrayText;
            // 
            // grpTrail
            // 
            this.grpTrail.Controls.Add(this.numTrailDuration);
            this.grpTrail.Controls.Add(this.numTrailCount);
            this.grpTrail.Controls.Add(this.label2);
            this.grpTrail.Controls.Add(this.label3);
            this.grpTrail.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpTrail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpTrail.Location = new System.Drawing.Point(4, 212);
            this.grpTrail.Name = "grpTrail";
            this.grpTrail.Size = new System.Drawing.Size(332, 68);
            this.grpTrail.TabIndex = 3;
            this.grpTrail.TabStop = false;
            this.grpTrail.Text = "Point trail - Motion blur";
            // 
            // numTrailDuration
            // 
            this.numTrailDuration.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numTrailDuration.DecimalPlaces = 1;
            this.numTrailDuration.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numTrailDuration.Location = new System.Drawing.Point(176, 40);
            this.numTrailDuration.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numTrailDuration.Name = "numTrailDuration";
            this.numTrailDuration.Size = new System.Drawing.Size(56, 20);
            this.numTrailDuration.TabIndex = 3;
            this.numTrailDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numTrailDuration.ValueDouble = 0D;
            this.numTrailDuration.ValueInt32 = 0;
            this.numTrailDuration.ValueSingle = 0F;
            // 
            // numTrailCount
            // 
            this.numTrailCount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numTrailCount.Location = new System.Drawing.Point(176, 16);
            this.numTrailCount.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numTrailCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTrailCount.Name = "numTrailCount";
            this.numTrailCount.Size = new System.Drawing.Size(56, 20);
            this.numTrailCount.TabIndex = 1;
            this.numTrailCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numTrailCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTrailCount.ValueDouble = 1D;
            this.numTrailCount.ValueInt32 = 1;
            this.numTrailCount.ValueSingle = 1F;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "Duration (number of frames)";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label3.Location = new System.Drawing.Point(8, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "Number of points";
            // 
            // grpStickFigures
            // 
            this.grpStickFigures.Controls.Add(this.numSegmentHistoryAttenuation2);
            this.grpStickFigures.Controls.Add(this.numSegmentHistoryAttenuation1);
            this.grpStickFigures.Controls.Add(this.numReflectionAttenuation);
            this.grpStickFigures.Controls.Add(this.dortebexLabel6);
            this.grpStickFigures.Controls.Add(this.dortebexLabel9);
            this.grpStickFigures.Controls.Add(this.dortebexLabel5);
            this.grpStickFigures.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpStickFigures.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpStickFigures.Location = new System.Drawing.Point(4, 116);
            this.grpStickFigures.Name = "grpStickFigures";
            this.grpStickFigures.Size = new System.Drawing.Size(332, 96);
            this.grpStickFigures.TabIndex = 1;
            this.grpStickFigures.TabStop = false;
            this.grpStickFigures.Text = "Stick figures";
            // 
            // numSegmentHistoryAttenuation2
            // 
            this.numSegmentHistoryAttenuation2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numSegmentHistoryAttenuation2.DecimalPlaces = 2;
            this.numSegmentHistoryAttenuation2.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numSegmentHistoryAttenuation2.Location = new System.Drawing.Point(176, 64);
            this.numSegmentHistoryAttenuation2.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSegmentHistoryAttenuation2.Name = "numSegmentHistoryAttenuation2";
            this.numSegmentHistoryAttenuation2.Size = new System.Drawing.Size(56, 20);
            this.numSegmentHistoryAttenuation2.TabIndex = 5;
            this.numSegmentHistoryAttenuation2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numSegmentHistoryAttenuation2.ValueDouble = 0D;
            this.numSegmentHistoryAttenuation2.ValueInt32 = 0;
            this.numSegmentHistoryAttenuation2.ValueSingle = 0F;
            // 
            // numSegmentHistoryAttenuation1
            // 
            this.numSegmentHistoryAttenuation1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numSegmentHistoryAttenuation1.DecimalPlaces = 2;
            this.numSegmentHistoryAttenuation1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numSegmentHistoryAttenuation1.Location = new System.Drawing.Point(176, 40);
            this.numSegmentHistoryAttenuation1.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSegmentHistoryAttenuation1.Name = "numSegmentHistoryAttenuation1";
            this.numSegmentHistoryAttenuation1.Size = new System.Drawing.Size(56, 20);
            this.numSegmentHistoryAttenuation1.TabIndex = 3;
            this.numSegmentHistoryAttenuation1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numSegmentHistoryAttenuation1.ValueDouble = 0D;
            this.numSegmentHistoryAttenuation1.ValueInt32 = 0;
            this.numSegmentHistoryAttenuation1.ValueSingle = 0F;
            // 
            // numReflectionAttenuation
            // 
            this.numReflectionAttenuation.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numReflectionAttenuation.DecimalPlaces = 2;
            this.numReflectionAttenuation.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numReflectionAttenuation.Location = new System.Drawing.Point(176, 16);
            this.numReflectionAttenuation.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numReflectionAttenuation.Name = "numReflectionAttenuation";
            this.numReflectionAttenuation.Size = new System.Drawing.Size(56, 20);
            this.numReflectionAttenuation.TabIndex = 1;
            this.numReflectionAttenuation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numReflectionAttenuation.ValueDouble = 0D;
            this.numReflectionAttenuation.ValueInt32 = 0;
            this.numReflectionAttenuation.ValueSingle = 0F;
            // 
            // dortebexLabel6
            // 
            this.dortebexLabel6.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel6.Location = new System.Drawing.Point(8, 68);
            this.dortebexLabel6.Name = "dortebexLabel6";
            this.dortebexLabel6.Size = new System.Drawing.Size(160, 14);
            this.dortebexLabel6.TabIndex = 4;
            this.dortebexLabel6.Text = "Segment history gain \"to\"";
            // 
            // dortebexLabel9
            // 
            this.dortebexLabel9.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel9.Location = new System.Drawing.Point(8, 44);
            this.dortebexLabel9.Name = "dortebexLabel9";
            this.dortebexLabel9.Size = new System.Drawing.Size(160, 14);
            this.dortebexLabel9.TabIndex = 2;
            this.dortebexLabel9.Text = "Segment history gain \"from\"";
            // 
            // dortebexLabel5
            // 
            this.dortebexLabel5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel5.Location = new System.Drawing.Point(8, 20);
            this.dortebexLabel5.Name = "dortebexLabel5";
            this.dortebexLabel5.Size = new System.Drawing.Size(120, 14);
            this.dortebexLabel5.TabIndex = 0;
            this.dortebexLabel5.Text = "Reflection gain";
            // 
            // grpRendering
            // 
            this.grpRendering.Controls.Add(this.numFogDensity);
            this.grpRendering.Controls.Add(this.chkFogEnable);
            this.grpRendering.Controls.Add(this.chkZBufferEnable);
            this.grpRendering.Controls.Add(this.ddlPresentationInterval);
            this.grpRendering.Controls.Add(this.lblPresentationInterval);
            this.grpRendering.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpRendering.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpRendering.Location = new System.Drawing.Point(4, 4);
            this.grpRendering.Name = "grpRendering";
            this.grpRendering.Size = new System.Drawing.Size(332, 112);
            this.grpRendering.TabIndex = 0;
            this.grpRendering.TabStop = false;
            this.grpRendering.Text = "General options";
            // 
            // numFogDensity
            // 
            this.numFogDensity.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numFogDensity.DecimalPlaces = 2;
            this.numFogDensity.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numFogDensity.Location = new System.Drawing.Point(176, 80);
            this.numFogDensity.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFogDensity.Name = "numFogDensity";
            this.numFogDensity.Size = new System.Drawing.Size(56, 20);
            this.numFogDensity.TabIndex = 4;
            this.numFogDensity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numFogDensity.ValueDouble = 0D;
            this.numFogDensity.ValueInt32 = 0;
            this.numFogDensity.ValueSingle = 0F;
            // 
            // chkFogEnable
            // 
            this.chkFogEnable.Filter = "";
            this.chkFogEnable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkFogEnable.Location = new System.Drawing.Point(8, 80);
            this.chkFogEnable.Name = "chkFogEnable";
            this.chkFogEnable.Size = new System.Drawing.Size(136, 24);
            this.chkFogEnable.TabIndex = 3;
            this.chkFogEnable.Text = "Enable fog";
            this.chkFogEnable.XmlElement = null;
            this.chkFogEnable.CheckedChanged += new System.EventHandler(this.chkFogEnable_CheckedChanged);
            // 
            // chkZBufferEnable
            // 
            this.chkZBufferEnable.Filter = "";
            this.chkZBufferEnable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkZBufferEnable.Location = new System.Drawing.Point(8, 56);
            this.chkZBufferEnable.Name = "chkZBufferEnable";
            this.chkZBufferEnable.Size = new System.Drawing.Size(136, 24);
            this.chkZBufferEnable.TabIndex = 2;
            this.chkZBufferEnable.Text = "Enable Z-Buffer";
            this.chkZBufferEnable.XmlElement = null;
            // 
            // ddlPresentationInterval
            // 
            this.ddlPresentationInterval.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlPresentationInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlPresentationInterval.Filter = "";
            this.ddlPresentationInterval.Location = new System.Drawing.Point(8, 32);
            this.ddlPresentationInterval.Name = "ddlPresentationInterval";
            this.ddlPresentationInterval.Size = new System.Drawing.Size(136, 21);
            this.ddlPresentationInterval.TabIndex = 1;
            this.ddlPresentationInterval.XmlElement = null;
            // 
            // lblPresentationInterval
            // 
            this.lblPresentationInterval.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblPresentationInterval.Location = new System.Drawing.Point(8, 16);
            this.lblPresentationInterval.Name = "lblPresentationInterval";
            this.lblPresentationInterval.Size = new System.Drawing.Size(112, 14);
            this.lblPresentationInterval.TabIndex = 0;
            this.lblPresentationInterval.Text = "Presentation Interval";
            // 
            // tabVideo
            // 
            this.tabVideo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabVideo.Controls.Add(this.grpDataCollection);
            this.tabVideo.Controls.Add(this.grpCalibrationVideos);
            this.tabVideo.DockPadding.All = 4;
            this.tabVideo.ID = "";
            this.tabVideo.Location = new System.Drawing.Point(4, 23);
            this.tabVideo.Name = "tabVideo";
            this.tabVideo.Size = new System.Drawing.Size(340, 381);
            this.tabVideo.TabIndex = 6;
            this.tabVideo.Text = "Video";
            this.tabVideo.ToolTipText = "Video settings";
            // 
            // grpDataCollection
            // 
            this.grpDataCollection.Controls.Add(this.chkChangeCamera);
            this.grpDataCollection.Controls.Add(this.chkShowCommunication);
            this.grpDataCollection.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpDataCollection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpDataCollection.Location = new System.Drawing.Point(4, 216);
            this.grpDataCollection.Name = "grpDataCollection";
            this.grpDataCollection.Size = new System.Drawing.Size(332, 72);
            this.grpDataCollection.TabIndex = 6;
            this.grpDataCollection.TabStop = false;
            this.grpDataCollection.Text = "Data Collection";
            // 
            // chkChangeCamera
            // 
            this.chkChangeCamera.Filter = "";
            this.chkChangeCamera.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkChangeCamera.Location = new System.Drawing.Point(8, 16);
            this.chkChangeCamera.Name = "chkChangeCamera";
            this.chkChangeCamera.Size = new System.Drawing.Size(184, 24);
            this.chkChangeCamera.TabIndex = 1;
            this.chkChangeCamera.Text = "Allow changing camera settings";
            this.chkChangeCamera.XmlElement = null;
            // 
            // chkShowCommunication
            // 
            this.chkShowCommunication.Filter = "";
            this.chkShowCommunication.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkShowCommunication.Location = new System.Drawing.Point(8, 40);
            this.chkShowCommunication.Name = "chkShowCommunication";
            this.chkShowCommunication.Size = new System.Drawing.Size(304, 24);
            this.chkShowCommunication.TabIndex = 0;
            this.chkShowCommunication.Text = "Preview communication settings before launching DORTEBEX";
            this.chkShowCommunication.XmlElement = null;
            // 
            // grpCalibrationVideos
            // 
            this.grpCalibrationVideos.Controls.Add(this.dortebexLabel13);
            this.grpCalibrationVideos.Controls.Add(this.numCameras);
            this.grpCalibrationVideos.Controls.Add(this.lblCamera6);
            this.grpCalibrationVideos.Controls.Add(this.lblCamera5);
            this.grpCalibrationVideos.Controls.Add(this.lblCamera4);
            this.grpCalibrationVideos.Controls.Add(this.lblCamera3);
            this.grpCalibrationVideos.Controls.Add(this.lblCamera2);
            this.grpCalibrationVideos.Controls.Add(this.lblCamera1);
            this.grpCalibrationVideos.Controls.Add(this.fsCamera6);
            this.grpCalibrationVideos.Controls.Add(this.fsCamera5);
            this.grpCalibrationVideos.Controls.Add(this.fsCamera4);
            this.grpCalibrationVideos.Controls.Add(this.fsCamera3);
            this.grpCalibrationVideos.Controls.Add(this.fsCamera2);
            this.grpCalibrationVideos.Controls.Add(this.fsCamera1);
            this.grpCalibrationVideos.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCalibrationVideos.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpCalibrationVideos.Location = new System.Drawing.Point(4, 4);
            this.grpCalibrationVideos.Name = "grpCalibrationVideos";
            this.grpCalibrationVideos.Size = new System.Drawing.Size(332, 212);
            this.grpCalibrationVideos.TabIndex = 0;
            this.grpCalibrationVideos.TabStop = false;
            this.grpCalibrationVideos.Text = "Last used calibration videos";
            // 
            // dortebexLabel13
            // 
            this.dortebexLabel13.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel13.Location = new System.Drawing.Point(8, 24);
            this.dortebexLabel13.Name = "dortebexLabel13";
            this.dortebexLabel13.Size = new System.Drawing.Size(216, 14);
            this.dortebexLabel13.TabIndex = 0;
            this.dortebexLabel13.Text = "Number of cameras available for analysis";
            // 
            // numCameras
            // 
            this.numCameras.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numCameras.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numCameras.Location = new System.Drawing.Point(280, 24);
            this.numCameras.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numCameras.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCameras.Name = "numCameras";
            this.numCameras.Size = new System.Drawing.Size(40, 20);
            this.numCameras.TabIndex = 1;
            this.numCameras.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numCameras.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCameras.ValueDouble = 1D;
            this.numCameras.ValueInt32 = 1;
            this.numCameras.ValueSingle = 1F;
            this.numCameras.ValueChanged += new System.EventHandler(this.numCameras_ValueChanged);
            // 
            // lblCamera6
            // 
            this.lblCamera6.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCamera6.Location = new System.Drawing.Point(8, 180);
            this.lblCamera6.Name = "lblCamera6";
            this.lblCamera6.Size = new System.Drawing.Size(64, 14);
            this.lblCamera6.TabIndex = 12;
            this.lblCamera6.Text = "Camera 6";
            // 
            // lblCamera5
            // 
            this.lblCamera5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCamera5.Location = new System.Drawing.Point(8, 156);
            this.lblCamera5.Name = "lblCamera5";
            this.lblCamera5.Size = new System.Drawing.Size(64, 14);
            this.lblCamera5.TabIndex = 10;
            this.lblCamera5.Text = "Camera 5";
            // 
            // lblCamera4
            // 
            this.lblCamera4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCamera4.Location = new System.Drawing.Point(8, 132);
            this.lblCamera4.Name = "lblCamera4";
            this.lblCamera4.Size = new System.Drawing.Size(64, 14);
            this.lblCamera4.TabIndex = 8;
            this.lblCamera4.Text = "Camera 4";
            // 
            // lblCamera3
            // 
            this.lblCamera3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCamera3.Location = new System.Drawing.Point(8, 108);
            this.lblCamera3.Name = "lblCamera3";
            this.lblCamera3.Size = new System.Drawing.Size(64, 14);
            this.lblCamera3.TabIndex = 6;
            this.lblCamera3.Text = "Camera 3";
            // 
            // lblCamera2
            // 
            this.lblCamera2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCamera2.Location = new System.Drawing.Point(8, 84);
            this.lblCamera2.Name = "lblCamera2";
            this.lblCamera2.Size = new System.Drawing.Size(64, 14);
            this.lblCamera2.TabIndex = 4;
            this.lblCamera2.Text = "Camera 2";
            // 
            // lblCamera1
            // 
            this.lblCamera1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCamera1.Location = new System.Drawing.Point(8, 60);
            this.lblCamera1.Name = "lblCamera1";
            this.lblCamera1.Size = new System.Drawing.Size(64, 14);
            this.lblCamera1.TabIndex = 2;
            this.lblCamera1.Text = "Camera 1";
            // 
            // fsCamera6
            // 
            this.fsCamera6.AllowDrop = true;
            this.fsCamera6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fsCamera6.Filter = "";
            this.fsCamera6.HelpTopic = "wizard.html";
            this.fsCamera6.InitialDirectory = "";
            this.fsCamera6.IsDirty = false;
            this.fsCamera6.Location = new System.Drawing.Point(72, 176);
            this.fsCamera6.Name = "fsCamera6";
            this.fsCamera6.ShowGradient = false;
            this.fsCamera6.Size = new System.Drawing.Size(248, 24);
            this.fsCamera6.TabIndex = 13;
            this.fsCamera6.Title = "";
            this.fsCamera6.ToolTip = "Select a new file...";
            // 
            // fsCamera5
            // 
            this.fsCamera5.AllowDrop = true;
            this.fsCamera5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fsCamera5.Filter = "";
            this.fsCamera5.HelpTopic = "wizard.html";
            this.fsCamera5.InitialDirectory = "";
            this.fsCamera5.IsDirty = false;
            this.fsCamera5.Location = new System.Drawing.Point(72, 152);
            this.fsCamera5.Name = "fsCamera5";
            this.fsCamera5.ShowGradient = false;
            this.fsCamera5.Size = new System.Drawing.Size(248, 24);
            this.fsCamera5.TabIndex = 11;
            this.fsCamera5.Title = "";
            this.fsCamera5.ToolTip = "Select a new file...";
            // 
            // fsCamera4
            // 
            this.fsCamera4.AllowDrop = true;
            this.fsCamera4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fsCamera4.Filter = "";
            this.fsCamera4.HelpTopic = "wizard.html";
            this.fsCamera4.InitialDirectory = "";
            this.fsCamera4.IsDirty = false;
            this.fsCamera4.Location = new System.Drawing.Point(72, 128);
            this.fsCamera4.Name = "fsCamera4";
            this.fsCamera4.ShowGradient = false;
            this.fsCamera4.Size = new System.Drawing.Size(248, 24);
            this.fsCamera4.TabIndex = 9;
            this.fsCamera4.Title = "";
            this.fsCamera4.ToolTip = "Select a new file...";
            // 
            // fsCamera3
            // 
            this.fsCamera3.AllowDrop = true;
            this.fsCamera3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fsCamera3.Filter = "";
            this.fsCamera3.HelpTopic = "wizard.html";
            this.fsCamera3.InitialDirectory = "";
            this.fsCamera3.IsDirty = false;
            this.fsCamera3.Location = new System.Drawing.Point(72, 104);
            this.fsCamera3.Name = "fsCamera3";
            this.fsCamera3.ShowGradient = false;
            this.fsCamera3.Size = new System.Drawing.Size(248, 24);
            this.fsCamera3.TabIndex = 7;
            this.fsCamera3.Title = "";
            this.fsCamera3.ToolTip = "Select a new file...";
            // 
            // fsCamera2
            // 
            this.fsCamera2.AllowDrop = true;
            this.fsCamera2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fsCamera2.Filter = "";
            this.fsCamera2.HelpTopic = "wizard.html";
            this.fsCamera2.InitialDirectory = "";
            this.fsCamera2.IsDirty = false;
            this.fsCamera2.Location = new System.Drawing.Point(72, 80);
            this.fsCamera2.Name = "fsCamera2";
            this.fsCamera2.ShowGradient = false;
            this.fsCamera2.Size = new System.Drawing.Size(248, 24);
            this.fsCamera2.TabIndex = 5;
            this.fsCamera2.Title = "";
            this.fsCamera2.ToolTip = "Select a new file...";
            // 
            // fsCamera1
            // 
            this.fsCamera1.AllowDrop = true;
            this.fsCamera1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fsCamera1.Filter = "";
            this.fsCamera1.HelpTopic = "wizard.html";
            this.fsCamera1.InitialDirectory = "";
            this.fsCamera1.IsDirty = false;
            this.fsCamera1.Location = new System.Drawing.Point(72, 56);
            this.fsCamera1.Name = "fsCamera1";
            this.fsCamera1.ShowGradient = false;
            this.fsCamera1.Size = new System.Drawing.Size(248, 24);
            this.fsCamera1.TabIndex = 3;
            this.fsCamera1.Title = "";
            this.fsCamera1.ToolTip = "Select a new file...";
            // 
            // tabReports
            // 
            this.tabReports.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabReports.Controls.Add(this.panelReportsStatistics);
            this.tabReports.Controls.Add(this.panelReportsPreview);
            this.tabReports.Controls.Add(this.dortebexGroupBox5);
            this.tabReports.DockPadding.All = 4;
            this.tabReports.ID = "";
            this.tabReports.Location = new System.Drawing.Point(4, 23);
            this.tabReports.Name = "tabReports";
            this.tabReports.Size = new System.Drawing.Size(340, 381);
            this.tabReports.TabIndex = 4;
            this.tabReports.Text = "Reports";
            this.tabReports.ToolTipText = "Report settings";
            this.tabReports.Visible = false;
            // 
            // panelReportsStatistics
            // 
            this.panelReportsStatistics.Controls.Add(this.numStatisticsAlphaDefault);
            this.panelReportsStatistics.Controls.Add(this.chkOverrideAlpha);
            this.panelReportsStatistics.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelReportsStatistics.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.panelReportsStatistics.Location = new System.Drawing.Point(4, 288);
            this.panelReportsStatistics.Name = "panelReportsStatistics";
            this.panelReportsStatistics.Size = new System.Drawing.Size(332, 52);
            this.panelReportsStatistics.TabIndex = 2;
            this.panelReportsStatistics.TabStop = false;
            this.panelReportsStatistics.Text = "Statistics";
            // 
            // numStatisticsAlphaDefault
            // 
            this.numStatisticsAlphaDefault.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numStatisticsAlphaDefault.DecimalPlaces = 4;
            this.numStatisticsAlphaDefault.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numStatisticsAlphaDefault.Location = new System.Drawing.Point(200, 16);
            this.numStatisticsAlphaDefault.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numStatisticsAlphaDefault.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numStatisticsAlphaDefault.Name = "numStatisticsAlphaDefault";
            this.numStatisticsAlphaDefault.Size = new System.Drawing.Size(64, 20);
            this.numStatisticsAlphaDefault.TabIndex = 1;
            this.numStatisticsAlphaDefault.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numStatisticsAlphaDefault.Value = new decimal(new int[] {
            10,
            0,
            0,
            196608});
            this.numStatisticsAlphaDefault.ValueDouble = 0.01D;
            this.numStatisticsAlphaDefault.ValueInt32 = 0;
            this.numStatisticsAlphaDefault.ValueSingle = 0.01F;
            // 
            // chkOverrideAlpha
            // 
            this.chkOverrideAlpha.Filter = "";
            this.chkOverrideAlpha.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkOverrideAlpha.Location = new System.Drawing.Point(8, 16);
            this.chkOverrideAlpha.Name = "chkOverrideAlpha";
            this.chkOverrideAlpha.Size = new System.Drawing.Size(184, 24);
            this.chkOverrideAlpha.TabIndex = 0;
            this.chkOverrideAlpha.Text = "Alpha - override confidence level";
            this.chkOverrideAlpha.XmlElement = null;
            this.chkOverrideAlpha.CheckedChanged += new System.EventHandler(this.chkOverrideAlpha_CheckedChanged);
            // 
            // panelReportsPreview
            // 
            this.panelReportsPreview.Controls.Add(this.dortebexLabel12);
            this.panelReportsPreview.Controls.Add(this.ddlReportViewWith);
            this.panelReportsPreview.Controls.Add(this.dortebexLabel11);
            this.panelReportsPreview.Controls.Add(this.ddlReportPreviewWith);
            this.panelReportsPreview.Controls.Add(this.chkReportSaveXML);
            this.panelReportsPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelReportsPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.panelReportsPreview.Location = new System.Drawing.Point(4, 148);
            this.panelReportsPreview.Name = "panelReportsPreview";
            this.panelReportsPreview.Size = new System.Drawing.Size(332, 140);
            this.panelReportsPreview.TabIndex = 1;
            this.panelReportsPreview.TabStop = false;
            this.panelReportsPreview.Text = "View reports";
            // 
            // dortebexLabel12
            // 
            this.dortebexLabel12.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel12.Location = new System.Drawing.Point(8, 88);
            this.dortebexLabel12.Name = "dortebexLabel12";
            this.dortebexLabel12.Size = new System.Drawing.Size(120, 14);
            this.dortebexLabel12.TabIndex = 3;
            this.dortebexLabel12.Text = "View final report with";
            // 
            // ddlReportViewWith
            // 
            this.ddlReportViewWith.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlReportViewWith.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlReportViewWith.Filter = "";
            this.ddlReportViewWith.Location = new System.Drawing.Point(8, 104);
            this.ddlReportViewWith.Name = "ddlReportViewWith";
            this.ddlReportViewWith.Size = new System.Drawing.Size(228, 21);
            this.ddlReportViewWith.TabIndex = 4;
            this.ddlReportViewWith.XmlElement = null;
            // 
            // dortebexLabel11
            // 
            this.dortebexLabel11.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel11.Location = new System.Drawing.Point(8, 44);
            this.dortebexLabel11.Name = "dortebexLabel11";
            this.dortebexLabel11.Size = new System.Drawing.Size(184, 14);
            this.dortebexLabel11.TabIndex = 1;
            this.dortebexLabel11.Text = "Preview intermediate report with";
            // 
            // ddlReportPreviewWith
            // 
            this.ddlReportPreviewWith.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ddlReportPreviewWith.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlReportPreviewWith.Filter = "";
            this.ddlReportPreviewWith.Location = new System.Drawing.Point(8, 60);
            this.ddlReportPreviewWith.Name = "ddlReportPreviewWith";
            this.ddlReportPreviewWith.Size = new System.Drawing.Size(228, 21);
            this.ddlReportPreviewWith.TabIndex = 2;
            this.ddlReportPreviewWith.XmlElement = null;
            // 
            // chkReportSaveXML
            // 
            this.chkReportSaveXML.Filter = "";
            this.chkReportSaveXML.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkReportSaveXML.Location = new System.Drawing.Point(8, 20);
            this.chkReportSaveXML.Name = "chkReportSaveXML";
            this.chkReportSaveXML.Size = new System.Drawing.Size(224, 24);
            this.chkReportSaveXML.TabIndex = 0;
            this.chkReportSaveXML.Text = "Save intermediate XML report for preview";
            this.chkReportSaveXML.XmlElement = null;
            this.chkReportSaveXML.CheckedChanged += new System.EventHandler(this.chkReportSaveXML_CheckedChanged);
            // 
            // dortebexGroupBox5
            // 
            this.dortebexGroupBox5.Controls.Add(this.txtReportDefaultTemplate);
            this.dortebexGroupBox5.Controls.Add(this.dortebexLabel10);
            this.dortebexGroupBox5.Controls.Add(this.txtReportDefaultStyle);
            this.dortebexGroupBox5.Controls.Add(this.lblReportDefaultStyle);
            this.dortebexGroupBox5.Controls.Add(this.txtReportDefaultLayout);
            this.dortebexGroupBox5.Controls.Add(this.lblReportDefaultLayout);
            this.dortebexGroupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.dortebexGroupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dortebexGroupBox5.Location = new System.Drawing.Point(4, 4);
            this.dortebexGroupBox5.Name = "dortebexGroupBox5";
            this.dortebexGroupBox5.Size = new System.Drawing.Size(332, 144);
            this.dortebexGroupBox5.TabIndex = 0;
            this.dortebexGroupBox5.TabStop = false;
            this.dortebexGroupBox5.Text = "General options";
            // 
            // txtReportDefaultTemplate
            // 
            this.txtReportDefaultTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReportDefaultTemplate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtReportDefaultTemplate.Filter = "";
            this.txtReportDefaultTemplate.Location = new System.Drawing.Point(8, 32);
            this.txtReportDefaultTemplate.MaxLength = 255;
            this.txtReportDefaultTemplate.MonitorTextChange = false;
            this.txtReportDefaultTemplate.Name = "txtReportDefaultTemplate";
            this.txtReportDefaultTemplate.Size = new System.Drawing.Size(312, 20);
            this.txtReportDefaultTemplate.TabIndex = 1;
            this.txtReportDefaultTemplate.Text = "";
            this.txtReportDefaultTemplate.ValueAttribute = "value";
            this.txtReportDefaultTemplate.XmlElement = null;
            // 
            // dortebexLabel10
            // 
            this.dortebexLabel10.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dortebexLabel10.Location = new System.Drawing.Point(8, 16);
            this.dortebexLabel10.Name = "dortebexLabel10";
            this.dortebexLabel10.Size = new System.Drawing.Size(96, 14);
            this.dortebexLabel10.TabIndex = 0;
            this.dortebexLabel10.Text = "Default Template";
            // 
            // txtReportDefaultStyle
            // 
            this.txtReportDefaultStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReportDefaultStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtReportDefaultStyle.Filter = "";
            this.txtReportDefaultStyle.Location = new System.Drawing.Point(8, 112);
            this.txtReportDefaultStyle.MaxLength = 255;
            this.txtReportDefaultStyle.MonitorTextChange = false;
            this.txtReportDefaultStyle.Name = "txtReportDefaultStyle";
            this.txtReportDefaultStyle.Size = new System.Drawing.Size(312, 20);
            this.txtReportDefaultStyle.TabIndex = 5;
            this.txtReportDefaultStyle.Text = "";
            this.txtReportDefaultStyle.ValueAttribute = "value";
            this.txtReportDefaultStyle.XmlElement = null;
            // 
            // lblReportDefaultStyle
            // 
            this.lblReportDefaultStyle.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblReportDefaultStyle.Location = new System.Drawing.Point(8, 96);
            this.lblReportDefaultStyle.Name = "lblReportDefaultStyle";
            this.lblReportDefaultStyle.Size = new System.Drawing.Size(80, 14);
            this.lblReportDefaultStyle.TabIndex = 4;
            this.lblReportDefaultStyle.Text = "Default Style";
            // 
            // txtReportDefaultLayout
            // 
            this.txtReportDefaultLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReportDefaultLayout.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtReportDefaultLayout.Filter = "";
            this.txtReportDefaultLayout.Location = new System.Drawing.Point(8, 72);
            this.txtReportDefaultLayout.MaxLength = 255;
            this.txtReportDefaultLayout.MonitorTextChange = false;
            this.txtReportDefaultLayout.Name = "txtReportDefaultLayout";
            this.txtReportDefaultLayout.Size = new System.Drawing.Size(312, 20);
            this.txtReportDefaultLayout.TabIndex = 3;
            this.txtReportDefaultLayout.Text = "";
            this.txtReportDefaultLayout.ValueAttribute = "value";
            this.txtReportDefaultLayout.XmlElement = null;
            // 
            // lblReportDefaultLayout
            // 
            this.lblReportDefaultLayout.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblReportDefaultLayout.Location = new System.Drawing.Point(8, 56);
            this.lblReportDefaultLayout.Name = "lblReportDefaultLayout";
            this.lblReportDefaultLayout.Size = new System.Drawing.Size(88, 14);
            this.lblReportDefaultLayout.TabIndex = 2;
            this.lblReportDefaultLayout.Text = "Default Layout";
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMain.AutoScroll = true;
            this.panelMain.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelMain.Controls.Add(this.tabs);
            this.panelMain.DockPadding.All = 8;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(364, 424);
            this.panelMain.TabIndex = 0;
            // 
            // FormSettings
            // 
            this.AcceptButton = this.cmdOkay;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(362, 462);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.cmdOkay);
            this.Controls.Add(this.cmdDefault);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.HelpTopic = "gui/FormSettings.html";
            this.MinimumSize = new System.Drawing.Size(360, 480);
            this.Name = "FormSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.Controls.SetChildIndex(this.urlHome, 0);
            this.Controls.SetChildIndex(this.lblProductTitle, 0);
            this.Controls.SetChildIndex(this.cmdHelp, 0);
            this.Controls.SetChildIndex(this.cmdDefault, 0);
            this.Controls.SetChildIndex(this.cmdClose, 0);
            this.Controls.SetChildIndex(this.cmdOkay, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.tabs.ResumeLayout(false);
            this.tabOnline.ResumeLayout(false);
            this.dortebexGroupBox2.ResumeLayout(false);
            this.dortebexGroupBox1.ResumeLayout(false);
            this.tabFiles.ResumeLayout(false);
            this.grpCache.ResumeLayout(false);
            this.dortebexGroupBox4.ResumeLayout(false);
            this.dortebexGroupBox3.ResumeLayout(false);
            this.tabForms.ResumeLayout(false);
            this.grpForms.ResumeLayout(false);
            this.grpLogFile.ResumeLayout(false);
            this.grpFormBehavior.ResumeLayout(false);
            this.tabCharts.ResumeLayout(false);
            this.grpQuickChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numChartEventMarkerWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChartEventMarkerSize)).EndInit();
            this.tabRendering.ResumeLayout(false);
            this.grpRenderingColors.ResumeLayout(false);
            this.grpTrail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTrailDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrailCount)).EndInit();
            this.grpStickFigures.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numSegmentHistoryAttenuation2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSegmentHistoryAttenuation1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReflectionAttenuation)).EndInit();
            this.grpRendering.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numFogDensity)).EndInit();
            this.tabVideo.ResumeLayout(false);
            this.grpDataCollection.ResumeLayout(false);
            this.grpCalibrationVideos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numCameras)).EndInit();
            this.tabReports.ResumeLayout(false);
            this.panelReportsStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numStatisticsAlphaDefault)).EndInit();
            this.panelReportsPreview.ResumeLayout(false);
            this.dortebexGroupBox5.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loads settings on Load, after InitializeComponent has built every control.
		/// </summary>
		private void FormSettings_Load(object sender, System.EventArgs e) {
			InitializeSettings();
		}

		private void cmdVerify_Click(object sender, System.EventArgs e) {
			VerifyUserAccount();
		}

		private void lblLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			// Opens the product download page in the browser through ProcessManager.
			Global.ProcessManager.StartBrowser("http://www.taldaza.com/wizard/product/download");
		}

		private void cmdReset_Click(object sender, System.EventArgs e) {
			Reset();
		}

		/// <summary>
		/// Settings are saved before Close. The inherited Cancel button closes without calling
		/// SaveSettings, so edits made in the dialog are dropped.
		/// </summary>
		private void cmdOkay_Click(object sender, System.EventArgs e) {
			SaveSettings();
			this.Close();
		}

		/// <summary>
		/// Alpha can be edited only while the override is checked. The value is saved in either
		/// case.
		/// </summary>
		private void chkOverrideAlpha_CheckedChanged(object sender, System.EventArgs e) {
			numStatisticsAlphaDefault.Enabled = chkOverrideAlpha.Checked;
		}

		private void chkFogEnable_CheckedChanged(object sender, System.EventArgs e) {
			numFogDensity.Enabled = chkFogEnable.Checked;
		}

		/// <summary>
		/// The preview-with list matters only when the intermediate XML report is saved.
		/// </summary>
		private void chkReportSaveXML_CheckedChanged(object sender, System.EventArgs e) {
			ddlReportPreviewWith.Enabled = chkReportSaveXML.Checked;
		}

		/// <summary>
		/// Each selector is enabled when the count reaches its index. For example, a value of 3
		/// enables cameras 1–3 and disables 4–6.
		/// </summary>
		private void numCameras_ValueChanged(object sender, System.EventArgs e) {
			fsCamera1.Enabled = numCameras.Value >= 1.0m;
			fsCamera2.Enabled = numCameras.Value >= 2.0m;
			fsCamera3.Enabled = numCameras.Value >= 3.0m;
			fsCamera4.Enabled = numCameras.Value >= 4.0m;
			fsCamera5.Enabled = numCameras.Value >= 5.0m;
			fsCamera6.Enabled = numCameras.Value >= 6.0m;
		}

		/// <summary>
		/// Clears memory through Global.Cleanup and then confirms it to the user. It does not touch
		/// the cache directory.
		/// </summary>
		private void cmdClearMemory_Click(object sender, System.EventArgs e) {

			// clean up
			Global.Cleanup();

			// show message
			Global.ShowMessage("Memory has been cleared.");
		}

		private void cmdClearDownloads_Click(object sender, System.EventArgs e) {
		
			// confirm
			if (Global.ShowYesNoQuestion("Are you sure you wish to clear the cache?") == DialogResult.Yes) {

				// delete all cache files
				string directory = FileManager.CacheDirectory;

				// Deletes the cache's files first, then each subdirectory with recursive delete.
				// The cache directory itself is kept.
				DirectoryInfo d = new DirectoryInfo(directory);
				foreach(FileInfo file in d.GetFiles("*")) {
					file.Delete();
				}
				foreach(DirectoryInfo subDirectory in d.GetDirectories("*")) {
					subDirectory.Delete(true);
				}
				
				// display message
				Global.ShowMessage("The cache has been cleared.");
			}
		}

		private void cmdShowDownloads_Click(object sender, System.EventArgs e) {
			// Passes the cache directory path to ProcessManager.Start to show its contents.
			Global.ProcessManager.Start(FileManager.CacheDirectory);
		}

		private void chkLogFileEnabled_CheckedChanged(object sender, System.EventArgs e) {
			// The log file name can be edited only while logging is enabled. It is saved either
			// way.
			txtLogFileName.Enabled = chkLogFileEnabled.Checked;
		}
	}
}
