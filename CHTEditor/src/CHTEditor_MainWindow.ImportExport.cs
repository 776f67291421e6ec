/*
 * Saves the home-screen configuration to a text file of "[Section]" headers and "Key=value" lines,
 * and loads such a file back into the in-memory settings and the device registry. ExportSettings
 * writes a [Settings] section from mSettings, one [ShortcutN] section for each numbered key under
 * Manila\Home, and six [Telnevo.*] sections whose value names come from the device's HomeLevel1
 * key. ImportSettings reads the file into a list of lines and looks up the same keys with the
 * GetExport helpers. It writes shortcuts and Telnevo values straight to the registry, then hands
 * mSettings to SaveSettings and calls LoadSettings. Two constructors run a single import or export
 * and then close the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;

namespace CHTEditor
{
    public partial class CHTEditor_MainWindow : Form
    {
        /// <summary>
        /// Returns true once every step has run and false if any exception escapes. Keys under
        /// [Settings] that fail to load fall back one by one to defaults. A failure in the shortcut
        /// pass is not caught per key, so it ends the import and returns false. By then, registry
        /// values for earlier shortcuts have already been written.
        /// </summary>
        private bool ImportSettings(string SettingsFile)
        {
            try
            {

                // An import can start before any settings are loaded, so an empty CHTSettings is
                // created to receive the values.
                if (mSettings == null)
                {
                    mSettings = new CHTSettings();
                }


                // The wait cursor is reset to Default on both the success path and the failure
                // path.
                Cursor.Current = Cursors.WaitCursor;

                // Every line of the file is kept in order, and each key lookup below searches this
                // list. The file is read once and is not held open while the registry is written.
                List<string> settings1 = new List<string>();
                TextReader rdr = new StreamReader(SettingsFile);
                string s;
                while ((s = rdr.ReadLine()) != null)
                {
                    settings1.Add(s);
                }
                rdr.Close();
                rdr.Dispose();

                // DEFAULTS
                CHTSettings d = new CHTSettings();
                

                try
                {
                    // Each setting is read in its own try block. A missing or unparsable entry
                    // resets only that one setting to the matching value from d, and the rest of
                    // the import carries on. For example, a file with no WeatherApplication line
                    // still imports every other key.
                    mSettings.AlarmApplication = CHTEditor_MainWindow.GetExportString("Settings", "AlarmApplication", settings1);
                }
                catch
                {
                    mSettings.AlarmApplication = d.AlarmApplication;
                }
                try
                {
                    mSettings.AnimationLevel = CHTEditor_MainWindow.GetExportInt("Settings", "AnimationLevel", settings1);
                }
                catch
                {
                    mSettings.AnimationLevel = d.AnimationLevel;
                }
                try
                {
                    mSettings.AppointmentRange = CHTEditor_MainWindow.GetExportInt("Settings", "AppointmentRange", settings1);
                }
                catch
                {
                    mSettings.AppointmentRange = d.AppointmentRange;
                }
                try
                {
                    mSettings.CalendarApplication = CHTEditor_MainWindow.GetExportString("Settings", "CalendarApplication", settings1);
                }
                catch
                {
                    mSettings.CalendarApplication = d.CalendarApplication;
                }
                try
                {
                    mSettings.CallHistoryApplication = CHTEditor_MainWindow.GetExportString("Settings", "CallHistoryApplication", settings1);
                }
                catch
                {
                    mSettings.CallHistoryApplication = d.CallHistoryApplication;
                }
                try
                {
                    mSettings.ClockApplication = CHTEditor_MainWindow.GetExportString("Settings", "ClockApplication", settings1);
                }
                catch
                {
                    mSettings.ClockApplication = d.ClockApplication;
                }
                try
                {
                    mSettings.CustomOperatorName = CHTEditor_MainWindow.GetExportString("Settings", "CustomOperatorName", settings1);
                }
                catch
                {
                    mSettings.CustomOperatorName = d.CustomOperatorName;
                }
                try
                {
                    mSettings.DateApplication = CHTEditor_MainWindow.GetExportString("Settings", "DateApplication", settings1);
                }
                catch
                {
                    mSettings.DateApplication = d.DateApplication;
                }
                try
                {
                    mSettings.DefaultShortcutPage = CHTEditor_MainWindow.GetExportInt("Settings", "DefaultShortcutPage", settings1);
                }
                catch
                {
                    mSettings.DefaultShortcutPage = d.DefaultShortcutPage;
                }
                try
                {
                    // The file key DynamicNotifications maps to ShowCallHistory. ExportSettings
                    // writes the same pairing, so a round trip keeps the value.
                    mSettings.ShowCallHistory = CHTEditor_MainWindow.GetExportInt("Settings", "DynamicNotifications", settings1);
                }
                catch
                {
                    mSettings.ShowCallHistory = d.ShowCallHistory;
                }
                try
                {
                    mSettings.HideEmptyShortcuts = CHTEditor_MainWindow.GetExportInt("Settings", "HideEmptyShortcuts", settings1);
                }
                catch
                {
                    mSettings.HideEmptyShortcuts = d.HideEmptyShortcuts;
                }
                try
                {
                    mSettings.HideIconFrames = CHTEditor_MainWindow.GetExportInt("Settings", "HideIconFrames", settings1);
                }
                catch
                {
                    mSettings.HideIconFrames = d.HideIconFrames;
                }
                try
                {
                    mSettings.HidePageIndicator = CHTEditor_MainWindow.GetExportInt("Settings", "HidePageIndicator", settings1);
                }
                catch
                {
                    mSettings.HidePageIndicator = d.HidePageIndicator;
                }
                try
                {
                    mSettings.HideShortcutText = CHTEditor_MainWindow.GetExportInt("Settings", "HideShortcutText", settings1);
                }
                catch
                {
                    mSettings.HideShortcutText = d.HideShortcutText;
                }
                try
                {
                    mSettings.HideShortcutTextBack = CHTEditor_MainWindow.GetExportInt("Settings", "HideShortcutTextBack", settings1);
                }
                catch
                {
                    mSettings.HideShortcutTextBack = d.HideShortcutTextBack;
                }
                try
                {
                    mSettings.NumShortcutPages = CHTEditor_MainWindow.GetExportInt("Settings", "NumShortcutPages", settings1);
                }
                catch
                {
                    mSettings.NumShortcutPages = d.NumShortcutPages;
                }
                try
                {
                    mSettings.OpenAppointment = CHTEditor_MainWindow.GetExportInt("Settings", "OpenAppointment", settings1);
                }
                catch
                {
                    mSettings.OpenAppointment = d.OpenAppointment;
                }
                try
                {
                    mSettings.QuickLinksGrid = CHTEditor_MainWindow.GetExportInt("Settings", "QuickLinksGrid", settings1);
                }
                catch
                {
                    mSettings.QuickLinksGrid = d.QuickLinksGrid;
                }
                try
                {
                    mSettings.QuickLinksLayout = CHTEditor_MainWindow.GetExportInt("Settings", "QuickLinksLayout", settings1);
                }
                catch
                {
                    mSettings.QuickLinksLayout = d.QuickLinksLayout;
                }
                try
                {
                    mSettings.WeatherApplication = CHTEditor_MainWindow.GetExportString("Settings", "WeatherApplication", settings1);
                }
                catch
                {
                    mSettings.WeatherApplication = d.WeatherApplication;
                }
                try
                {
                    mSettings.ShowVoicemail = CHTEditor_MainWindow.GetExportInt("Settings", "ShowVoicemail", settings1);
                }
                catch
                {
                    mSettings.ShowVoicemail = d.ShowVoicemail;
                }
                try
                {
                    mSettings.MessagesApplication = CHTEditor_MainWindow.GetExportString("Settings", "MessagesApplication", settings1);
                }
                catch
                {
                    mSettings.MessagesApplication = d.MessagesApplication;
                }
                try
                {
                    mSettings.EmailApplication = CHTEditor_MainWindow.GetExportString("Settings", "EmailApplication", settings1);
                }
                catch
                {
                    mSettings.EmailApplication = d.EmailApplication;
                }
                try
                {
                    mSettings.VoicemailApplication = CHTEditor_MainWindow.GetExportString("Settings", "VoicemailApplication", settings1);
                }
                catch
                {
                    mSettings.VoicemailApplication = d.VoicemailApplication;
                }
                try
                {
                    mSettings.RetractableSlider = CHTEditor_MainWindow.GetExportInt("Settings", "RetractableSlider", settings1);
                }
                catch
                {
                    mSettings.RetractableSlider = d.RetractableSlider;
                }
                try
                {
                    mSettings.RetractableSliderTimeout = CHTEditor_MainWindow.GetExportInt("Settings", "RetractableSliderTimeout", settings1);
                }
                catch
                {
                    mSettings.RetractableSliderTimeout = d.RetractableSliderTimeout;
                }
                try
                {
                    mSettings.ShowSecondHand = CHTEditor_MainWindow.GetExportInt("Settings", "ShowSecondHand", settings1);
                }
                catch
                {
                    mSettings.ShowSecondHand = d.ShowSecondHand;
                }
                try
                {
                    mSettings.ShowAppointments = CHTEditor_MainWindow.GetExportInt("Settings", "ShowAppointments", settings1);
                }
                catch
                {
                    mSettings.ShowAppointments = d.ShowAppointments;
                }
                try
                {
                    mSettings.SunRaysEnabled = CHTEditor_MainWindow.GetExportInt("Settings", "SunRaysEnabled", settings1);
                }
                catch
                {
                    mSettings.SunRaysEnabled = d.SunRaysEnabled;
                }
                try
                {
                    mSettings.AnalogAMPMColor = CHTEditor_MainWindow.GetExportInt("Settings", "AnalogAMPMColor", settings1);
                }
                catch
                {
                    mSettings.AnalogAMPMColor = d.AnalogAMPMColor;
                }
                try
                {
                    mSettings.LockUnlockMode = CHTEditor_MainWindow.GetExportInt("Settings", "LockUnlockMode", settings1);
                }
                catch
                {
                    mSettings.LockUnlockMode = d.LockUnlockMode;
                }
                try
                {
                    mSettings.LockShowToggler = CHTEditor_MainWindow.GetExportInt("Settings", "LockShowToggler", settings1);
                }
                catch
                {
                    mSettings.LockShowToggler = d.LockShowToggler;
                }
                try
                {
                    mSettings.CHTLockEnabled = CHTEditor_MainWindow.GetExportInt("Settings", "CHTLockEnabled", settings1);
                }
                catch
                {
                    mSettings.CHTLockEnabled = d.CHTLockEnabled;
                }
                // The new CHTLockEnabled value is compared with mOriginalSettings. A change sets
                // mSoftResetRequired, and nothing here clears the flag. The check comes right
                // after the value is assigned, so a value that fell back to its default is
                // compared as well.
                if (mSettings.CHTLockEnabled != mOriginalSettings.CHTLockEnabled)
                {
                    mSoftResetRequired = true;
                }
                try
                {
                    mSettings.LockOnStandby = CHTEditor_MainWindow.GetExportInt("Settings", "LockOnStandby", settings1);
                }
                catch
                {
                    mSettings.LockOnStandby = d.LockOnStandby;
                }
                try
                {
                    mSettings.LockAnimationOnLock = CHTEditor_MainWindow.GetExportInt("Settings", "LockAnimationOnLock", settings1);
                }
                catch
                {
                    mSettings.LockAnimationOnLock = d.LockAnimationOnLock;
                }
                try
                {
                    mSettings.LockSliderShortcuts = CHTEditor_MainWindow.GetExportInt("Settings", "LockSliderShortcuts", settings1);
                }
                catch
                {
                    mSettings.LockSliderShortcuts = d.LockSliderShortcuts;
                }
                try
                {
                    mSettings.LevelsEditEnabled = CHTEditor_MainWindow.GetExportInt("Settings", "LevelsEditEnabled", settings1);
                }
                catch
                {
                    mSettings.LevelsEditEnabled = d.LevelsEditEnabled;
                }
                try
                {
                    mSettings.LevelsCircle = CHTEditor_MainWindow.GetExportInt("Settings", "LevelsCircle", settings1);
                }
                catch
                {
                    mSettings.LevelsCircle = d.LevelsCircle;
                }
                try
                {
                    mSettings.LevelsMin = CHTEditor_MainWindow.GetExportInt("Settings", "LevelsMin", settings1);
                }
                catch
                {
                    mSettings.LevelsMin = d.LevelsMin;
                }
                try
                {
                    mSettings.LevelsMax = CHTEditor_MainWindow.GetExportInt("Settings", "LevelsMax", settings1);
                }
                catch
                {
                    mSettings.LevelsMax = d.LevelsMax;
                }
                try
                {
                    mSettings.TaskDays = CHTEditor_MainWindow.GetExportInt("Settings", "TaskDays", settings1);
                }
                catch
                {
                    mSettings.TaskDays = d.TaskDays;
                }
                try
                {
                    mSettings.TaskWithCompleted = CHTEditor_MainWindow.GetExportInt("Settings", "TaskWithCompleted", settings1);
                }
                catch
                {
                    mSettings.TaskWithCompleted = d.TaskWithCompleted;
                }
                try
                {
                    mSettings.TaskSort = CHTEditor_MainWindow.GetExportInt("Settings", "TaskSort", settings1);
                }
                catch
                {
                    mSettings.TaskSort = d.TaskSort;
                }
                try
                {
                    mSettings.ClockDisableDoubleFlip = CHTEditor_MainWindow.GetExportInt("Settings", "ClockDisableDoubleFlip", settings1);
                }
                catch
                {
                    mSettings.ClockDisableDoubleFlip = d.ClockDisableDoubleFlip;
                }
                try
                {
                    mSettings.ClockDisableMinuteFlip = CHTEditor_MainWindow.GetExportInt("Settings", "ClockDisableMinuteFlip", settings1);
                }
                catch
                {
                    mSettings.ClockDisableMinuteFlip = d.ClockDisableMinuteFlip;
                }
                try
                {
                    mSettings.WallMode = CHTEditor_MainWindow.GetExportInt("Settings", "WallMode", settings1);
                }
                catch
                {
                    mSettings.WallMode = d.WallMode;
                }
                try
                {
                    mSettings.WallHomeState = CHTEditor_MainWindow.GetExportInt("Settings", "WallHomeState", settings1);
                }
                catch
                {
                    mSettings.WallHomeState = d.WallHomeState;
                }
                try
                {
                    mSettings.WallHomePortrait = CHTEditor_MainWindow.GetExportString("Settings", "WallHomePortrait", settings1);
                }
                catch
                {
                    mSettings.WallHomePortrait = d.WallHomePortrait;
                }
                try
                {
                    mSettings.WallHomeWidePortrait = CHTEditor_MainWindow.GetExportString("Settings", "WallHomeWidePortrait", settings1);
                }
                catch
                {
                    mSettings.WallHomeWidePortrait = d.WallHomeWidePortrait;
                }
                try
                {
                    mSettings.WallHomeLandscape = CHTEditor_MainWindow.GetExportString("Settings", "WallHomeLandscape", settings1);
                }
                catch
                {
                    mSettings.WallHomeLandscape = d.WallHomeLandscape;
                }
                try
                {
                    mSettings.WallLockscreen = CHTEditor_MainWindow.GetExportString("Settings", "WallLockscreen", settings1);
                }
                catch
                {
                    mSettings.WallLockscreen = d.WallLockscreen;
                }
                try
                {
                    mSettings.WallAllPortrait = CHTEditor_MainWindow.GetExportString("Settings", "WallAllPortrait", settings1);
                }
                catch
                {
                    mSettings.WallAllPortrait = d.WallAllPortrait;
                }
                try
                {
                    mSettings.WallAllLandscape = CHTEditor_MainWindow.GetExportString("Settings", "WallAllLandscape", settings1);
                }
                catch
                {
                    mSettings.WallAllLandscape = d.WallAllLandscape;
                }
                try
                {
                    mSettings.TextMainColor = CHTEditor_MainWindow.GetExportString("Settings", "TextMainColor", settings1);
                }
                catch
                {
                    mSettings.TextMainColor = d.TextMainColor;
                }
                try
                {
                    mSettings.TextSubColor = CHTEditor_MainWindow.GetExportString("Settings", "TextSubColor", settings1);
                }
                catch
                {
                    mSettings.TextSubColor = d.TextSubColor;
                }
                try
                {
                    mSettings.TasksApplication = CHTEditor_MainWindow.GetExportString("Settings", "TasksApplication", settings1);
                }
                catch
                {
                    mSettings.TasksApplication = d.TasksApplication;
                }
                try
                {
                    mSettings.BluetoothApplication = CHTEditor_MainWindow.GetExportString("Settings", "BluetoothApplication", settings1);
                }
                catch
                {
                    mSettings.BluetoothApplication = d.BluetoothApplication;
                }
                try
                {
                    mSettings.ListsScrollEnabled = CHTEditor_MainWindow.GetExportInt("Settings", "ListsScrollEnabled", settings1);
                }
                catch
                {
                    mSettings.ListsScrollEnabled = d.ListsScrollEnabled;
                }
                try
                {
                    mSettings.TaskCompletedColor = CHTEditor_MainWindow.GetExportString("Settings", "TaskCompletedColor", settings1);
                }
                catch
                {
                    mSettings.TaskCompletedColor = d.TaskCompletedColor;
                }
                try
                {
                    mSettings.TaskDueColor = CHTEditor_MainWindow.GetExportString("Settings", "TaskDueColor", settings1);
                }
                catch
                {
                    mSettings.TaskDueColor = d.TaskDueColor;
                }
                try
                {
                    mSettings.TaskTodayColor = CHTEditor_MainWindow.GetExportString("Settings", "TaskTodayColor", settings1);
                }
                catch
                {
                    mSettings.TaskTodayColor = d.TaskTodayColor;
                }
                try
                {
                    mSettings.TaskShowBothDates = CHTEditor_MainWindow.GetExportInt("Settings", "TaskShowBothDates", settings1);
                }
                catch
                {
                    mSettings.TaskShowBothDates = d.TaskShowBothDates;
                }
                try
                {
                    mSettings.DefaultWallpaperFolder = CHTEditor_MainWindow.GetExportString("Settings", "DefaultWallpaperFolder", settings1);
                }
                catch
                {
                    mSettings.DefaultWallpaperFolder = d.DefaultWallpaperFolder;
                }
                try
                {
                    mSettings.TaskLongPressCompleted = CHTEditor_MainWindow.GetExportInt("Settings", "TaskLongPressCompleted", settings1);
                }
                catch
                {
                    mSettings.TaskLongPressCompleted = d.TaskLongPressCompleted;
                }
                  
                // SHORTCUTS
                int ctr = 0;
                // sn names the file section and the counter, ctr, names the registry key. Section
                // Shortcut2, for example, is written to Manila\Home\2.
                string sn = "Shortcut" + ctr.ToString();
                // This list is passed to GetExportShortcut and then searched with the sn section
                // name for every value of the current shortcut.
                List<string> shortcuts = new List<string>();
                // Shortcut sections are read as Shortcut0, Shortcut1, and so on, stopping at the
                // first number with no section or no Home key on the device. A gap therefore ends
                // the import; for example, sections 0, 1 and 3 load only 0 and 1.
                while (CHTEditor_MainWindow.GetExportShortcut(sn, settings1, shortcuts))
                {
                    // save shortcut
                    RegistryKey k1 = Registry.LocalMachine.OpenSubKey("Software\\HTC\\Manila\\Home\\" + ctr.ToString(), true);
                    // The key is opened for writing but not created, so a file with more shortcuts
                    // than the device has Home keys stops at the last existing key.
                    if (k1 == null) break;
                    // Unlike the [Settings] keys, these lookups have no fallback. A missing or
                    // unparsable value throws out of the loop, and the method returns false.
                    // Values already set on this key and on earlier keys stay in the registry.
                    k1.SetValue("ContactFavorType", CHTEditor_MainWindow.GetExportInt(sn, "ContactFavorType", shortcuts));
                    k1.SetValue("ContactOid", CHTEditor_MainWindow.GetExportString(sn, "ContactOid", shortcuts));
                    k1.SetValue("DispName", CHTEditor_MainWindow.GetExportString(sn, "DispName", shortcuts));
                    k1.SetValue("ExePath", CHTEditor_MainWindow.GetExportString(sn, "ExePath", shortcuts));
                    k1.SetValue("HomeServiceType", CHTEditor_MainWindow.GetExportInt(sn, "HomeServiceType", shortcuts));
                    k1.SetValue("IconPath", CHTEditor_MainWindow.GetExportString(sn, "IconPath", shortcuts));
                    k1.SetValue("Index", CHTEditor_MainWindow.GetExportInt(sn, "Index", shortcuts));
                    k1.SetValue("IsNeedRefresh", CHTEditor_MainWindow.GetExportInt(sn, "IsNeedRefresh", shortcuts));
                    k1.SetValue("IsReadOnly", CHTEditor_MainWindow.GetExportInt(sn, "IsReadOnly", shortcuts));
                    k1.SetValue("IsSet", CHTEditor_MainWindow.GetExportInt(sn, "IsSet", shortcuts));
                    k1.Close();
                    // ctr and sn advance together, so the loop asks for the next consecutive
                    // section.
                    ctr++;
                    sn = "Shortcut" + ctr.ToString();
                }

                // OTHER
                try
                {
                    // The value names are taken from the file's Telnevo.HomeLevel1 section and
                    // applied to all six sections. Any exception in this block is swallowed, so
                    // the import still goes on to SaveSettings.
                    List<string> names = CHTEditor_MainWindow.GetItemsInSection("Telnevo.HomeLevel1", settings1);
                    // These section names and their order match the list ExportSettings writes.
                    string[] sections = { "HomeLevel0", "HomeLevel1", "HomeLevel2", "HomeLevel3", "NewHomeLandscape", "CHTLockscreen" };

                    // The device's own HomeLevel1 key, created if absent, decides each value's
                    // registry type. That type tells the code whether to parse the file entry as a
                    // string or as an integer.
                    RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\HTC\\Manila\\Telnevo\\HomeLevel1");
                    foreach (string s1 in sections)
                    {
                        // Each section key is created if the device lacks it, so a section present
                        // in the file is always given a key.
                        RegistryKey k4 = Registry.LocalMachine.CreateSubKey("Software\\HTC\\Manila\\Telnevo\\" + s1);
                        foreach (string n in names)
                        {
                            try
                            {
                                // A name that HomeLevel1 holds as neither a string nor a DWORD
                                // writes nothing. Any exception for one name, from the type lookup
                                // or from parsing, is swallowed, and the loop moves on to the next
                                // name.
                                if (rk.GetValueKind(n) == RegistryValueKind.String)
                                {
                                    // The file section is "Telnevo." plus the registry section
                                    // name. For example, HomeLevel0 values are read from
                                    // [Telnevo.HomeLevel0].
                                    k4.SetValue(n, CHTEditor_MainWindow.GetExportString("Telnevo." + s1, n, settings1));
                                }
                                else if (rk.GetValueKind(n) == RegistryValueKind.DWord)
                                {
                                    // A DWORD value is parsed with GetExportInt, so the registry
                                    // type stays the same as the device's existing HomeLevel1
                                    // value.
                                    k4.SetValue(n, CHTEditor_MainWindow.GetExportInt("Telnevo." + s1, n, settings1));
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // The section keys stay open: under Mono, closing one key ends every open key
                    // on the same path, and closing HomeLevel1's would end rk for later sections.
                    rk.Close();
                }
                catch (Exception)
                {
                }

                


                // The imported mSettings values are passed to SaveSettings before LoadSettings is
                // called. The registry writes above are already done by this point.
                SaveSettings(false);
                LoadSettings();

                Cursor.Current = Cursors.Default;
                return true;
            }
            catch (Exception)
            {
                // The cursor is restored even when the import fails, because the caller only sees
                // the false return.
                Cursor.Current = Cursors.Default;
                return false;
            }
        }

        /// <summary>
        /// Writes the file in three passes: [Settings], then the numbered [ShortcutN] sections,
        /// then the [Telnevo.*] sections. The first pass truncates the file and the later passes
        /// append to it. step records the last point reached, so a failure can be traced in
        /// chteditor_debug.txt.
        /// </summary>
        private void ExportSettings(string SettingsFile, bool CreateShortcut)
        {

            // step is overwritten at each stage. On failure, the catch block writes its last value
            // to the debug file, which narrows the failure down to a section or even a single
            // value name.
            string step = "startup";
            // wtr starts as null so the catch block can tell whether a writer was ever opened
            // before it closes it.
            TextWriter wtr = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The append argument is false, so an existing file at this path is overwritten
                // rather than extended.
                wtr = new StreamWriter(SettingsFile, false);
                step = "pre-settings";
                wtr.WriteLine("[Settings]");
                // Each line is written as "Key=value" with string.Format. The key names are the
                // same ones ImportSettings looks up, so an exported file can be imported again.
                wtr.WriteLine(string.Format("AlarmApplication={0}", mSettings.AlarmApplication));
                wtr.WriteLine(string.Format("AnimationLevel={0}", mSettings.AnimationLevel));
                wtr.WriteLine(string.Format("AppointmentRange={0}", mSettings.AppointmentRange));
                wtr.WriteLine(string.Format("CalendarApplication={0}", mSettings.CalendarApplication));
                wtr.WriteLine(string.Format("CallHistoryApplication={0}", mSettings.CallHistoryApplication));
                wtr.WriteLine(string.Format("ClockApplication={0}", mSettings.ClockApplication));
                wtr.WriteLine(string.Format("CustomOperatorName={0}", mSettings.CustomOperatorName));
                wtr.WriteLine(string.Format("DateApplication={0}", mSettings.DateApplication));
                wtr.WriteLine(string.Format("DefaultShortcutPage={0}", mSettings.DefaultShortcutPage));
                // ShowCallHistory is written under the key DynamicNotifications. ImportSettings
                // reads it back with the same pairing.
                wtr.WriteLine(string.Format("DynamicNotifications={0}", mSettings.ShowCallHistory));
                wtr.WriteLine(string.Format("HideEmptyShortcuts={0}", mSettings.HideEmptyShortcuts));
                wtr.WriteLine(string.Format("HideIconFrames={0}", mSettings.HideIconFrames));
                wtr.WriteLine(string.Format("HidePageIndicator={0}", mSettings.HidePageIndicator));
                wtr.WriteLine(string.Format("HideShortcutText={0}", mSettings.HideShortcutText));
                wtr.WriteLine(string.Format("HideShortcutTextBack={0}", mSettings.HideShortcutTextBack));
                wtr.WriteLine(string.Format("NumShortcutPages={0}", mSettings.NumShortcutPages));
                wtr.WriteLine(string.Format("OpenAppointment={0}", mSettings.OpenAppointment));
                wtr.WriteLine(string.Format("QuickLinksGrid={0}", mSettings.QuickLinksGrid));
                wtr.WriteLine(string.Format("QuickLinksLayout={0}", mSettings.QuickLinksLayout));
                wtr.WriteLine(string.Format("WeatherApplication={0}", mSettings.WeatherApplication));
                wtr.WriteLine(string.Format("ShowVoicemail={0}", mSettings.ShowVoicemail));
                wtr.WriteLine(string.Format("MessagesApplication={0}", mSettings.MessagesApplication));
                wtr.WriteLine(string.Format("EmailApplication={0}", mSettings.EmailApplication));
                wtr.WriteLine(string.Format("VoicemailApplication={0}", mSettings.VoicemailApplication));
                wtr.WriteLine(string.Format("RetractableSlider={0}", mSettings.RetractableSlider));
                wtr.WriteLine(string.Format("RetractableSliderTimeout={0}", mSettings.RetractableSliderTimeout));
                wtr.WriteLine(string.Format("ShowSecondHand={0}", mSettings.ShowSecondHand));
                wtr.WriteLine(string.Format("ShowAppointments={0}", mSettings.ShowAppointments));
                wtr.WriteLine(string.Format("SunRaysEnabled={0}", mSettings.SunRaysEnabled));
                wtr.WriteLine(string.Format("AnalogAMPMColor={0}", mSettings.AnalogAMPMColor));
                wtr.WriteLine(string.Format("LockUnlockMode={0}", mSettings.LockUnlockMode));
                wtr.WriteLine(string.Format("LockShowToggler={0}", mSettings.LockShowToggler));
                wtr.WriteLine(string.Format("CHTLockEnabled={0}", mSettings.CHTLockEnabled));
                wtr.WriteLine(string.Format("LockOnStandby={0}", mSettings.LockOnStandby));
                wtr.WriteLine(string.Format("LockAnimationOnLock={0}", mSettings.LockAnimationOnLock));
                wtr.WriteLine(string.Format("LockSliderShortcuts={0}", mSettings.LockSliderShortcuts));
                wtr.WriteLine(string.Format("LevelsEditEnabled={0}", mSettings.LevelsEditEnabled));
                wtr.WriteLine(string.Format("LevelsCircle={0}", mSettings.LevelsCircle));
                wtr.WriteLine(string.Format("LevelsMin={0}", mSettings.LevelsMin));
                wtr.WriteLine(string.Format("LevelsMax={0}", mSettings.LevelsMax));
                wtr.WriteLine(string.Format("TaskDays={0}", mSettings.TaskDays));
                wtr.WriteLine(string.Format("TaskWithCompleted={0}", mSettings.TaskWithCompleted));
                wtr.WriteLine(string.Format("TaskSort={0}", mSettings.TaskSort));
                wtr.WriteLine(string.Format("ClockDisableDoubleFlip={0}", mSettings.ClockDisableDoubleFlip));
                wtr.WriteLine(string.Format("ClockDisableMinuteFlip={0}", mSettings.ClockDisableMinuteFlip));
                wtr.WriteLine(string.Format("WallMode={0}", mSettings.WallMode));
                wtr.WriteLine(string.Format("WallHomeState={0}", mSettings.WallHomeState));
                wtr.WriteLine(string.Format("WallHomePortrait={0}", mSettings.WallHomePortrait));
                wtr.WriteLine(string.Format("WallHomeWidePortrait={0}", mSettings.WallHomeWidePortrait));
                wtr.WriteLine(string.Format("WallHomeLandscape={0}", mSettings.WallHomeLandscape));
                wtr.WriteLine(string.Format("WallLockscreen={0}", mSettings.WallLockscreen));
                wtr.WriteLine(string.Format("WallAllPortrait={0}", mSettings.WallAllPortrait));
                wtr.WriteLine(string.Format("WallAllLandscape={0}", mSettings.WallAllLandscape));
                wtr.WriteLine(string.Format("TextMainColor={0}", mSettings.TextMainColor));
                wtr.WriteLine(string.Format("TextSubColor={0}", mSettings.TextSubColor));
                wtr.WriteLine(string.Format("TasksApplication={0}", mSettings.TasksApplication));
                wtr.WriteLine(string.Format("BluetoothApplication={0}", mSettings.BluetoothApplication));
                wtr.WriteLine(string.Format("ListsScrollEnabled={0}", mSettings.ListsScrollEnabled));
                wtr.WriteLine(string.Format("TaskCompletedColor={0}", mSettings.TaskCompletedColor));
                wtr.WriteLine(string.Format("TaskDueColor={0}", mSettings.TaskDueColor));
                wtr.WriteLine(string.Format("TaskTodayColor={0}", mSettings.TaskTodayColor));
                wtr.WriteLine(string.Format("TaskShowBothDates={0}", mSettings.TaskShowBothDates));
                wtr.WriteLine(string.Format("DefaultWallpaperFolder={0}", mSettings.DefaultWallpaperFolder));
                wtr.WriteLine(string.Format("TaskLongPressCompleted={0}", mSettings.TaskLongPressCompleted));
                // A blank line separates each section from the next.
                wtr.WriteLine("");
                step = "post-settings.1";
                // The writer is flushed and closed here and reopened below in append mode (true),
                // so each pass adds to what the previous one wrote.
                wtr.Flush();
                wtr.Close();
                step = "post-settings.2";


                step = "pre-shortcuts";
                wtr = new StreamWriter(SettingsFile, true);
                
                int ctr = 0;

                // Keys are read in order Home\0, Home\1, and so on until the first missing number.
                // This is the same stopping rule the import uses.
                while (true)
                {
                    // The key is opened read-only because the export only reads the registry.
                    RegistryKey k1 = Registry.LocalMachine.OpenSubKey("Software\\HTC\\Manila\\Home\\" + ctr.ToString());
                    if (k1 == null) break;

                    wtr.WriteLine(string.Format("[Shortcut{0}]", ctr));
                    // Each raw registry value goes through SafeString before formatting. A value
                    // the key does not hold comes back from GetValue as null.
                    wtr.WriteLine(string.Format("ContactFavorType={0}", SafeString(k1.GetValue("ContactFavorType"))));
                    wtr.WriteLine(string.Format("ContactOid={0}", SafeString(k1.GetValue("ContactOid"))));
                    wtr.WriteLine(string.Format("DispName={0}", SafeString(k1.GetValue("DispName"))));
                    wtr.WriteLine(string.Format("ExePath={0}", SafeString(k1.GetValue("ExePath"))));
                    wtr.WriteLine(string.Format("HomeServiceType={0}", SafeString(k1.GetValue("HomeServiceType"))));
                    wtr.WriteLine(string.Format("IconPath={0}", SafeString(k1.GetValue("IconPath"))));
                    wtr.WriteLine(string.Format("Index={0}", SafeString(k1.GetValue("Index"))));
                    wtr.WriteLine(string.Format("IsNeedRefresh={0}", SafeString(k1.GetValue("IsNeedRefresh"))));
                    wtr.WriteLine(string.Format("IsReadOnly={0}", SafeString(k1.GetValue("IsReadOnly"))));
                    wtr.WriteLine(string.Format("IsSet={0}", SafeString(k1.GetValue("IsSet"))));
                    wtr.WriteLine("");
                    k1.Close();
                    ctr++;
                }
                step = "post-shortcuts.1";
                wtr.Flush();
                wtr.Close();
                step = "post-shortcuts.2";


                step = "pre-other";
                wtr = new StreamWriter(SettingsFile, true);

                // If this key is absent, k is null. The next registry call then fails, and the
                // debug file shows step pre-getnames.
                RegistryKey k = Registry.LocalMachine.OpenSubKey("Software\\HTC\\Manila\\Telnevo\\HomeLevel1", false);

                // save keys
                List<string> keys = new List<string>();
                step = "pre-getnames";
                // The value names of HomeLevel1 become the column list for every Telnevo section.
                string[] n1 = k.GetValueNames();
                foreach (string n in n1)
                {
                    // The comparison is case-insensitive through ToLower, so "Default", "DEFAULT"
                    // and "default" are all left out.
                    if (n.ToLower() != "default")
                    {
                        keys.Add(n);
                    }
                }
                k.Close();
                step = "post-getnames";

                // The section order matches the list ImportSettings uses, so the file's sections
                // line up with the registry keys it restores.
                string[] sections = { "HomeLevel0", "HomeLevel1", "HomeLevel2", "HomeLevel3", "NewHomeLandscape", "CHTLockscreen" };
                foreach (string s in sections)
                {
                    step = "post-section." + s;
                    wtr.WriteLine(string.Format("[Telnevo.{0}]", s));
                    step = "post-section.getkey." + s;
                    // step is updated before each registry call, so a failure on one section or
                    // one value name is named in the debug file.
                    k = Registry.LocalMachine.OpenSubKey("Software\\HTC\\Manila\\Telnevo\\" + s, false);
                    if (k == null)
                    {
                        // A section missing on the device is written empty.
                        wtr.WriteLine("");
                        continue;
                    }
                    step = "pre-section." + s + ".getvalues";
                    // Only the names found in HomeLevel1 are written for each section. A value
                    // that exists only in another section is not exported, and a name missing from
                    // this section is written through SafeString of a null value.
                    foreach (string n in keys)
                    {
                        step = "pre-getvalues." + s + "." + n;
                        wtr.WriteLine(string.Format("{0}={1}", n, SafeString(k.GetValue(n))));
                        step = "post-getvalues." + s + "." + n;
                    }
                    k.Close();

                    wtr.WriteLine("");
                }

                wtr.Flush();
                wtr.Close();

                // When requested, a .lnk file pointing at the exported settings file is placed in
                // a "CHTEditor shortcuts" folder under the Start Menu. The folder is created if
                // needed.
                if (CreateShortcut)
                {

                    // A trailing backslash is added only when missing, so the folder path is never
                    // joined with a doubled separator.
                    string sp = Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu);
                    if (!sp.EndsWith("\\"))
                    {
                        sp = sp + "\\";
                    }
                    sp = sp + "CHTEditor shortcuts";
                    if (!Directory.Exists(sp))
                    {
                        Directory.CreateDirectory(sp);
                    }
                    // The file name after the last backslash has its extension replaced. For
                    // example, "\My Documents\night.cht" becomes "night.cht" and then "night.lnk".
                    // With no dot at all, LastIndexOf gives -1, the kept prefix is empty, and the
                    // name becomes just "lnk".
                    string fn = SettingsFile.Substring(SettingsFile.LastIndexOf("\\") + 1);
                    fn = fn.Substring(0, fn.LastIndexOf(".") + 1) + "lnk";
                    TextWriter w2 = new StreamWriter(sp + "\\" + fn, false);
                    // The shortcut file holds one line: the quoted full path of the export after a
                    // "00#" prefix. An existing shortcut with the same name is overwritten.
                    w2.WriteLine("00#\"" + SettingsFile + "\"");
                    w2.Flush();
                    w2.Close();
                    w2.Dispose();
                }
                // The completion message appears only when language is set. The export constructor
                // does not assign language itself.
                Cursor.Current = Cursors.Default;
                if (language != null)
                    SenseAPIs.SenseMessageBox.Show(language.EXPORT_COMPLETE, language.MENU_EXPORT_SETTINGS, SenseMessageBoxButtons.OK);
            }
            catch (Exception ex1)
            {
                // The writer from whichever pass failed is closed first, so the settings file is
                // not left open.
                if (wtr != null) wtr.Close();
                // The debug file always goes to ApplicationFolder, with a backslash added if
                // needed. It is overwritten on each failure, so it only ever holds the latest one.
                string fn = ApplicationFolder;
                if (!fn.EndsWith("\\")) fn += "\\";
                wtr = new StreamWriter(fn + "chteditor_debug.txt");
                // Three lines are written: the last step reached, the exception message, and the
                // full exception text including the stack trace.
                wtr.WriteLine(step);
                wtr.WriteLine(ex1.Message);
                wtr.WriteLine(ex1.ToString());
                wtr.Close();


                Cursor.Current = Cursors.Default;
                // Without a language object no message can be shown, so the failure is recorded
                // only in the debug file.
                if (language == null)
                {
                    return;
                }
                SenseAPIs.SenseMessageBox.Show(language.EXPORT_PROBLEM, language.MENU_EXPORT_SETTINGS, SenseMessageBoxButtons.OK);
            }
        }


        /// <summary>
        /// Runs a single import from ImportFilename and closes the form without showing it.
        /// LoadSettings is called first, before ImportSettings compares against mOriginalSettings.
        /// </summary>
        public CHTEditor_MainWindow(string ImportFilename)
        {

            LoadSettings();

            // language is created before CheckVersion, so the import messages below always have
            // their text available.
            language = new CHTEditor_Language();
            // If the version check fails, the form closes at once and nothing is imported.
            if (!CheckVersion())
            {
                this.Close();
                return;
            }

            // A failed import shows IMPORT_PROBLEM. Values already written to the registry by then
            // are not rolled back.
            if (!ImportSettings(ImportFilename))
            {
                SenseAPIs.SenseMessageBox.Show(language.IMPORT_PROBLEM, language.MENU_IMPORT_SETTINGS, SenseMessageBoxButtons.OK);
            }
            else
            {
                // RestartManila is called only after a successful import, which has by then
                // written the registry and saved the settings.
                RestartManila();

            }
            // The form closes on both outcomes, so this constructor always ends with Close.
            this.Close();
        }

        /// <summary>
        /// Runs a single export to ExportFilename and closes the form. This constructor does not
        /// create language, so ExportSettings skips its message boxes when language is null.
        /// </summary>
        public CHTEditor_MainWindow(string ExportFilename, bool CreateShortcut)
        {

            // mSettings is loaded first because the [Settings] pass writes straight from it.
            LoadSettings();

            // The extension test ignores case. "backup.CHT" is kept as is, "backup" becomes
            // "backup.cht", and "backup.txt" becomes "backup.txt.cht".
            if (!ExportFilename.ToUpper().EndsWith(".CHT"))
            {
                ExportFilename += ".cht";
            }

            // Failures are handled inside ExportSettings, which writes the debug file, so this
            // call does not throw back here.
            ExportSettings(ExportFilename, CreateShortcut);
            // The form closes whether or not the export succeeded.
            this.Close();

        }

    }
}
