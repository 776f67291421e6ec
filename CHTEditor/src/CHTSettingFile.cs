using System.Collections.Generic;
using StedySoft.SenseSDK;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// Subclass of CHTSettingClickPanel - allows the user to pick a file on the device to fill a setting value
    /// </summary>
    class CHTSettingFile : CHTSettingClickPanel
    {
        /// <summary>
        /// Used only when the dialog opens. It cannot be read in GetSubText, which runs before this
        /// field is set.
        /// </summary>
        private List<string> fileTypes;     // a list of valid filetypes (image is "jpg" or "png"), to hide invalid files when user makes a selection


        /// <summary>
        /// Creates a file setting that has a string value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="fileTypes">A list of valid file extensions (such as "png"), used to hide invalid user selections.</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingFile(string registyValueName, string mainText, List<string> fileTypes, SensePanelMoreItem parentPage)
            : base(registyValueName, mainText, parentPage) 
        {
            this.fileTypes = fileTypes;
        }

        // on screen change, displayed setting should read current value and print to screen
        protected override string GetSubText()
        {
            // Shows the stored path in shortened form; an empty value is passed through as is.
            return CHTEditor_FileDialog.ShortenPath(currentValue.ToString());
        }

        // if this panel's OnClick is called, create a file dialog to change the value of the setting
        // * doesn't change original value! *
        protected override void OnClick(object Sender)
        {
            // On Cancel the dialog is disposed and the value is kept; any other result takes
            // Filename.
            CHTEditor_FileDialog fileDialog = new CHTEditor_FileDialog(language);
            fileDialog.ShowFileDialog(fileTypes);
            if (fileDialog.DialogResult == DialogResult.Cancel)
            {
                fileDialog.Dispose();
                return;
            }
            // Only currentValue changes; the registry is written later by RegSave.
            this.currentValue = fileDialog.Filename;
            panelItem.SecondaryText = GetSubText();
            fileDialog.Dispose();
        }
    }
}
