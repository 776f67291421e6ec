using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// Setting without a panel; its value is loaded and saved, but never reset to its default.
    /// </summary>
    class CHTSettingSilent : CHTSetting
    {
        /// <summary>
        /// Stores and saves a setting that doesn't have a panel in CHT settings.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="defValue">The default value of this setting.</param>
        public CHTSettingSilent(string registyValueName, object defValue) : base(registyValueName, defValue) { }

        // Does Nothing - No Panel
        public override void UpdateScreen() { }

        // Does Nothing - No Panel
        public override void SetEnabled(bool enabled) { }

        // Does Nothing - No Panel
        public override void SetVisible(bool visible) { }

        // Does Nothing - this is the whole reason for the class
        public override void SetDefaultValue() { }
    }
}
