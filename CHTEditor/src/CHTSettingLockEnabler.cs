using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using StedySoft.SenseSDK;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;

namespace CHTEditor
{
    /// <summary>
    /// Subclass of CHTSettingBool for the "Lock Enabler" - requires copying a system file
    /// to another location on the device. This class uses direct API calls (coredll) for the file operations.
    /// </summary>

    class CHTSettingLockEnabler : CHTSettingBool
    {
        [DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CopyFile(
            string src, string dst, bool failIfExists);

        [DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool MoveFile(
            string src, string dst);

        [DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool DeleteFile(string path);

        [DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetFileAttributes(string path);

        [DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetFileAttributes(string path, int attrib);


        /// <summary>
        /// Creates a boolean setting that has a toggle value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="def">The default value of this registry key (when not already set).</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="subText">The sub text to show (gray).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingLockEnabler(string registyValueName, int def, string mainText, string subText, SensePanelMoreItem parentPage) : 
        base(registyValueName, def, mainText, subText, parentPage) {}

        public override void RegSave(ref bool manilaRestartRequired, ref bool deviceRestartRequired)
        {
            // The base saves first; the file and registry work below runs only after that.
            base.RegSave(ref manilaRestartRequired, ref deviceRestartRequired);  // super-class saves the setting value

            // make sure lockscreen file is present, otherwise no reason to continue
            FileInfo cht_file = new FileInfo("\\Windows\\lockscreen.dll");
            // Without \Windows\lockscreen.dll nothing else is changed and no restart is flagged.
            if (!cht_file.Exists)
                return;

            // otherwise open all registry locations
            RegistryKey rkEditor = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila", true);  // cpl is hkey_current_user\software\htc\manila\
            // The branch below goes by the stored CHT.Lock.Enabled value, not by currentValue.
            RegistryKey rkLocal = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Shell\\LockScreen", true);
            RegistryKey rkCurr = Registry.CurrentUser.OpenSubKey("ControlPanel\\Keybd", true);

            // Replaces all of the file's attribute flags with this single value before the file is
            // overwritten or moved.
            SetFileAttributes("\\Windows\\lockscreen.dll", 0x20);  // set attribs = file

            // if locking on, copy cht lockscreen to windows lockscreen (only if its filesize is right)
            if ((int)rkEditor.GetValue("CHT.Lock.Enabled", 0) == 1 && cht_file.Length > 40000)
            {
                // The size test is on the current \Windows\lockscreen.dll, not on the copy source.
                // A file of exactly 40000 bytes matches neither branch, so nothing changes and no
                // restart is flagged.
                CopyFile("\\Windows\\CHT_lockscreen.dll", "\\Windows\\lockscreen.dll", false);

                // also handles "enable" registry fix and wake fix
                if ((int)rkLocal.GetValue("Enable", 0) != 1)
                {
                    // The old value is backed up only when Enable is not already 1. Repeated
                    // enabling therefore never overwrites the backup with 1.
                    rkLocal.SetValue("Enable.bak", (int)rkLocal.GetValue("Enable", 0), RegistryValueKind.DWord);
                    rkLocal.SetValue("Enable", 1, RegistryValueKind.DWord);
                }
                rkCurr.SetValue("DeviceLockWhenSuspend", 0);

                deviceRestartRequired = true;
            }

            // otherwise, disable/rename cht lockscreen (only if its filesize wrongly low)
            else if ((int)rkEditor.GetValue("CHT.Lock.Enabled", 0) == 0 && cht_file.Length < 40000)
            {
                // A leftover temp file is removed first, because MoveFile fails when the
                // destination exists.
                DeleteFile("\\Windows\\lockscreen_temp.dll");
                MoveFile("\\Windows\\lockscreen.dll", "\\Windows\\lockscreen_temp.dll" );
                DeleteFile("\\Windows\\lockscreen_temp.dll");

                // also handles "enable" registry fix
                if ((int)rkLocal.GetValue("Enable.bak", 0) != 0)
                    rkLocal.SetValue("Enable", (int)rkLocal.GetValue("Enable.bak", 1), RegistryValueKind.DWord);
                rkCurr.SetValue("DeviceLockWhenSuspend", 1);

                deviceRestartRequired = true;
            }

            // These keys are closed only on this path; the early return above happens before they
            // are opened.
            rkEditor.Close();
            rkLocal.Close();
            rkCurr.Close();
        }

        // parent page's panel updated this setting's value by user; Status is On (0) or Off (1)
        // * doesn't change original value! *
        public override void OnValueChanged(object Sender, ItemStatus Status)
        {
            // do settings change, but query first, if enabling
            this.currentValue = ((Status == ItemStatus.Off) ? 0 : 1);
            // The warning is shown only when switching on. Answering No puts both the value and
            // the switch back to Off.
            if (((int)currentValue == 1) && (SenseMessageBox.Show(language.Get("LOCKSCREEN_PIN_WARNING_TEXT"),
                language.Get("LOCKSCREEN_PIN_WARNING_CAPTION"), SenseMessageBoxButtons.YesNo) == DialogResult.No))
            {
                currentValue = 0;
                panelItem.Status = ItemStatus.Off;
            }

            ToggleDependentItems();
        }

        // toggles enabled state of dependent items based on value - use different function for visibility
        protected override void ToggleDependentItems()
        {
            // Unlike the base, this shows or hides dependents rather than enabling them, and it
            // skips the enabled check.
            foreach (CHTSetting setting in this.dependentItems)
            {
                setting.SetVisible((int)currentValue == 0 ? false : true);
            }
        }
    }
}
