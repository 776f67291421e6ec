/*
 * Shows a dialog for choosing the editor's display language and whether language files download
 * automatically. The constructor reads both settings from the current user's registry and
 * remembers them as the starting values. It then fills a list with one radio item per language
 * from the web service, plus English. The change handlers keep OK enabled only while a setting
 * differs from its starting value. OK stores both settings, then either deletes the local language
 * file for English or downloads the chosen language's lines into it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;

namespace CHTEditor
{
    public class CHTEditor_LanguageSelector : Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu;
        private MenuItem mnuCancel;
        private MenuItem mnuOK;

        /// <summary>
        /// Lower-case name of the selected language, compared directly with the lower-cased item
        /// text and written to the registry as is.
        /// </summary>
        String mLanguageName = "english";

        private CHTEditor_Language language;
        /// <summary>
        /// Starting values captured in the constructor; SetOKState compares against them to decide
        /// whether OK is enabled.
        /// </summary>
        private string mOriginalLanguageName;
        private int mOriginalAutoDownload;
        private SenseHeaderControl header;
        private SenseListControl listControl;
        private SensePanelCheckboxItem checkboxAutoDownload;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainMenu = new MainMenu();
            mnuCancel = new MenuItem();
            mnuOK = new MenuItem();
            SuspendLayout();

            mainMenu.MenuItems.Add(mnuCancel);
            mainMenu.MenuItems.Add(mnuOK);

            mnuCancel.Text = "Cancel";
            mnuCancel.Click += new EventHandler(mnuCancel_Click);

            mnuOK.Enabled = false;
            mnuOK.Text = "OK";
            mnuOK.Click += new EventHandler(mnuOK_Click);

            AutoScaleDimensions = new SizeF(192F, 192F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(480, 748);
            Location = new Point(0, 0);
            Menu = mainMenu;
            Name = "CHTEditor_LanguageSelector";
            Text = "CHTEditor_LanguageSelector";
            WindowState = FormWindowState.Maximized;
            ResumeLayout(false);
        }

	    public CHTEditor_LanguageSelector(CHTEditor_Language Language)
		{
			InitializeComponent();

            //Grab the current language
            mLanguageName = "english";
            // The key is opened read-only here, so a missing key leaves the default "english" in
            // place.
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila", false);
            if(key != null)
            {
                Object o = key.GetValue("CHTE.Language");
                if(o != null)
                {
                    mLanguageName = o.ToString();
                }
                key.Close();
            }
            mOriginalLanguageName = mLanguageName;

            language = Language;
            mnuOK.Text = language.OK;
            mnuCancel.Text = language.CANCEL;

            //Displays a list of options
            listControl = new SenseListControl();
            listControl.Dock = DockStyle.Fill;
            Controls.Add(listControl);

            //Header
            header = new SenseHeaderControl();
            header.Text = language.CHOOSE_LANGUAGE;
            header.Dock = DockStyle.Top;
            Controls.Add(header);

            //Auto language download
            checkboxAutoDownload = new SensePanelCheckboxItem();
            checkboxAutoDownload.PrimaryText = language.AUTO_DOWNLOAD_MAIN;
            checkboxAutoDownload.SecondaryText = language.AUTO_DOWNLOAD_SECONDARY;
            // CreateSubKey opens the key, creating it if absent, so the read below has a key to
            // work with.
            key = Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
            if(key != null)
            {
                Object o = key.GetValue("CHTE.AutoDownloadLanguage");
                if(o != null)
                {
                    // The registry stores the flag as an integer: 0 means off and any other value
                    // means on.
                    checkboxAutoDownload.Status = ((int)o == 0) ? ItemStatus.Off : ItemStatus.On;
                }
                key.Close();
            }
            // Encodes the starting checkbox state with the same 0/1 mapping that mnuOK_Click
            // writes back.
            mOriginalAutoDownload = ((checkboxAutoDownload.Status == ItemStatus.Off) ? 0 : 1);
            checkboxAutoDownload.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(checkboxAutoDownload_OnStatusChanged);
            listControl.AddItem(checkboxAutoDownload);

            //Get a list of installed languages
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            List<String> languages = new List<String>();
            try
            {
            	global::CHTEditor.CHTEditor.CHTEditorWS ws = new global::CHTEditor.CHTEditor.CHTEditorWS();	
                languages = new List<String>(ws.GetLanguages());
                ws.Dispose();
            }
            catch
            {
                // The wait cursor is restored before the message box, and the constructor returns
                // early with a Cancel result and no language items.
                Cursor.Current = cursor;
                SenseAPIs.SenseMessageBox.Show(language.LANGUAGE_SERVER_ERROR, language.LANGUAGE_SERVER_ERROR_TITLE, SenseMessageBoxButtons.OK);
                this.DialogResult = DialogResult.Cancel;
                return;
            }
        	Cursor.Current = cursor;
            // English is added locally and then sorted with the rest; choosing it deletes the
            // language file rather than downloading one.
            languages.Add("English");
            languages.Sort();

            //Setup the language list to allow for the language switching
            SensePanelRadioItem currentItem = null;
            for (int iLoop = 0; iLoop < languages.Count; iLoop++)
            {
                SensePanelRadioItem item = new SensePanelRadioItem();
                item.PrimaryText = languages[iLoop];
                // The shared group name makes all language items one radio group, so only one can
                // be on.
                item.GroupName = "LANGUAGE";
                // Marks the stored language as selected, for example a stored "german" matches an
                // item titled "German".
                if (languages[iLoop].ToLower() == mLanguageName)
                {
                    item.Status = ItemStatus.On;
                    currentItem = item;
                }
                item.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(radioItem_OnStatusChanged);
                listControl.AddItem(item);
            }
            
            //Show the current language
            if(currentItem != null)
            {
                listControl.ScrollIntoView(currentItem);
            }
		}

        private void checkboxAutoDownload_OnStatusChanged(Object Sender, ItemStatus Status)
        {
            if(Status == ItemStatus.On)
            {
                // Turning auto-download on asks for confirmation; answering No sets the checkbox
                // back to Off.
                DialogResult result = SenseAPIs.SenseMessageBox.Show(language.AUTO_DOWNLOAD_CONFIRM + "?", language.AUTO_DOWNLOAD_CONFIRM_TITLE, SenseMessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    checkboxAutoDownload.Status = ItemStatus.Off;
                }
            }
            SetOKState();
        }

        private void radioItem_OnStatusChanged(Object Sender, ItemStatus Status)
        {
            if(Status == ItemStatus.On)
            {
                // Only the item being turned on updates the name; the Off event from the
                // previously selected item only rechecks the OK state.
                mLanguageName = (Sender as SensePanelRadioItem).PrimaryText.ToLower();
            }
            SetOKState();
        }

        private void SetOKState()
        {
            int autoDownload = (checkboxAutoDownload.Status == ItemStatus.Off) ? 0 : 1;
            // For example, starting from "english" with auto-download 0, picking German enables
            // OK, and picking English again disables it unless the checkbox also changed.
            mnuOK.Enabled = ((mLanguageName != mOriginalLanguageName) || (autoDownload != mOriginalAutoDownload));
        }
        
        private void mnuCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void mnuOK_Click(object sender, EventArgs e)
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            DialogResult result = DialogResult.Cancel;
            try
            {
                // Both registry values are written before any file work, so they stay stored even
                // if the download below throws.
                RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\HTC\\Manila");
                key.SetValue("CHTE.Language", mLanguageName);
                if (checkboxAutoDownload.Status == ItemStatus.Off)
                {
                    key.SetValue("CHTE.AutoDownloadLanguage", 0);
                }
                else
                {
                    key.SetValue("CHTE.AutoDownloadLanguage", 1);
                }
                key.Close();

                if (mLanguageName == "english")
                {
                    System.IO.File.Delete(CHTEditor_MainWindow.ApplicationFolder + "language.txt");
                }
                else
                {
                    //Download the file
                    global::CHTEditor.CHTEditor.CHTEditorWS ws = new global::CHTEditor.CHTEditor.CHTEditorWS();	
                    String[] content = ws.GetLanguage(mLanguageName);
                    ws.Dispose();

                    // Opens the file with append set to false, so any earlier language file is
                    // overwritten with the downloaded lines.
                    System.IO.TextWriter writer = new System.IO.StreamWriter(CHTEditor_MainWindow.ApplicationFolder + "language.txt", false);
                    try
                    {
                        foreach (String line in content)
                        {
                            writer.WriteLine(line);
                        }
                    }
                    finally
                    {
                        writer.Close();
                        writer.Dispose();
                    }
                }
                result = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Any failure in the registry, delete, download or write steps lands here, and the
                // dialog then closes with Cancel.
                SenseAPIs.SenseMessageBox.Show(language.LANGUAGE_DOWNLOAD_ERROR + ":\r\n" + ex.Message, language.LANGUAGE_DOWNLOAD_ERROR_TITLE, SenseMessageBoxButtons.OK);
                result = DialogResult.Cancel;
            }
            
            // The cursor is restored and the result assigned on both paths, success and failure.
            Cursor.Current = cursor;
            this.DialogResult = result;
        }
    }
}
