/*
 * Holds the dialogs and controls of a file-conversion wizard. MainForm keeps three pages in a list
 * and uses currentPageIndex to show one at a time: input files, output options, then a finish page
 * that runs the conversion. Settings shared through AppState carry window placement, output folder
 * and format between the pages, the profile XML files and later runs. The smaller forms
 * (registration entry, yes/no confirmation, CSV options) are modal dialogs whose callers read
 * public fields or properties after ShowDialog returns. EmptyHintListView and BorderedPanel are
 * custom controls that add their own painting on top of the base control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using System.Xml;
using Bytescout.Spreadsheet;
using Bytescout.SpreadsheetTools;

namespace Dialogs
{
	/// <summary>
	/// Modal dialog for entering registration data. The OK button carries DialogResult.OK, so
	/// clicking it closes the dialog; the caller then reads RegistrationKey and UserName.
	/// </summary>
	public class EnterKeyForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblEnterKey;
		private System.Windows.Forms.TextBox tbKey;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.ComboBox cmbLicenseType;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			btnOk = new System.Windows.Forms.Button();
			lblEnterKey = new System.Windows.Forms.Label();
			tbKey = new System.Windows.Forms.TextBox();
			lblUserName = new System.Windows.Forms.Label();
			cmbLicenseType = new System.Windows.Forms.ComboBox();
			SuspendLayout();
// 
// btnOk
// 
			btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOk.Location = new System.Drawing.Point(176, 100);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 23);
			btnOk.TabIndex = 3;
			btnOk.Text = "Ok";
			btnOk.UseVisualStyleBackColor = true;
// 
// lblEnterKey
// 
			lblEnterKey.AutoSize = true;
			lblEnterKey.Location = new System.Drawing.Point(12, 57);
			lblEnterKey.Name = "lblEnterKey";
			lblEnterKey.Size = new System.Drawing.Size(87, 13);
			lblEnterKey.TabIndex = 1;
			lblEnterKey.Text = "Registration Key:";
// 
// tbKey
// 
			tbKey.Location = new System.Drawing.Point(12, 74);
			tbKey.Name = "tbKey";
			tbKey.Size = new System.Drawing.Size(239, 20);
			tbKey.TabIndex = 2;
// 
// lblUserName
// 
			lblUserName.AutoSize = true;
			lblUserName.Location = new System.Drawing.Point(12, 9);
			lblUserName.Name = "lblUserName";
			lblUserName.Size = new System.Drawing.Size(74, 13);
			lblUserName.TabIndex = 2;
			lblUserName.Text = "License Type:";
// 
// cmbLicenseType
// 
			cmbLicenseType.FormattingEnabled = true;
			cmbLicenseType.Items.AddRange(new object[] {
            "Personal License",
            "Business License",
            "Site License",
            "Enterprise License"});
			cmbLicenseType.Location = new System.Drawing.Point(12, 25);
			cmbLicenseType.Name = "cmbLicenseType";
			cmbLicenseType.Size = new System.Drawing.Size(239, 21);
			cmbLicenseType.TabIndex = 1;
			cmbLicenseType.Text = "Personal License";
// 
// EnterKeyForm
// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(263, 135);
			Controls.Add(cmbLicenseType);
			Controls.Add(lblUserName);
			Controls.Add(tbKey);
			Controls.Add(lblEnterKey);
			Controls.Add(btnOk);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "EnterKeyForm";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Enter registration info";
			ResumeLayout(false);
			PerformLayout();
		}

		public string RegistrationKey
		{
			get
			{
				return tbKey.Text;
			}
		}

		/// <summary>
		/// Returns the text of the license-type combo box, which starts as the first of its four
		/// entries and can also be typed over.
		/// </summary>
		public string UserName
		{
			get
			{
				return cmbLicenseType.Text;
			}
		}

		public EnterKeyForm()
		{
			InitializeComponent();
		}
	}
}


namespace Bytescout.SpreadsheetTools.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{

		/// <summary>
		/// Synchronized wraps the instance so that a single shared settings object can be reached
		/// from more than one thread.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
	}
}
namespace Dialogs
{
	public sealed class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Index into pages of the page now shown; 0, 1 and 2 match the order the pages are added
		/// in the constructor.
		/// </summary>
		private int currentPageIndex;

		/// <summary>
		/// Page order for Back/Next. Its indices must match the Add order below and the ShowPage
		/// type checks.
		/// </summary>
		private readonly System.Collections.Generic.List<System.Windows.Forms.UserControl> pages = new System.Collections.Generic.List<System.Windows.Forms.UserControl>();

		private readonly InputFilesPage inputFilesPage;

		private readonly OutputOptionsPage outputOptionsPage;

		private readonly FinishPage finishPage;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel pnlButtons;

		private System.Windows.Forms.Button btnProfile;

		private System.Windows.Forms.Button btnBack;

		private System.Windows.Forms.Button btnNext;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.LinkLabel lnkRegister;

		private System.Windows.Forms.OpenFileDialog openProfileDialog;

		private System.Windows.Forms.SaveFileDialog saveProfileDialog;

		public MainForm()
		{
			inputFilesPage = new InputFilesPage();
			outputOptionsPage = new OutputOptionsPage();
			finishPage = new FinishPage();
			InitializeComponent();
			if (Application.RenderWithVisualStyles)
			{
				pnlButtons.BackColor = Color.White;
			}
			Text = string.Format("{0} {1}", "Contoso Spreadsheet Tools", this.ProductVersion);
			Text += " DEMO";
			lnkRegister.Text = "Register now and get unlock code!";
			// Placement saved by the SizeChanged/LocationChanged handlers; an empty rectangle
			// means nothing was saved yet, so the window is centered instead.
			Rectangle rectangle = AppState.Settings.WindowPlacement;
			if (rectangle == Rectangle.Empty)
			{
				StartPosition = FormStartPosition.CenterScreen;
			}
			else
			{
				Bounds = rectangle;
			}
			if (AppState.Settings.IsMaximized)
			{
				WindowState = FormWindowState.Maximized;
			}
			inputFilesPage.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(inputFilesPage);
			pages.Add(inputFilesPage);
			outputOptionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(outputOptionsPage);
			pages.Add(outputOptionsPage);
			finishPage.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(finishPage);
			pages.Add(finishPage);
			// Moves the button panel to the back of the z-order so that it docks first and the
			// Fill-docked pages take only the space above it.
			pnlButtons.SendToBack();
			SizeChanged += new System.EventHandler(MainForm_SizeChanged);
			LocationChanged += new System.EventHandler(MainForm_LocationChanged);
			// Next on the first page is re-checked on every idle pass and is enabled only while the
			// file list has items.
			Application.Idle += new System.EventHandler(Application_Idle);
		}

		/// <summary>
		/// Toggles page visibility by type and sets button state from the page's position, e.g.
		/// index 0 enables only Next, index 2 enables Back too before the finish-page branch
		/// overrides both.
		/// </summary>
		private void ShowPage(System.Windows.Forms.UserControl page)
		{
			inputFilesPage.Visible = (page is InputFilesPage);
			outputOptionsPage.Visible = (page is OutputOptionsPage);
			finishPage.Visible = (page is FinishPage);
			int pageIndex = pages.IndexOf(page);
			btnBack.Enabled = (pageIndex > 0);
			btnNext.Enabled = (pageIndex < pages.Count - 1);
			btnCancel.Enabled = true;
			if (page is InputFilesPage)
			{
				btnProfile.Visible = true;
				btnProfile.Text = "Load profil&e";
			}
			else if (page is OutputOptionsPage || page is FinishPage)
			{
				btnProfile.Visible = true;
				btnProfile.Text = "Save profil&e";
			}
			else
			{
				btnProfile.Visible = false;
			}
			if (page is OutputOptionsPage)
			{
				btnNext.Text = "Start!";
				btnNext.Font = new Font("Tahoma", SystemFonts.DefaultFont.Size, FontStyle.Bold);
			}
			else
			{
				btnNext.Text = "Next";
				btnNext.Font = SystemFonts.DefaultFont;
			}
			if (page is FinishPage)
			{
				// Lets pending paint messages run so the finish page appears before the conversion
				// below occupies the UI thread.
				Application.DoEvents();
				btnNext.Text = "Finish";
				btnNext.Enabled = false;
				btnBack.Enabled = false;
				// Settings are saved before converting, so the chosen options persist even if the
				// conversion fails or is cancelled.
				AppState.SaveSettings();
				// Runs on the UI thread; Back and Next stay disabled until it returns, after which
				// Next becomes Finish and Cancel is disabled.
				finishPage.ConvertFiles();
				btnNext.Enabled = true;
				btnCancel.Enabled = false;
			}
			page.Focus();
		}

		private void Application_Idle(object sender, System.EventArgs e)
		{
			if (pages[currentPageIndex] == inputFilesPage)
			{
				btnNext.Enabled = (inputFilesPage.lvFiles.Items.Count != 0);
			}
		}

		/// <summary>
		/// On the finish page Cancel calls FinishPage.Cancel instead of closing the window.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (pages[currentPageIndex] == finishPage)
			{
				finishPage.Cancel();
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Options page: the output folder must exist or be created before moving on, and declining
		/// creation keeps the user on this page. Finish page: optionally opens the folder, then
		/// either restarts at page 0 or closes the form.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			if (pages[currentPageIndex] == outputOptionsPage)
			{
				if (!Directory.Exists(AppState.OutputFolder))
				{
					if (MessageBox.Show("Folder \"" + AppState.OutputFolder + "\" does not exist.\nCreate this folder automatically?", "Contoso Spreadsheet Tools", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						Directory.CreateDirectory(AppState.OutputFolder);
					}
					else
					{
						return;
					}
				}
			}
			else if (pages[currentPageIndex] == finishPage)
			{
				if (AppState.Settings.ExploreOutputFolder)
				{
					Process process = new Process();
					// With UseShellExecute, a folder path opens in the shell's file browser; a
					// failure is reported instead of thrown.
					process.StartInfo.FileName = AppState.OutputFolder;
					process.StartInfo.UseShellExecute = true;
					try
					{
						process.Start();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "Contoso Spreadsheet Tools");
					}
				}
				if (AppState.Settings.FinalAction == FinalActions.StartAgain)
				{
					// Clears the page list, the finish page and AppState's input files before
					// showing page 0 again, so the next run starts with no files.
					inputFilesPage.ClearList();
					finishPage.Reset();
					AppState.ClearInputFiles();
					currentPageIndex = 0;
					ShowPage(pages[currentPageIndex]);
					return;
				}
				Close();
			}
			// On the finish page (index 2) this test fails, so after Close nothing more happens;
			// from index 1 it advances to 2 and starts the conversion in ShowPage.
			if (currentPageIndex + 1 < pages.Count)
			{
				currentPageIndex++;
				ShowPage(pages[currentPageIndex]);
			}
		}

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			if (currentPageIndex > 0)
			{
				currentPageIndex--;
				ShowPage(pages[currentPageIndex]);
			}
		}

		/// <summary>
		/// Settings are saved on every close. Unless Task Manager or a Windows shutdown closed the
		/// app, the main window is hidden and the trial dialog is shown modally before closing goes
		/// on.
		/// </summary>
		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			AppState.Settings.Save();
			if (e.CloseReason != CloseReason.TaskManagerClosing && e.CloseReason != CloseReason.WindowsShutDown)
			{
				base.Hide();
				using (TrialForm trialForm = new TrialForm())
				{
					int num = trialForm.GetTrialDaysElapsed();
					trialForm.ShowDialog();
					if (num > 30)
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Keeps the maximized flag and normal-state bounds up to date, which the constructor reads
		/// back at the next start.
		/// </summary>
		private void MainForm_SizeChanged(object sender, System.EventArgs e)
		{
			AppState.Settings.IsMaximized = (WindowState == FormWindowState.Maximized);
			// Only normal-state bounds are recorded, so the saved placement never holds the
			// maximized or minimized size.
			if (WindowState == FormWindowState.Normal)
			{
				AppState.Settings.WindowPlacement = Bounds;
			}
		}

		private void MainForm_LocationChanged(object sender, System.EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				AppState.Settings.WindowPlacement = Bounds;
			}
		}

		private void lnkRegister_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process process = new Process();
			process.StartInfo.UseShellExecute = true;
			process.StartInfo.FileName = "http://www.contoso.example/buy/spreadsheettools.html";
			try
			{
				process.Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Contoso Spreadsheet Tools");
			}
		}

		/// <summary>
		/// The current page decides the action: options or finish page saves a profile, the input
		/// page loads one. The wait cursor is restored in finally even if a dialog or file call
		/// throws.
		/// </summary>
		private void btnProfile_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			Application.DoEvents();
			try
			{
				if (pages[currentPageIndex] == outputOptionsPage || pages[currentPageIndex] == finishPage)
				{
					SaveProfile();
				}
				else
				{
					try
					{
						LoadProfile();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "Contoso Spreadsheet Tools");
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Loads a profile chosen by the user. Its root element must be named
		/// Bytescout_Spreadsheet_Tools_Profile, and only settings_group elements named
		/// output_options are read. Settings absent from the file keep their current values.
		/// </summary>
		private void LoadProfile()
		{
			openProfileDialog.InitialDirectory = AppState.Settings.LastProfileFolder;
			if (openProfileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// Remembers the folder so that the next open or save dialog starts there.
			AppState.Settings.LastProfileFolder = Path.GetDirectoryName(openProfileDialog.FileName);
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, external DTDs and entities named in the profile are not
				// fetched while loading.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(openProfileDialog.FileName);
				XmlElement documentElement = xmlDocument.DocumentElement;
				if (documentElement != null && documentElement.Name == "Bytescout_Spreadsheet_Tools_Profile")
				{
					XmlNodeList groups = documentElement.SelectNodes("settings_group");
					if (groups != null)
					{
						foreach (XmlElement element in groups)
						{
							if (element.GetAttribute("name") == "output_options")
							{
								this.ReadSetting<string>(element, "OutputDirectory", "OutputDirectory", AppState.Settings);
								this.ReadSetting<OutputFormat>(element, "OutputFormat", "OuputFormat", AppState.Settings);
							}
						}
					}
					// Refreshes the options page so that it shows the values just read into
					// AppState.Settings.
					outputOptionsPage.ShowSettings();
				}
				else
				{
					MessageBox.Show("Invalid profile.", "Contoso Spreadsheet Tools");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Contoso Spreadsheet Tools");
			}
		}

		/// <summary>
		/// Finds a child &lt;setting&gt; whose name attribute equals settingName and stores its
		/// converted text under key. Conversion errors are swallowed, so a bad value leaves the old
		/// setting in place.
		/// </summary>
		private void ReadSetting<T>(XmlNode element, string settingName, string key, AppSettings settings)
		{
			// The XPath is built by concatenation; callers pass fixed names that contain no quote.
			XmlNode setting = element.SelectSingleNode("setting[@name='" + settingName + "']");
			if (setting != null)
			{
				try
				{
					// key is the name AppSettings keeps the value under, which for OutputFormat
					// differs from the name WriteSetting uses.
					settings.settingsTable[key] = ValueConverter.FromText<T>(setting.InnerText);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Appends &lt;setting name="settingName"&gt;text&lt;/setting&gt; to node, with the text
		/// produced by ValueConverter.ToText so that ReadSetting can convert it back.
		/// </summary>
		private void WriteSetting(XmlDocument doc, XmlNode node, string settingName, object value)
		{
			XmlElement setting = doc.CreateElement("setting");
			setting.SetAttribute("name", settingName);
			setting.InnerText = ValueConverter.ToText(value);
			node.AppendChild(setting);
		}

		/// <summary>
		/// Writes a profile shaped as root &gt; settings_group name="output_options" &gt; two
		/// setting elements (OutputDirectory, OutputFormat), the same structure LoadProfile reads.
		/// Any error is shown in a message box instead of being thrown.
		/// </summary>
		private void SaveProfile()
		{
			saveProfileDialog.InitialDirectory = AppState.Settings.LastProfileFolder;
			if (saveProfileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			AppState.Settings.LastProfileFolder = Path.GetDirectoryName(saveProfileDialog.FileName);
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlElement root = xmlDocument.CreateElement("Bytescout_Spreadsheet_Tools_Profile");
				xmlDocument.AppendChild(root);
				XmlElement group = xmlDocument.CreateElement("settings_group");
				group.SetAttribute("name", "output_options");
				root.AppendChild(group);
				this.WriteSetting(xmlDocument, group, "OutputDirectory", AppState.Settings.OutputDirectory);
				this.WriteSetting(xmlDocument, group, "OutputFormat", AppState.Settings.OutputFormat);
				xmlDocument.Save(saveProfileDialog.FileName);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Contoso Spreadsheet Tools");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			pnlButtons = new System.Windows.Forms.Panel();
			lnkRegister = new System.Windows.Forms.LinkLabel();
			btnProfile = new System.Windows.Forms.Button();
			btnBack = new System.Windows.Forms.Button();
			btnNext = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			openProfileDialog = new System.Windows.Forms.OpenFileDialog();
			saveProfileDialog = new System.Windows.Forms.SaveFileDialog();
			pnlButtons.SuspendLayout();
			SuspendLayout();
			pnlButtons.Controls.Add(lnkRegister);
			pnlButtons.Controls.Add(btnProfile);
			pnlButtons.Controls.Add(btnBack);
			pnlButtons.Controls.Add(btnNext);
			pnlButtons.Controls.Add(btnCancel);
			pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			pnlButtons.Location = new System.Drawing.Point(0, 445);
			pnlButtons.Name = "pnlButtons";
			pnlButtons.Size = new System.Drawing.Size(724, 47);
			pnlButtons.TabIndex = 0;
			lnkRegister.AutoSize = true;
			lnkRegister.Location = new System.Drawing.Point(109, 17);
			lnkRegister.Name = "linkLabel1";
			lnkRegister.Size = new System.Drawing.Size(178, 13);
			lnkRegister.TabIndex = 10;
			lnkRegister.TabStop = true;
			lnkRegister.Text = "Register now / Suggest new feature";
			lnkRegister.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lnkRegister_LinkClicked);
			btnProfile.Image = global::Bytescout.SpreadsheetTools.Properties.Resources.profile;
			btnProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnProfile.Location = new System.Drawing.Point(9, 12);
			btnProfile.Name = "btnProfile";
			btnProfile.Size = new System.Drawing.Size(94, 23);
			btnProfile.TabIndex = 9;
			btnProfile.Text = "Load profil&e";
			btnProfile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			btnProfile.UseVisualStyleBackColor = true;
			btnProfile.Click += new System.EventHandler(btnProfile_Click);
			btnBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnBack.Enabled = false;
			btnBack.Location = new System.Drawing.Point(466, 12);
			btnBack.Name = "btnBack";
			btnBack.Size = new System.Drawing.Size(75, 23);
			btnBack.TabIndex = 7;
			btnBack.Text = "&Back";
			btnBack.UseVisualStyleBackColor = true;
			btnBack.Click += new System.EventHandler(btnBack_Click);
			btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnNext.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnNext.Location = new System.Drawing.Point(547, 12);
			btnNext.Name = "btnNext";
			btnNext.Size = new System.Drawing.Size(75, 23);
			btnNext.TabIndex = 6;
			btnNext.Text = "&Next";
			btnNext.UseVisualStyleBackColor = true;
			btnNext.Click += new System.EventHandler(btnNext_Click);
			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(640, 12);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 8;
			btnCancel.Text = "&Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			openProfileDialog.Filter = "Spreadsheet Tools profiles (*.stprofile)|*.stprofile|All files (*.*)|*.*";
			openProfileDialog.SupportMultiDottedExtensions = true;
			openProfileDialog.Title = "Select profile to load";
			saveProfileDialog.DefaultExt = "*.stprofile";
			saveProfileDialog.FileName = "profile";
			saveProfileDialog.Filter = "Spreadsheet Tools profiles (*.stprofile)|*.stprofile|All files (*.*)|*.*";
			saveProfileDialog.Title = "Select profile to save to";
			AcceptButton = btnNext;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(724, 492);
			Controls.Add(pnlButtons);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MinimumSize = new System.Drawing.Size(740, 530);
			Name = "MainForm";
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainForm_FormClosing);
			pnlButtons.ResumeLayout(false);
			pnlButtons.PerformLayout();
			ResumeLayout(false);
		}
	}
}

namespace Dialogs
{
	/// <summary>
	/// Yes/No dialog. Callers read DialogResult for the answer and DoNotAskAgain for whether the
	/// user wants to skip this question next time.
	/// </summary>
	public class ConfirmMessageBox : Form
	{
		/// <summary>
		/// Follows the checkbox on every change, so it already holds the final state when the
		/// dialog closes.
		/// </summary>
		public bool DoNotAskAgain;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label lblMessage;

		private System.Windows.Forms.Button btnNo;

		private System.Windows.Forms.Button btnYes;

		private System.Windows.Forms.CheckBox cbDoNotAsk;

		public ConfirmMessageBox(string title, string message)
		{
			InitializeComponent();
			Text = title;
			lblMessage.Text = message;
			this.UpdateDefaultButton();
		}

		private void cbDoNotAsk_CheckedChanged(object sender, System.EventArgs e)
		{
			DoNotAskAgain = cbDoNotAsk.Checked;
		}

		/// <summary>
		/// Setting DialogResult before Close makes ShowDialog return Yes; btnNo_Click does the same
		/// with No.
		/// </summary>
		private void btnYes_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Yes;
			Close();
		}

		private void btnNo_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.No;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lblMessage = new System.Windows.Forms.Label();
			btnNo = new System.Windows.Forms.Button();
			btnYes = new System.Windows.Forms.Button();
			cbDoNotAsk = new System.Windows.Forms.CheckBox();
			SuspendLayout();
			lblMessage.Location = new System.Drawing.Point(12, 9);
			lblMessage.Name = "label1";
			lblMessage.Size = new System.Drawing.Size(335, 34);
			lblMessage.TabIndex = 0;
			lblMessage.Text = "label1";
			lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			btnNo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnNo.Location = new System.Drawing.Point(272, 82);
			btnNo.Name = "btnNo";
			btnNo.Size = new System.Drawing.Size(75, 23);
			btnNo.TabIndex = 0;
			btnNo.Text = "&No";
			btnNo.UseVisualStyleBackColor = true;
			btnNo.Click += new System.EventHandler(btnNo_Click);
			btnYes.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnYes.Location = new System.Drawing.Point(191, 82);
			btnYes.Name = "btnYes";
			btnYes.Size = new System.Drawing.Size(75, 23);
			btnYes.TabIndex = 1;
			btnYes.Text = "&Yes";
			btnYes.UseVisualStyleBackColor = true;
			btnYes.Click += new System.EventHandler(btnYes_Click);
			cbDoNotAsk.AutoSize = true;
			cbDoNotAsk.Location = new System.Drawing.Point(12, 86);
			cbDoNotAsk.Name = "cbDoNotAsk";
			cbDoNotAsk.Size = new System.Drawing.Size(121, 17);
			cbDoNotAsk.TabIndex = 2;
			cbDoNotAsk.Text = "Do not ask anymore";
			cbDoNotAsk.UseVisualStyleBackColor = true;
			cbDoNotAsk.CheckedChanged += new System.EventHandler(cbDoNotAsk_CheckedChanged);
			AcceptButton = btnNo;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			ClientSize = new System.Drawing.Size(359, 117);
			Controls.Add(cbDoNotAsk);
			Controls.Add(btnYes);
			Controls.Add(btnNo);
			Controls.Add(lblMessage);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CustomMessageBox2";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Warning";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

namespace Dialogs
{
	/// <summary>
	/// Dialog that edits one flag. The caller sets CSVCreateSubfolder before ShowDialog and reads
	/// it back afterwards.
	/// </summary>
	public class CsvOptionsForm : Form
	{
		/// <summary>
		/// Changes only on OK. Cancel, or closing the window, leaves the value the caller set.
		/// </summary>
		private bool createSubfolder;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button btnOk;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.CheckBox cbCreateSubfolder;

		public bool CSVCreateSubfolder
		{
			set
			{
				createSubfolder = value;
			}
			get
			{
				return createSubfolder;
			}
		}

		public CsvOptionsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The checkbox exists once InitializeComponent has run, but it is filled here so that a
		/// value set after construction and before showing is still picked up.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			cbCreateSubfolder.Checked = createSubfolder;
		}

		/// <summary>
		/// Copies the checkbox back. The button's DialogResult.OK then closes the dialog.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			createSubfolder = cbCreateSubfolder.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			btnOk = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			cbCreateSubfolder = new System.Windows.Forms.CheckBox();
			SuspendLayout();
			btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOk.Location = new System.Drawing.Point(222, 95);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 23);
			btnOk.TabIndex = 2;
			btnOk.Text = "OK";
			btnOk.UseVisualStyleBackColor = true;
			btnOk.Click += new System.EventHandler(btnOk_Click);
			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(303, 95);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			cbCreateSubfolder.AutoSize = true;
			cbCreateSubfolder.Location = new System.Drawing.Point(12, 12);
			cbCreateSubfolder.Name = "cbCreateSubfolder";
			cbCreateSubfolder.Size = new System.Drawing.Size(348, 17);
			cbCreateSubfolder.TabIndex = 4;
			cbCreateSubfolder.Text = "Create sub-folders for spreadsheets containing 2 or more worksheets";
			cbCreateSubfolder.UseVisualStyleBackColor = true;
			AcceptButton = btnOk;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(390, 130);
			Controls.Add(cbCreateSubfolder);
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			Name = "CSVOptions";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "CSV Options";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}


namespace Dialogs
{
	/// <summary>
	/// List view that writes a centered hint over its client area while it has no items.
	/// </summary>
	public class EmptyHintListView : System.Windows.Forms.ListView
	{
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);
			// The base handler runs first so the hint is drawn over the list's own painting. The
			// check is on message id 15 and an empty list, and the hint is drawn for each such
			// message.
			if (m.Msg == 15 && this.Items.Count == 0)
			{
				using (Graphics graphics = Graphics.FromHwnd(m.HWnd))
				{
					StringFormat stringFormat = new StringFormat();
					stringFormat.Alignment = StringAlignment.Center;
					stringFormat.LineAlignment = StringAlignment.Center;
					graphics.DrawString("(no input files)", Control.DefaultFont, SystemBrushes.ControlDark, this.ClientRectangle, stringFormat);
				}
			}
		}
	}
}


namespace Dialogs
{
	[ToolboxItem(true)]
	internal class BorderedPanel : Panel
	{
		/// <summary>
		/// None draws nothing extra; Dashed and Dotted use flat 1-pixel lines; the others map to
		/// the matching 3D border styles.
		/// </summary>
		public enum NicePanelBorderStyle
		{
			None,
			Dashed,
			Dotted,
			Bump,
			Etched,
			Flat,
			Raised,
			Sunken
		}

		/// <summary>
		/// Chooses one side or all four; combinations of sides are not possible.
		/// </summary>
		public enum NicePanelBorderSides
		{
			All,
			Left,
			Top,
			Right,
			Bottom
		}

		/// <summary>
		/// Starts at the enum's first value (None) and sides at All, matching the DefaultValue
		/// attributes below, so the designer writes neither property unless it is changed.
		/// </summary>
		private BorderedPanel.NicePanelBorderStyle extraBorder;
		private BorderedPanel.NicePanelBorderSides sides;

		[DefaultValue(BorderedPanel.NicePanelBorderStyle.None)]
		public BorderedPanel.NicePanelBorderStyle ExtraBorder
		{
			set
			{
				this.extraBorder = value;
				base.Invalidate();
			}
			get
			{
				return this.extraBorder;
			}
		}

		[DefaultValue(BorderedPanel.NicePanelBorderSides.All)]
		public BorderedPanel.NicePanelBorderSides Sides
		{
			set
			{
				this.sides = value;
				base.Invalidate();
			}
			get
			{
				return this.sides;
			}
		}

		public BorderedPanel()
		{
			// ResizeRedraw repaints the whole panel on resize, so the border follows the new edges
			// instead of leaving old lines.
			base.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Dashed and Dotted draw through ControlPaint.DrawBorder with per-side styles and return
		/// early. Any other style except None goes through DrawBorder3D. Sides == Top with Dashed,
		/// for example, draws only a 1-pixel dashed line along the top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.ExtraBorder == BorderedPanel.NicePanelBorderStyle.Dotted || this.ExtraBorder == BorderedPanel.NicePanelBorderStyle.Dashed)
			{
				ButtonBorderStyle buttonBorderStyle;
				if (this.ExtraBorder == BorderedPanel.NicePanelBorderStyle.Dashed)
				{
					buttonBorderStyle = ButtonBorderStyle.Dashed;
				}
				else
				{
					buttonBorderStyle = ButtonBorderStyle.Dotted;
				}
				// Each side starts as None, so the switch below turns on only the sides that were
				// chosen.
				ButtonBorderStyle leftSideStyle = ButtonBorderStyle.None;
				ButtonBorderStyle topSideStyle = ButtonBorderStyle.None;
				ButtonBorderStyle rightSideStyle = ButtonBorderStyle.None;
				ButtonBorderStyle bottomSideStyle = ButtonBorderStyle.None;
				switch (this.Sides)
				{
				case BorderedPanel.NicePanelBorderSides.All:
					leftSideStyle = buttonBorderStyle;
					topSideStyle = buttonBorderStyle;
					rightSideStyle = buttonBorderStyle;
					bottomSideStyle = buttonBorderStyle;
					break;
				case BorderedPanel.NicePanelBorderSides.Left:
					leftSideStyle = buttonBorderStyle;
					break;
				case BorderedPanel.NicePanelBorderSides.Top:
					topSideStyle = buttonBorderStyle;
					break;
				case BorderedPanel.NicePanelBorderSides.Right:
					rightSideStyle = buttonBorderStyle;
					break;
				case BorderedPanel.NicePanelBorderSides.Bottom:
					bottomSideStyle = buttonBorderStyle;
					break;
				}
				ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, SystemColors.ControlDarkDark, 1, leftSideStyle, SystemColors.ControlDarkDark, 1, topSideStyle, SystemColors.ControlDarkDark, 1, rightSideStyle, SystemColors.ControlDarkDark, 1, bottomSideStyle);
				return;
			}
			if (this.ExtraBorder != BorderedPanel.NicePanelBorderStyle.None)
			{
				Border3DSide edges;
				switch (this.Sides)
				{
				case BorderedPanel.NicePanelBorderSides.Left:
					edges = Border3DSide.Left;
					break;
				case BorderedPanel.NicePanelBorderSides.Top:
					edges = Border3DSide.Top;
					break;
				case BorderedPanel.NicePanelBorderSides.Right:
					edges = Border3DSide.Right;
					break;
				case BorderedPanel.NicePanelBorderSides.Bottom:
					edges = Border3DSide.Bottom;
					break;
				default:
					edges = Border3DSide.All;
					break;
				}
				Border3DStyle style;
				switch (this.ExtraBorder)
				{
				case BorderedPanel.NicePanelBorderStyle.Bump:
					style = Border3DStyle.Bump;
					break;
				case BorderedPanel.NicePanelBorderStyle.Etched:
					style = Border3DStyle.Etched;
					break;
				case BorderedPanel.NicePanelBorderStyle.Flat:
					style = Border3DStyle.Flat;
					break;
				case BorderedPanel.NicePanelBorderStyle.Raised:
					style = Border3DStyle.Raised;
					break;
				case BorderedPanel.NicePanelBorderStyle.Sunken:
					style = Border3DStyle.Sunken;
					break;
				// Only None, Dashed and Dotted reach no case here; None never gets this far and
				// the other two return earlier, so Flat is a fallback.
				default:
					style = Border3DStyle.Flat;
					break;
				}
				ControlPaint.DrawBorder3D(e.Graphics, base.ClientRectangle, style, edges);
			}
		}
	}
}
