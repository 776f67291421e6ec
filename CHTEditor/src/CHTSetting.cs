using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// Base class for individual settings in the application.
    /// </summary>
    internal abstract class CHTSetting
    {
        /// <summary>
        /// Every constructed setting adds itself here and nothing in these classes removes one.
        /// </summary>
        public static List<CHTSetting> masterList = new List<CHTSetting>();  
        /// <summary>
        /// One language instance is shared by all settings, so subclass constructors can call it in
        /// their base-constructor arguments.
        /// </summary>
        protected static CHTEditor_Language language = new CHTEditor_Language();   
        public object currentValue;             // often stores navigator current value (when form is closed, becomes original)
        public object originalValue;
        public object defaultValue;
        public string regName;

        public abstract void UpdateScreen();    // updates displayed navigator value
        public abstract void SetEnabled(bool enabled);
        public abstract void SetVisible(bool visible);

        /// <summary>
        /// Create a new setting for CHT Editor.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="defValue">The default value of this registry key (when not already set).</param>
        public CHTSetting(string registyValueName, object defValue)
        {
            // All three values start at the default so that a failed RegLoad leaves a usable
            // value. RegLoad runs before any subclass constructor body, so subclass fields are not
            // set yet.
            regName = registyValueName;
            defaultValue = defValue;
            currentValue = defValue;
            originalValue = defValue;
            RegLoad();
            masterList.Add(this);
        }

        public string GetRegName()
        {
            return regName;
        }

        // changes just the value, not the backup
        public virtual void SetDefaultValue() { currentValue = defaultValue; }
        public virtual void SetValue(object val)
        {
            // The type of the default decides parsing. For non-string settings val must be a
            // string holding an integer, e.g. "12" becomes 12; other input throws.
            if (defaultValue.GetType() == typeof(string))
                currentValue = val.ToString();
            else
                currentValue = Int32.Parse((string)val);
        }
        public virtual object GetValue() { return currentValue; }


        /// <summary>
        /// Saves current value in registry - should only be called for "OK" on the form.
        /// Cannot save if value has not been loaded yet!
        /// </summary>
        public virtual void RegSave(ref bool manilaRestartRequired, ref bool deviceRestartRequired)
        {
            // The registry value kind follows the runtime type of currentValue: an int is written
            // as a DWORD, a string as a string. The restart flags are left to subclasses.
            RegistryKey rkTemp = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila", true);   // cpl is hkey_current_user\software\htc\manila\

            rkTemp.SetValue(regName, currentValue);
            rkTemp.Close();
        }


        /// <summary>
        /// Loads from registry - keeps a backup, for if "Default" selected, after the form has been opened.
        /// Also used by constructor of each setting upon startup.
        /// </summary>
        public virtual void RegLoad()
        {
            // Any failure, including a missing key, is swallowed. currentValue and originalValue
            // then keep their earlier values.
            try
            {
                RegistryKey rkTemp = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila", true);   // cpl is hkey_current_user\software\htc\manila\
                currentValue = rkTemp.GetValue(regName, defaultValue);
                originalValue = currentValue;
                rkTemp.Close();
            }
            catch { }
        }

        public virtual bool HasChanged()
        {
            // currentValue's type picks the comparison. Non-string values must both unbox as int.
            if (currentValue.GetType() == typeof(string))
                return (currentValue.ToString() != originalValue.ToString());
            else
                return ((int)currentValue != (int)originalValue);
        }
    }
}
