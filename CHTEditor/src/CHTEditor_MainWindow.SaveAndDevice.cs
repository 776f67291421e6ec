using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

namespace CHTEditor
{
    /// <summary>
    /// Saving, the export file readers, and the calls that act on the home screen and the device.
    /// </summary>
    public partial class CHTEditor_MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// The folder of CHTEditor.exe, ending in a separator, so that a file name can be appended
        /// directly.
        /// </summary>
        public static string ApplicationFolder
        {
            get
            {
                string exe = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
                return Path.GetDirectoryName(exe) + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Writes every setting that LoadSettings reads back under the same name and kind: ints as
        /// DWORD, strings as String. Exiting is true when the editor closes after saving; the
        /// other callers reload the settings themselves. Restarting is left to the callers.
        /// </summary>
        private void SaveSettings(bool Exiting)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");
            SaveValue(key, "Pebble.QuickLinksMode", mSettings.QuickLinksLayout);
            SaveValue(key, "Pebble.SelectorGrid", mSettings.QuickLinksGrid);
            SaveValue(key, "Pebble.AppointmentRange", mSettings.AppointmentRange);
            SaveValue(key, "Pebble.OpenAppointment", mSettings.OpenAppointment);
            SaveValue(key, "Pebble.DefaultShortcutPage", mSettings.DefaultShortcutPage);
            SaveValue(key, "Pebble.HideEmptyShortcuts", mSettings.HideEmptyShortcuts);
            SaveValue(key, "Pebble.HideIconFrames", mSettings.HideIconFrames);
            SaveValue(key, "Pebble.AlarmLink", mSettings.AlarmApplication);
            SaveValue(key, "Pebble.CalendarLink", mSettings.CalendarApplication);
            SaveValue(key, "Pebble.CallHistoryLink", mSettings.CallHistoryApplication);
            SaveValue(key, "Pebble.HideShortcutText", mSettings.HideShortcutText);
            SaveValue(key, "Pebble.HideShortcutTextBack", mSettings.HideShortcutTextBack);
            SaveValue(key, "Pebble.AnimationLevel", mSettings.AnimationLevel);
            SaveValue(key, "Pebble.ShowCallHistory", mSettings.ShowCallHistory);
            SaveValue(key, "Pebble.DateLink", mSettings.DateApplication);
            SaveValue(key, "Pebble.ClockLink", mSettings.ClockApplication);
            SaveValue(key, "Pebble.WeatherLink", mSettings.WeatherApplication);
            SaveValue(key, "Pebble.NumShortcutPages", mSettings.NumShortcutPages);
            SaveValue(key, "Pebble.CustomOperatorName", mSettings.CustomOperatorName);
            SaveValue(key, "Pebble.HidePageIndicator", mSettings.HidePageIndicator);
            SaveValue(key, "Pebble.ShowAppointments", mSettings.ShowAppointments);
            SaveValue(key, "Pebble.ShowVoicemail", mSettings.ShowVoicemail);
            SaveValue(key, "Pebble.MessagesLink", mSettings.MessagesApplication);
            SaveValue(key, "Pebble.EmailLink", mSettings.EmailApplication);
            SaveValue(key, "Pebble.VoicemailLink", mSettings.VoicemailApplication);
            SaveValue(key, "Pebble.RetractableSlider", mSettings.RetractableSlider);
            SaveValue(key, "Pebble.RetractableSliderTimeout", mSettings.RetractableSliderTimeout);
            SaveValue(key, "Pebble.ShowSecondHand", mSettings.ShowSecondHand);
            SaveValue(key, "Pebble.SunRaysEnabled", mSettings.SunRaysEnabled);
            SaveValue(key, "Pebble.AnalogAMPMColor", mSettings.AnalogAMPMColor);
            SaveValue(key, "Pebble.Lock.UnlockMode", mSettings.LockUnlockMode);
            SaveValue(key, "Pebble.Lock.ShowToggler", mSettings.LockShowToggler);
            SaveValue(key, "Pebble.Lock.Enabled", mSettings.CHTLockEnabled);
            SaveValue(key, "Pebble.Lock.AnimationOnLock", mSettings.LockAnimationOnLock);
            SaveValue(key, "Pebble.Lock.SliderShortcuts", mSettings.LockSliderShortcuts);
            SaveValue(key, "Pebble.Levels.EditEnabled", mSettings.LevelsEditEnabled);
            SaveValue(key, "Pebble.Levels.Circle", mSettings.LevelsCircle);
            SaveValue(key, "Pebble.Levels.Min", mSettings.LevelsMin);
            SaveValue(key, "Pebble.Levels.Max", mSettings.LevelsMax);
            SaveValue(key, "Pebble.Task.Days", mSettings.TaskDays);
            SaveValue(key, "Pebble.Task.Sort", mSettings.TaskSort);
            SaveValue(key, "Pebble.Task.WithCompleted", mSettings.TaskWithCompleted);
            SaveValue(key, "Pebble.Clock.DisableDoubleFlip", mSettings.ClockDisableDoubleFlip);
            SaveValue(key, "Pebble.Clock.DisableMinuteFlip", mSettings.ClockDisableMinuteFlip);
            SaveValue(key, "Pebble.Wall.Mode", mSettings.WallMode);
            SaveValue(key, "Pebble.Wall.HomeState", mSettings.WallHomeState);
            SaveValue(key, "Pebble.Wall.HomePortrait", mSettings.WallHomePortrait);
            SaveValue(key, "Pebble.Wall.HomeWidePortrait", mSettings.WallHomeWidePortrait);
            SaveValue(key, "Pebble.Wall.Lockscreen", mSettings.WallLockscreen);
            SaveValue(key, "Pebble.Wall.HomeLandscape", mSettings.WallHomeLandscape);
            SaveValue(key, "Pebble.Wall.AllPortrait", mSettings.WallAllPortrait);
            SaveValue(key, "Pebble.Wall.AllLandscape", mSettings.WallAllLandscape);
            SaveValue(key, "Pebble.TasksLink", mSettings.TasksApplication);
            SaveValue(key, "Pebble.Switch.Bluetooth", mSettings.BluetoothApplication);
            SaveValue(key, "Pebble.Text.MainColor", mSettings.TextMainColor);
            SaveValue(key, "Pebble.Text.SubColor", mSettings.TextSubColor);
            SaveValue(key, "Pebble.Lists.ScrollEnabled", mSettings.ListsScrollEnabled);
            SaveValue(key, "Pebble.Task.CompletedColor", mSettings.TaskCompletedColor);
            SaveValue(key, "Pebble.Task.DueColor", mSettings.TaskDueColor);
            SaveValue(key, "Pebble.Task.TodayColor", mSettings.TaskTodayColor);
            SaveValue(key, "Pebble.Task.ShowBothDates", mSettings.TaskShowBothDates);
            SaveValue(key, "WallpaperFolder", mSettings.DefaultWallpaperFolder);
            SaveValue(key, "Pebble.Task.LongPressCompleted", mSettings.TaskLongPressCompleted);
            key.Close();

            RegistryKey lockDevice = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Jordan Sample\LockDevice");
            SaveValue(lockDevice, "enabled", mSettings.LockOnStandby);
            lockDevice.Close();
        }

        /// <summary>
        /// Sets one value, and marks the home screen for a restart when the value changed.
        /// </summary>
        private void SaveValue(RegistryKey Key, string Name, object Value)
        {
            object old = Key.GetValue(Name);
            if (old == null || old.ToString() != Value.ToString())
            {
                mRestartRequired = true;
            }
            Key.SetValue(Name, Value);
        }

        /// <summary>
        /// The lines of one [Section] of an export file, header included; null when it is absent.
        /// </summary>
        private static List<string> GetSection(string Section, List<string> Lines)
        {
            int start = Lines.IndexOf("[" + Section + "]");
            if (start == -1)
            {
                return null;
            }

            List<string> section = new List<string>();
            section.Add(Lines[start]);
            for (int i = start + 1; i < Lines.Count && !Lines[i].StartsWith("["); i++)
            {
                section.Add(Lines[i]);
            }
            return section;
        }

        /// <summary>
        /// The text after "Name=" in [Section]; throws when the name is not there.
        /// </summary>
        public static string GetExportString(string Section, string Name, List<string> Lines)
        {
            List<string> section = GetSection(Section, Lines);
            if (section != null)
            {
                foreach (string line in section)
                {
                    if (line.StartsWith(Name + "="))
                    {
                        return line.Substring(Name.Length + 1);
                    }
                }
            }
            throw new KeyNotFoundException(string.Format("[{0}] has no {1}", Section, Name));
        }

        public static int GetExportInt(string Section, string Name, List<string> Lines)
        {
            return int.Parse(GetExportString(Section, Name, Lines));
        }

        /// <summary>
        /// Fills Shortcut with the lines of [Section]; false when the file has no such section.
        /// </summary>
        public static bool GetExportShortcut(string Section, List<string> Lines, List<string> Shortcut)
        {
            Shortcut.Clear();
            List<string> section = GetSection(Section, Lines);
            if (section == null)
            {
                return false;
            }
            Shortcut.AddRange(section);
            return true;
        }

        /// <summary>
        /// The value names in [Section].
        /// </summary>
        public static List<string> GetItemsInSection(string Section, List<string> Lines)
        {
            List<string> names = new List<string>();
            List<string> section = GetSection(Section, Lines);
            if (section != null)
            {
                foreach (string line in section)
                {
                    if (line.IndexOf('=') > 0)
                    {
                        names.Add(line.Substring(0, line.IndexOf('=')));
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Ends the running home screen and starts it again, so that it reads the new settings.
        /// </summary>
        private void RestartManila()
        {
            foreach (Process process in Process.GetProcesses())
            {
                if (IsManila(process))
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
            Process.Start("manila.exe");
        }

        /// <summary>
        /// Mono names every managed process after its runtime, so there the command line tells
        /// which one runs manila.exe. A process that ends while it is looked at is not manila.
        /// </summary>
        private static bool IsManila(Process Candidate)
        {
            try
            {
                if (Candidate.ProcessName.ToLower() == "manila")
                {
                    return true;
                }
                string commandLine = "/proc/" + Candidate.Id + "/cmdline";
                string[] arguments = File.Exists(commandLine) ? File.ReadAllText(commandLine).Split('\0') : new string[0];
                return arguments.Length > 1 && arguments[0].Contains("mono") && Array.Exists(arguments, a => a.EndsWith("manila.exe"));
            }
            catch (Exception e) when (e is InvalidOperationException || e is IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// The device's soft reset.
        /// </summary>
        private void ResetPocketPC()
        {
            PlatformAPIs.SetSystemPowerState(null, PlatformAPIs.POWER_STATE_RESET, 0);
        }

        private void ShowLockscreenWarning()
        {
            SenseMessageBox.Show(language.LOCKSCREEN_PIN_WARNING_TEXT, language.LOCKSCREEN_PIN_WARNING_CAPTION, SenseMessageBoxButtons.OK);
        }

        /// <summary>
        /// Registers .cht files, so that opening one imports it.
        /// </summary>
        private void CreateFileAssociation()
        {
            RegistryKey ext = Registry.ClassesRoot.CreateSubKey(".cht");
            ext.SetValue("", "chtfile");
            ext.Close();

            RegistryKey command = Registry.ClassesRoot.CreateSubKey(@"chtfile\Shell\Open\Command");
            command.SetValue("", "\"" + ApplicationFolder + "CHTEditor.exe\" \"%1\"");
            command.Close();
        }

        /// <summary>
        /// True when the home tab is installed in the version this editor is made for.
        /// </summary>
        private bool CheckVersion()
        {
            string own = TrimmedVersionNumber(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            if (!string.IsNullOrEmpty(mSettings.HomeVersion) && TrimmedVersionNumber(mSettings.HomeVersion) == own)
            {
                return true;
            }

            SenseMessageBox.Show(language.VERSION_ERROR, language.VERSION_ERROR_TITLE, SenseMessageBoxButtons.OK);
            return false;
        }

        /// <summary>
        /// Asks for a language on the first start, and fetches a newer file of the chosen one when
        /// auto download is on. When language.txt changed, the editor restarts through CHTRestart
        /// so that every screen shows the new texts.
        /// </summary>
        private void CheckLanguageVersion()
        {
            string file = ApplicationFolder + "language.txt";
            string before = File.Exists(file) ? File.ReadAllText(file) : null;

            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");
            object name = key.GetValue("CHTE.Language");
            object autoDownload = key.GetValue("CHTE.AutoDownloadLanguage");
            key.Close();
            if (name == null)
            {
                // The selector writes the choice itself; a cancel is recorded as English, so
                // that the question is asked only once.
                CHTEditor_LanguageSelector selector = new CHTEditor_LanguageSelector(language);
                if (selector.ShowDialog() != DialogResult.OK)
                {
                    key = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");
                    key.SetValue("CHTE.Language", "english");
                    key.Close();
                }
                selector.Dispose();
            }
            else if (name.ToString() != "english" && autoDownload != null && (int)autoDownload == 1)
            {
                try
                {
                    global::CHTEditor.CHTEditor.CHTEditorWS ws = new global::CHTEditor.CHTEditor.CHTEditorWS();
                    string[] content = ws.GetLanguage(name.ToString());
                    ws.Dispose();
                    if (before == null || string.Join("\n", File.ReadAllLines(file)) != string.Join("\n", content))
                    {
                        File.WriteAllLines(file, content);
                    }
                }
                catch
                {
                    // Without the service the language file in place is kept.
                }
            }

            string after = File.Exists(file) ? File.ReadAllText(file) : null;
            if (after != before)
            {
                Process.Start(ApplicationFolder + "CHTRestart.exe", Process.GetCurrentProcess().Id.ToString());
                this.Close();
            }
        }
    }
}
