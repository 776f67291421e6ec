using System.Collections.Generic;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// Toggle switch panel, with internal 0/1 values, can toggle dependent settings enabled
    /// </summary>
    class CHTSettingBool : CHTSetting
    {
        /// <summary>
        /// Protected so the lock-screen subclass can force the switch back to Off.
        /// </summary>
        protected SensePanelOnOffItem panelItem;                // displays value as toggle, and allows changes        
        protected List<CHTSetting> dependentItems;

        /// <summary>
        /// Creates a boolean setting that has a toggle value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="def">The default value of this registry key (when not already set).</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="subText">The sub text to show (gray).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingBool(string registyValueName, int def, string mainText, string subText, SensePanelMoreItem parentPage) : base(registyValueName, def)
        {
            // The switch's initial position is not set here; UpdateScreen shows the loaded value.
            this.panelItem = new SensePanelOnOffItem();
            this.panelItem.PrimaryText = mainText;
            this.panelItem.SecondaryText = subText;
            this.panelItem.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(OnValueChanged);
            parentPage.Children.Add(this.panelItem);

            this.dependentItems = new List<CHTSetting>();
        }

        /// <summary>
        /// Adds a setting that should be enabled if this boolean setting's value is 1.
        /// </summary>
        /// <param name="newItem">The setting that should be enabled or disabled on toggle.</param>
        public void AddDependentItem(CHTSetting newItem)
        {
            this.dependentItems.Add(newItem);
        }

        // toggles enabled state of dependent items based on value
        protected virtual void ToggleDependentItems()
        {
            // While this switch is disabled, dependents keep whatever state they had. Disabling
            // this setting therefore does not disable them.
            if (!this.panelItem.Enabled)
                return;
            foreach (CHTSetting setting in this.dependentItems)
            {
                // Any nonzero value enables the dependents; only 0 disables them.
                setting.SetEnabled((int)currentValue == 0 ? false : true);
            }
        }

        // parent page's panel updated this setting's value by user; Status is On (0) or Off (1)
        // * doesn't change original value! *
        public virtual void OnValueChanged(object Sender, ItemStatus Status)
        {
            // Any status other than Off is stored as 1, so the value is always 0 or 1 after a user
            // change.
            this.currentValue = ((Status == ItemStatus.Off) ? 0 : 1);
            ToggleDependentItems();
        }

        // updates this setting's value on its parent page's screen - from registry or default
        public override void UpdateScreen()
        {
            this.panelItem.Status = ((int)currentValue == 0 ? ItemStatus.Off : ItemStatus.On);
            ToggleDependentItems();
        }

        // enables/disables this setting's panel display
        public override void SetEnabled(bool enabled)
        {
            this.panelItem.Enabled = enabled;
            ToggleDependentItems();
        }

        // shows or hides this setting's panel display
        public override void SetVisible(bool visible)
        {
            this.panelItem.Visible = visible;
            ToggleDependentItems();
        }
    }
}
