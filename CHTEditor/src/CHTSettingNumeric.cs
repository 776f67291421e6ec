using StedySoft.SenseSDK;

namespace CHTEditor
{
    /// <summary>
    /// Numeric display panel (sets a number value)
    /// </summary>
    class CHTSettingNumeric : CHTSetting
    {
        private SensePanelNumericItem panelItem;

        /// <summary>
        /// Creates a numeric setting that has an integer value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="def">The default value of this registry key (when not already set).</param>
        /// <param name="min">The minimum value to be entered.</param>
        /// <param name="max">The maximum value to be entered.</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="subText">The sub text to show (gray).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingNumeric(string registyValueName, int def, int min, int max, string mainText, string subText, SensePanelMoreItem parentPage) 
            : base(registyValueName, def)
        {
            panelItem = new SensePanelNumericItem();
            // The range is shown in the label, e.g. "Delay (0-10)" for min 0 and max 10.
            panelItem.PrimaryText = mainText + " (" + min.ToString() + "-" + max.ToString() + ")";
            panelItem.SecondaryText = subText;
            panelItem.AutoShowDialogText = mainText;
            panelItem.AutoShowDialog = true;

            // The control first shows the default; the loaded value appears only after
            // UpdateScreen.
            panelItem.Value = def;
            panelItem.Maximum = max;
            panelItem.Minimum = min;

            panelItem.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.OnValueChanged);
            parentPage.Children.Add(panelItem);
        }

        // parent page's panel updated this setting's value by user         
        public void OnValueChanged(object Sender, int Value)
        {
            // The clamped value is stored, so currentValue never leaves min..max after a user
            // change.
            Value = ValueInRange(panelItem, Value);
            currentValue = Value;
        }

        // enforces upper and lower limits for numeric items in 1 place
        private int ValueInRange(SensePanelNumericItem numItem, int value)
        {
            // Clamps and writes the result back to the control. With 0-10, 15 becomes 10 and -3
            // becomes 0.
            if (value > numItem.Maximum)
                value = numItem.Maximum;
            else if (value < numItem.Minimum)
                value = numItem.Minimum;

            numItem.Value = value;
            return value;
        }

        // updates this setting's value on its parent page's screen - from registry or default
        public override void UpdateScreen()
        {
            // currentValue must unbox as int; a string loaded from the registry throws here.
            this.panelItem.Value = (int)this.currentValue;
        }

        // enables/disables this setting's panel display
        public override void SetEnabled(bool enabled)
        {
            this.panelItem.Enabled = enabled;
        }

        // shows or hides this setting's panel display
        public override void SetVisible(bool visible)
        {
            panelItem.Visible = visible;
        }
    }
}
