using StedySoft.SenseSDK;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// Subclass of CHTSettingClickPanel - allows the user to pick a folder on the device to fill a setting value
    /// </summary>
    class CHTSettingFolder : CHTSettingClickPanel
    {
        /// <summary>
        /// Creates a folder setting that has a string value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="defaultFolderPath">The default value of this setting.</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingFolder(string registyValueName, string defaultFolderPath, string mainText, SensePanelMoreItem parentPage)
            : base(registyValueName, mainText, parentPage)
        {
            // Set after the base constructor has already run RegLoad. This default therefore
            // applies to SetDefaultValue, not to a value missing from the registry at load.
            this.defaultValue = defaultFolderPath;      // a bit of a hack
        }

        // on screen change, displayed setting should read current value and print to screen
        protected override string GetSubText()
        {
            return CHTEditor_FileDialog.ShortenPath(currentValue.ToString());
        }

        // if this panel's OnClick is called, create a folder dialog to change the value of the setting 
        // * doesn't change original value! *
        protected override void OnClick(object Sender)
        {
            CHTEditor_FileDialog fileDialog = new CHTEditor_FileDialog(language);
            // The dialog opens at the stored folder.
            fileDialog.Folder = currentValue.ToString();
            fileDialog.ShowFolderDialog();
            // On Cancel the value is kept; any other result takes the chosen folder.
            if (fileDialog.DialogResult == DialogResult.Cancel)
            {
                fileDialog.Dispose();
                return;
            }
            this.currentValue = fileDialog.Folder;
            panelItem.SecondaryText = GetSubText();
            fileDialog.Dispose();
        }
    }
}
