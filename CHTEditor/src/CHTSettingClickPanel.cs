using StedySoft.SenseSDK;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// Abstract base class for a setting with a SensePanelItem panel display that when clicked, performs a function
    /// </summary>
    abstract class CHTSettingClickPanel : CHTSetting
    {
        protected SensePanelItem panelItem;               // changes value upon click
        
        
        /// <summary>
        /// Creates a setting that does a function when clicked, with a string value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingClickPanel(string registyValueName, string mainText, SensePanelMoreItem parentPage)
            : base(registyValueName, "")
        {
            // GetSubText is called here, before any subclass constructor body runs. Overrides must
            // rely only on currentValue and language, not on their own fields.
            panelItem = new SensePanelItem();
            panelItem.PrimaryText = mainText;
            panelItem.SecondaryText = GetSubText();
            panelItem.OnClick += new SensePanelItem.ClickEventHandler(OnClick);
            parentPage.Children.Add(this.panelItem);
        }

        // property that the panel gets on every update change
        protected abstract string GetSubText();

        // function that is called when this setting's panel is clicked        
        protected abstract void OnClick(object Sender);

        // updates this setting's value on its parent page's screen - from registry or default
        public override void UpdateScreen()
        {
            // The sub text is rebuilt from currentValue on every refresh.
            panelItem.SecondaryText = GetSubText();
        }

        // enables/disables this setting's panel display
        public override void SetEnabled(bool enabled)
        {
            panelItem.Enabled = enabled;
        }

        // shows or hides this setting's panel display
        public override void SetVisible(bool visible)
        {
            panelItem.Visible = visible;
        }
    }
}
