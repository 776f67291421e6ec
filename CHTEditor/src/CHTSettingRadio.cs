using System.Collections.Generic;
using StedySoft.SenseSDK;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Linq;      // (for .First() method on lists)

namespace CHTEditor
{
    /// <summary>
    /// Subclass of CHTSetting - radio button selector panel, with int value
    /// </summary>
    class CHTSettingRadio : CHTSetting
    {
        /// <summary>
        /// An item's position in this list equals its Tag and the value it selects.
        /// </summary>
        private List<SensePanelRadioItem> panelItems;           // displays value as selected radio button, and allows changes
        private SensePanelMoreItem parentPage;
 
        // tracks dependent items (list), based on overall group setting's value (key)
        private struct dependentItemStruct                                                                           
        {
            /// <summary>
            /// The dependent setting is enabled only while this radio's value equals dependency.
            /// </summary>
            public CHTSetting setting;
            public int dependency;
        }
        private List<dependentItemStruct> dependentItems;


        /// <summary>
        /// Creates a radio setting that has an integer value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="def">The default value of this registry key (when not already set).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingRadio(string registyValueName, int def, SensePanelMoreItem parentPage) : base(registyValueName, def)
        {
            // Radio items are added later with AddRadioItem; until then UpdateScreen and
            // SetEnabled touch no items.
            this.panelItems = new List<SensePanelRadioItem>();
            this.parentPage = parentPage;
            this.dependentItems = new List<dependentItemStruct>();
        }

        /// <summary>
        /// Adds a radio item to this setting's panel - the ith added corresponds to value i (starting at 0).
        /// </summary>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="subText">The sub text to show (gray).</param>
        public void AddRadioItem(string mainText, string subText)
        {
            SensePanelRadioItem thisPanelItem = new SensePanelRadioItem();
            thisPanelItem.PrimaryText = mainText;
            thisPanelItem.SecondaryText = subText;
            // Each setting's items share regName as their group name, keeping one group per
            // setting.
            thisPanelItem.GroupName = regName;
            // The Tag is the index before the item is added: 0 for the first, 1 for the second,
            // and so on.
            thisPanelItem.Tag = panelItems.Count;
            thisPanelItem.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.OnValueChanged);
            parentPage.Children.Add(thisPanelItem);
            panelItems.Add(thisPanelItem);
        }

        /// <summary>
        /// Adds a setting that should be enabled if this radio setting's value is equal to dependency.
        /// </summary>
        /// <param name="setting">The setting that should be enabled or disabled.</param>
        /// <param name="dependency">The value of this radio setting's key to enable setting.</param>
        public void AddDependentItem(CHTSetting setting, int dependency)
        {
            dependentItemStruct newDI = new dependentItemStruct();
            newDI.setting = setting;
            newDI.dependency = dependency;
            dependentItems.Add(newDI);
        }

        // toggles enabled state of dependent items based on value
        private void ToggleDependentItems()
        {
            // The first item stands in for the whole group. With no items the check is skipped and
            // dependents are still updated.
            if (panelItems.Count > 0 && !panelItems.First<SensePanelRadioItem>().Enabled)   // [LINQ extension] while disabling a window, this change doesn't take effect yet... but we need it to
                    return;

            foreach (dependentItemStruct setting in this.dependentItems)
            {
                // Exactly the dependents whose dependency matches are enabled; all others are
                // disabled.
                setting.setting.SetEnabled(((int)currentValue == setting.dependency ? true : false));
            }
        }

        // parent page's panel updated this setting's value by user
        // * doesn't change original value! *
        public void OnValueChanged(object Sender, ItemStatus Status)
        {
            // Value = the number of the radio button that raised the event (stored in its tag)
            currentValue = (Sender as SensePanelRadioItem).Tag;
            ToggleDependentItems();  // if this setting has dependent items, conditionally enable or disable them
        }

        // updates this setting's value on its parent page's screen - from registry or default
        public override void UpdateScreen()
        {
            foreach (SensePanelRadioItem item in panelItems)
            {
                // Only the matching item is switched On; none are switched Off here. A value with
                // no matching Tag selects nothing.
                if ((int)item.Tag == (int)currentValue)
                    item.Status = ItemStatus.On;
            }
            ToggleDependentItems();
        }

        // enables/disables this setting's panel display
        public override void SetEnabled(bool enabled)
        {
            foreach (SensePanelRadioItem item in panelItems)
                item.Enabled = enabled;
            ToggleDependentItems();
        }

        // shows or hides this setting's panel display
        public override void SetVisible(bool visible)
        {
            foreach (SensePanelRadioItem item in panelItems)
                item.Visible = visible;
            ToggleDependentItems();
        }
    }
}
