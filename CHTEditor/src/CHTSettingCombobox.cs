using System.Collections.Generic;
using StedySoft.SenseSDK;
using System.Windows.Forms;

namespace CHTEditor
{
    /// <summary>
    /// Combobox display panel (selects one out of many string options for value)
    /// </summary>
    class CHTSettingCombobox : CHTSetting
    {
        private SensePanelComboItem panelItem;
        
        /// <summary>
        /// Creates a combobox setting that has a selectable string value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="def">The default value and the default selected item.</param>
        /// <param name="values">A list of string values corresponding to each item in the combobox.</param>
        /// <param name="labelText">Text to display to the left of the combobox.</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingCombobox(string registyValueName, string def, List<string> values, string labelText, SensePanelMoreItem parentPage)
            : base(registyValueName, def)
        {
            // The item text doubles as its value, so the selected value passed to OnValueChanged
            // is the same string.
            panelItem = new SensePanelComboItem();
            panelItem.LabelText = labelText;
            foreach (string item in values)
                (this.panelItem.Items).Add(new SensePanelComboItem.Item(item, item));

            // The default is shown first; the loaded value appears only after UpdateScreen.
            panelItem.SelectedText = def;
            panelItem.OnSelectedValueChanged += new SensePanelComboItem.SelectedValueChangedEventHandler(this.OnValueChanged);
            parentPage.Children.Add(this.panelItem);
        }

        // parent page's panel updated this setting's value by user      
        public void OnValueChanged(object Sender, object Value)
        {
            // Stored as received from the control, without conversion.
            currentValue = Value;
        }

        // updates this setting's value on its parent page's screen - from registry or default
        public override void UpdateScreen()
        {
            // Shows whatever string is stored, including one loaded from the registry.
            panelItem.SelectedText = currentValue.ToString();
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
