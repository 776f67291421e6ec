using StedySoft.SenseSDK;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// Subclass of CHTSettingClickPanel - clicking panel will bring up a textbox dialog to change the value of setting
    /// </summary>
    class CHTSettingString : CHTSettingClickPanel
    {
        protected string mainLabel;     // label shown over input box of dialog (in window drawing on panel press)
        protected string subLabel;      // label shown under input box of dialog (in window drawing on panel press)


        /// <summary>
        /// Creates a textbox setting that has a string value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="mainLabel">The main textbox label to show (for on-press dialog).</param>
        /// <param name="subLabel">The sub textbox label to show (for on-press dialog).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingString(string registyValueName, string mainText, string mainLabel, string subLabel, SensePanelMoreItem parentPage)
            : base(registyValueName, mainText, parentPage) 
        {
            this.mainLabel = mainLabel;
            this.subLabel = subLabel;
        }

        // on screen change, displayed setting should read current value(if present) and print to screen, otherwise default
        protected override string GetSubText()
        {
            // An empty value is shown as the localized default label.
            string defChar = currentValue.ToString();
            if (defChar == "") defChar = language.Get("DEFAULT");
            return language.Get("CLICK_TO_CHANGE") + ": " + defChar;
        }

        // if this panel's OnClick is called, create a textbox dialog to change the value of the setting
        // * doesn't change original value! *
        protected override void OnClick(object Sender)
        {
            CHTEditor_TextboxDialog textDialog = new CHTEditor_TextboxDialog(language);
            textDialog.Title = this.panelItem.PrimaryText;
            textDialog.LabelText = mainLabel;
            textDialog.SubLabel = subLabel;
            textDialog.Text = currentValue.ToString();
            // Only Cancel is treated as no change; any other result takes the dialog text.
            DialogResult tRes = textDialog.ShowDialog();
            textDialog.Dispose();

            if (tRes == DialogResult.Cancel)
                return;

            // Only currentValue changes. The registry is written later by RegSave.
            this.currentValue = textDialog.Text;
            this.panelItem.SecondaryText = GetSubText();
        }
    }
}
