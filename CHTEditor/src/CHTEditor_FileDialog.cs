/*
 * Runs a two-page picker for a folder, an existing .cht file or a new file name. One of the Show
 * methods sets the mode, fills the list for the current folder and blocks in ShowDialog until a
 * handler sets DialogResult. On page 1, clicking a folder moves into it and clicking a file
 * returns that file's path; on export, the user is first asked to confirm the overwrite and
 * whether to make a shortcut. OK on page 1 either ends folder mode or moves to page 2, where a
 * name is typed. OK on page 2 saves the folder and the checkbox state to the registry, where the
 * constructor reads them back next time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using CHTEditor.Properties;

namespace CHTEditor
{
	public class CHTEditor_FileDialog : Form
	{
		private System.ComponentModel.IContainer components;

		private MainMenu mainMenu;
		private MenuItem mnuCancel;
		private MenuItem mnuOK;
		private InputPanel inputPanel;

		private CHTEditor_Language language;
		private int mPage = 1;

		private SenseHeaderControl header;
		private SensePanelItem panel;

		private SenseListControl listControl;

		private Label label;
		private SenseTextboxControl textbox;

		private string mFolder = "";
		private string mFilename = "";

		private SenseCheckboxControl checkbox;

		private bool mImporting = false;
		private bool mFoldersOnly = false;
		private bool mShowLegacyFiles = false;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.mnuCancel);
			this.mainMenu.MenuItems.Add(this.mnuOK);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Cancel";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "OK";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// CHTEditor_FileDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(480, 748);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu;
			this.Name = "CHTEditor_FileDialog";
			this.Text = "CHTEditor_FileDialog";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}

#endregion

		/// <summary>
		/// The getter adds a trailing backslash to the stored value if it is missing and keeps the
		/// change, so "\Storage" becomes "\Storage\" and an empty value becomes "\". The path joins
		/// and the parent lookup depend on that trailing backslash.
		/// </summary>
		public string Folder
		{
			get
			{
				if (mFolder == "" || mFolder[mFolder.Length - 1] != '\\')
				{
					mFolder += "\\";
				}

				return mFolder;
			}
			set
			{
				mFolder = value;
			}
		}

		public string Filename
		{
			get { return mFilename; }
		}

		public bool ShowLegacyFiles
		{
			get { return mShowLegacyFiles; }
			set { mShowLegacyFiles = value; }
		}

		/// <summary>
		/// Reports the checkbox. It is set either by the user on page 2 or by the shortcut prompt
		/// in filePanel_OnClick.
		/// </summary>
		public bool CreateShortcut
		{
			get { return checkbox.Status == ItemStatus.On; }
		}

		public CHTEditor_FileDialog(CHTEditor_Language Language)
		{
			InitializeComponent();

			language = Language;

			mnuOK.Text = language.OK;
			mnuCancel.Text = language.CANCEL;

			// Setup the file list
			listControl = new SenseListControl();
			listControl.Dock = DockStyle.Fill;
			listControl.Velocity = 0.95F;
			this.Controls.Add(listControl);

			// Setup the header control
			header = new SenseHeaderControl();
			header.Dock = DockStyle.Top;
			this.Controls.Add(header);

			// Setup path panel
			panel = new SensePanelItem();
			panel.PrimaryText = language.FILE_EXPLORER_CURRENT_PATH + ":";
			panel.ButtonAnimation = false;

			label = new Label();
			label.Location = new Point(20, 95);
			label.Height = 40;
			label.Width = this.Width - 40;
			label.Text = language.FILE_EXPLORER_ENTER_FILENAME;
			this.Controls.Add(label);

			textbox = new SenseTextboxControl();
			textbox.Location = new Point(20, 135);
			textbox.Width = this.Width - 40;
			textbox.ScrollBars = ScrollBars.None;
			this.Controls.Add(textbox);

			checkbox = new SenseCheckboxControl();
			checkbox.Text = language.FILE_EXPLORER_CREATE_SHORTCUT;
			checkbox.Location = new Point(20, 210);
			checkbox.Width = this.Width - 40;
			this.Controls.Add(checkbox);

			// If the key is absent, Folder stays empty, which the getter turns into the root "\".
			// A saved folder that no longer exists falls back to the application folder.
			RegistryKey rKey = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila");
			if (rKey != null)
			{
				object value = rKey.GetValue("CHTE.LastDialogPath");
				if (value != null)
				{
					if (Directory.Exists(value.ToString()))
					{
						Folder = value.ToString();
					}
					else
					{
						Folder = CHTEditor_MainWindow.ApplicationFolder;
					}
				}
				else
				{
					Folder = CHTEditor_MainWindow.ApplicationFolder;
				}

				value = rKey.GetValue("CHTR.LastDialogShortcut");
				if (value != null)
				{
					// The flag is stored as an integer 0 or 1 and is unboxed as int here.
					checkbox.Status = ((int)value == 1 ? ItemStatus.On : ItemStatus.Off);
				}

				rKey.Close();
			}

			// The dialog starts on the list page with the name-entry controls and the input panel
			// hidden.
			SetPage(1);
		}

		public void ShowExportDialog()
		{
			mImporting = false;
			header.Text = language.MENU_EXPORT_SETTINGS;
			ShowLegacyFiles = false;

			// The folder may have been deleted since it was saved or last shown, so it is checked
			// again before each listing.
			if (!Directory.Exists(Folder))
			{
				Folder = CHTEditor_MainWindow.ApplicationFolder;
			}

			// The list has to be filled before ShowDialog, because ShowDialog does not return
			// until a result is set.
			GetFolderInformation();
			base.ShowDialog();
		}

		public void ShowImportDialog()
		{
			mImporting = true;
			header.Text = language.MENU_IMPORT_SETTINGS;
			ShowLegacyFiles = true;

			if (!Directory.Exists(Folder))
			{
				Folder = CHTEditor_MainWindow.ApplicationFolder;
			}

			GetFolderInformation();
			base.ShowDialog();
		}

		public void ShowFolderDialog()
		{
			// In folder mode the list shows no files, and OK on page 1 closes the dialog at once,
			// with Folder as the answer.
			mFoldersOnly = true;
			header.Text = language.FOLDER_BROWSER;
			ShowLegacyFiles = false;

			if (!Directory.Exists(Folder))
			{
				Folder = CHTEditor_MainWindow.ApplicationFolder;
			}

			GetFolderInformation();
			base.ShowDialog();
		}

		private void mnuOK_Click(object sender, EventArgs e)
		{
			switch (mPage)
			{
				case 1:
					// Folder selected and we only want folders, close form
					if (mFoldersOnly)
					{
						this.DialogResult = System.Windows.Forms.DialogResult.OK;
						return;
					}

					SetPage(2);
					break;
				case 2:
					// Save the settings as last filename
					RegistryKey rKey = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila", true);
					if (rKey != null)
					{
						rKey.SetValue("CHTE.LastDialogPath", Folder);
						if (checkbox.Status == ItemStatus.Off)
						{
							rKey.SetValue("CHTR.LastDialogShortcut", 0);
						}
						else
						{
							rKey.SetValue("CHTR.LastDialogShortcut", 1);
						}
						rKey.Close();
					}

					// Add the file name
					string filename = textbox.Text + ".cht";
					// The first character is made upper case, so "backup" becomes "Backup.cht" and
					// then Folder plus that name, such as "\Storage\Backup.cht". Empty input gives
					// ".cht".
					filename = filename.Substring(0, 1).ToUpper() + filename.Substring(1);
					mFilename = Folder + filename;

					// Hides the on-screen keyboard that SetPage(2) turned on.
					inputPanel.Enabled = false;
					this.DialogResult = System.Windows.Forms.DialogResult.OK; 
					break;
			}
		}

		private void mnuCancel_Click(object sender, EventArgs e)
		{
			switch (mPage)
			{
				case 1:
					// Folder selection canceled out
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					break;
				case 2:
					// File name input was canceled out so just go back to the folder selection page
					SetPage(1);
					break;
			}
		}

		public class FilesByNameComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				// Sorts files by their name only, using string.Compare on the names, so the list
				// does not depend on the order the file system returns.
				return string.Compare((x as FileInfo).Name, (y as FileInfo).Name);
			}
		}

		private void AddFiles(string SearchPattern)
		{			
			DirectoryInfo directory = new DirectoryInfo(Folder);
			FileInfo[] files = directory.GetFiles(SearchPattern);
			Array.Sort(files, new FilesByNameComparer());

			SensePanelItem newItem;

			foreach (FileInfo file in files)
			{
				newItem = new SensePanelItem();
				// Shows the name without its last extension, so "Backup.cht" is listed as
				// "Backup"; the full path goes in Tag for the click handler.
				newItem.PrimaryText = file.Name.Substring(0, file.Name.LastIndexOf("."));
				newItem.ShowSeparator = false;
				newItem.Tag = file.FullName;
				newItem.Thumbnail = Resources.file;
				newItem.OnClick += new SensePanelItem.ClickEventHandler(filePanel_OnClick);

				listControl.AddItem(newItem);
			}

		}

		/// <summary>
		/// Shortens deep paths to the first and last folder. "\a\b\c\" splits into five parts and
		/// becomes "\a\...\c\". A path such as "\a\b\" gives only four parts and is returned
		/// exactly as passed in, without the added backslashes.
		/// </summary>
		public static string ShortenPath(string Path)
		{
			string filePath = Path;

			if (!filePath.StartsWith("\\"))
			{
				filePath = "\\" + filePath;
			}
			if (!filePath.EndsWith("\\"))
			{
				filePath += "\\";
			}


			string[] segments = filePath.Split('\\');

			if (segments.Length < 5)
			{
				return Path;
			}

			return String.Format("\\{0}\\...\\{1}\\", segments[1], segments[segments.Length - 2]);
		}

		private void GetFolderInformation()
		{
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Has to be done or will be positioned on last selected item
			listControl.BeginUpdate();
			listControl.TopIndex = 0;
			listControl.Clear();

			panel.SecondaryText = ShortenPath(Folder);
			// The path panel is always the first row and is re-added after each Clear.
			listControl.AddItem(panel);

			string[] directories = Directory.GetDirectories(Folder);
			Array.Sort(directories);

			if (Folder != "\\")
			{
				// Add the "up a directory item
				SensePanelItem newItem = new SensePanelItem();
				newItem.PrimaryText = "..";
				newItem.ShowSeparator = false;

				// Finds the parent by cutting at the last two backslashes: "\Storage\Backups\"
				// becomes "\Storage\Backups" and then "\Storage\".
				string newTag = Folder;
				newTag = newTag.Substring(0, newTag.LastIndexOf("\\"));
				newTag = newTag.Substring(0, newTag.LastIndexOf("\\") + 1);

				newItem.Tag = newTag;
				newItem.Thumbnail = Resources.folder;
				newItem.OnClick += new SensePanelItem.ClickEventHandler(folderPanel_OnClick);

				listControl.AddItem(newItem);
			}


			foreach (string directory in directories)
			{
				SensePanelItem newItem = new SensePanelItem();
				newItem.PrimaryText = directory.Substring(directory.LastIndexOf("\\") + 1);
				newItem.ShowSeparator = false;
				// The tag holds a full path without a trailing backslash; the Folder getter adds
				// one when the folder is next read.
				newItem.Tag = directory;
				newItem.Thumbnail = Resources.folder;
				newItem.OnClick += new SensePanelItem.ClickEventHandler(folderPanel_OnClick);

				listControl.AddItem(newItem);
			}

			if (!mFoldersOnly)
			{
				AddFiles("*.cht");

				// If importing, add the legacy file type
				if (mShowLegacyFiles)
				{
					// In import mode, files with the older fixed name are also listed, so they can
					// be chosen too.
					AddFiles("chteditor.dat");
				}
			}

			// Has to be done or will be positioned on last selected item
			listControl.EndUpdate();

			Cursor.Current = oldCursor;
		}

		private void folderPanel_OnClick(object Sender)
		{
			Folder = (Sender as SensePanelItem).Tag.ToString();
			GetFolderInformation();
		}

		/// <summary>
		/// Answering No to the overwrite prompt leaves the dialog open. This path sets Filename to
		/// the existing file and does not write the registry values that OK on page 2 saves.
		/// </summary>
		private void filePanel_OnClick(object Sender)
		{
			// If exporting ask if they want to overwrite, and if they want to create a shortcut
			if (!mImporting)
			{
				if (SenseMessageBox.Show(language.FILE_EXPLORER_CONFIRM_OVERWRITE + "?", header.Text,
					SenseMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
				{
					return;
				}

				// Work out if we're allowed to make a shortcut
				checkbox.Status = (SenseMessageBox.Show(language.FILE_EXPLORER_CONFIRM_CREATE_SHORTCUT + "?", header.Text,
					SenseMessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes ? ItemStatus.On : ItemStatus.Off);
			}

			// Just close the dialog with the DialogResult as OK and process the selection in MainWindow
			mFilename = (Sender as SensePanelItem).Tag.ToString();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Shows the list on page 1 and the name, checkbox and input panel on page 2. The textbox
		/// gets focus so typing can start at once.
		/// </summary>
		private void SetPage(int PageNumber)
		{
			mPage = PageNumber;
			bool page1 = (mPage == 1);

			listControl.Visible = page1;
			label.Visible = !page1;
			textbox.Visible = !page1;
			checkbox.Visible = !page1;
			inputPanel.Enabled = !page1;

			if (page1)
			{
				return;
			}

			textbox.Focus();
		}
	}
}
