/*
 * Reads the home screen's settings from the registry into mSettings and a separate baseline,
 * mOriginalSettings, then pushes mSettings into the form's controls and compares two settings
 * objects field by field. LoadSettings has to run before UpdateScreen and before any comparison,
 * because both use the two objects it rebuilds. SaveSettings writes back the same value names,
 * except HomeVersion. Every read failure is swallowed, so a missing key or value leaves that field
 * at its CHTSettings default instead of stopping the load. UpdateScreen turns stored numbers into
 * radio and on/off items, and CompareSettings tells an edited object from the loaded baseline.
 */
using System.Windows.Forms;
using StedySoft.SenseSDK;
using System.Diagnostics;

namespace CHTEditor
{
    #region Settings
    public partial class CHTEditor_MainWindow : System.Windows.Forms.Form
    {
        #region Methods

        #region Settings Operations
        /// <summary>
        /// Fills mSettings from the registry and mirrors each value into mOriginalSettings, so that
        /// CompareSettings can later tell whether the user changed anything.
        /// </summary>
        private void LoadSettings()
        {
            // The key is opened without write access. If it does not exist, OpenSubKey returns
            // null, every GetValue below throws, and each of those exceptions is swallowed. Both
            // objects then keep their CHTSettings defaults.
            Microsoft.Win32.RegistryKey mHTCSensePath = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\HTC\Manila");

            // Both objects are rebuilt on every load so that no value from an earlier load
            // survives a read that fails now.
            mSettings = null;
            // Any field whose read fails below keeps the value this constructor gives it.
            // SaveSettings later writes whatever mSettings holds, so such a default can end up in
            // the registry on the next save.
            mSettings = new CHTSettings();
            mOriginalSettings = null;
            // The baseline must be an instance separate from mSettings. If both names pointed at
            // one object, every edit would also change the baseline, and the two could never
            // differ.
            mOriginalSettings = new CHTSettings();

            // Each value is read inside its own try block. A missing or wrongly typed value then
            // skips only that field, and the others still load.
            try
            {
                // GetValue returns null for an absent value, so ToString throws here. Control
                // jumps to the catch before the original copy is written, so both objects keep the
                // same default.
                mSettings.HomeVersion = mHTCSensePath.GetValue("Pebble.HomeVersion").ToString();
                // The original is set only after the read succeeds. As a result the two objects
                // always agree right after loading, and CompareSettings returns true until
                // something is edited.
                mOriginalSettings.HomeVersion = mSettings.HomeVersion;
            }
            catch
            {
            }

            // The registry name Pebble.QuickLinksMode differs from the field name, and
            // SaveSettings writes the field back under that same name. The number picks the grid
            // layout in UpdateScreen; for example, a stored 2 selects the 5x4 item and sets a page
            // cap of 4.
            try
            {
                // The unboxing cast works only when the value is stored as a DWORD. A string or
                // binary value throws InvalidCastException, and the field keeps its default.
                mSettings.QuickLinksLayout = (int)mHTCSensePath.GetValue("Pebble.QuickLinksMode");
                // Copying an int copies its value, so later edits to mSettings leave this baseline
                // number unchanged.
                mOriginalSettings.QuickLinksLayout = mSettings.QuickLinksLayout;
            }
            catch
            {
            }

            try
            {
                // Here too the value name Pebble.SelectorGrid does not match the field.
                // UpdateScreen knows 0, 1 and 2 for it, so a stored 3 loads but turns on no
                // program grid item.
                mSettings.QuickLinksGrid = (int)mHTCSensePath.GetValue("Pebble.SelectorGrid");
                mOriginalSettings.QuickLinksGrid = mSettings.QuickLinksGrid;
            }
            catch
            {
            }

            try
            {
                // No range check is made here, and UpdateScreen hands this number straight to
                // numericAppointmentRange.
                mSettings.AppointmentRange = (int)mHTCSensePath.GetValue("Pebble.AppointmentRange");
                mOriginalSettings.AppointmentRange = mSettings.AppointmentRange;
            }
            catch
            {
            }

            try
            {
                // UpdateScreen knows only 0, which selects the calendar item, and 1, which selects
                // the editor item. Any other stored number loads here but selects neither.
                mSettings.OpenAppointment = (int)mHTCSensePath.GetValue("Pebble.OpenAppointment");
                mOriginalSettings.OpenAppointment = mSettings.OpenAppointment;
            }
            catch
            {
            }

            try
            {
                // The default page is loaded independently of NumShortcutPages, and nothing in
                // this method checks that it lies within the page count.
                mSettings.DefaultShortcutPage = (int)mHTCSensePath.GetValue("Pebble.DefaultShortcutPage");
                mOriginalSettings.DefaultShortcutPage = mSettings.DefaultShortcutPage;
            }
            catch
            {
            }

            try
            {
                // On/off settings are read as plain ints and kept as stored. A stored 2 therefore
                // stays 2 in both objects, even though UpdateScreen shows it the same as 1.
                mSettings.HideEmptyShortcuts = (int)mHTCSensePath.GetValue("Pebble.HideEmptyShortcuts");
                mOriginalSettings.HideEmptyShortcuts = mSettings.HideEmptyShortcuts;
            }
            catch
            {
            }

            try
            {
                mSettings.HideIconFrames = (int)mHTCSensePath.GetValue("Pebble.HideIconFrames");
                mOriginalSettings.HideIconFrames = mSettings.HideIconFrames;
            }
            catch
            {
            }

            try
            {
                // ToString does not throw for a DWORD or multi-string value. String fields like
                // this one therefore load from any value kind and fail only when the value is
                // missing.
                mSettings.AlarmApplication = mHTCSensePath.GetValue("Pebble.AlarmLink").ToString();
                mOriginalSettings.AlarmApplication = mSettings.AlarmApplication;
            }
            catch
            {
            }

            try
            {
                // An empty string in the registry loads as empty text, which is not the same as a
                // missing value. Only the missing case leaves the CHTSettings default.
                mSettings.CalendarApplication = mHTCSensePath.GetValue("Pebble.CalendarLink").ToString();
                mOriginalSettings.CalendarApplication = mSettings.CalendarApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.CallHistoryApplication = mHTCSensePath.GetValue("Pebble.CallHistoryLink").ToString();
                mOriginalSettings.CallHistoryApplication = mSettings.CallHistoryApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.HideShortcutText = (int)mHTCSensePath.GetValue("Pebble.HideShortcutText");
                mOriginalSettings.HideShortcutText = mSettings.HideShortcutText;
            }
            catch
            {
            }

            try
            {
                mSettings.HideShortcutTextBack = (int)mHTCSensePath.GetValue("Pebble.HideShortcutTextBack");
                mOriginalSettings.HideShortcutTextBack = mSettings.HideShortcutTextBack;
            }
            catch
            {
            }

            try
            {
                // UpdateScreen maps levels 0 to 3 onto four radio items; for example, a stored 1
                // turns on the simple animation item.
                mSettings.AnimationLevel = (int)mHTCSensePath.GetValue("Pebble.AnimationLevel");
                mOriginalSettings.AnimationLevel = mSettings.AnimationLevel;
            }
            catch
            {
            }

            try
            {
                // In UpdateScreen, 0 hides, 1 shows and 2 selects auto. Appointments and voicemail
                // use the same three numbers.
                mSettings.ShowCallHistory = (int)mHTCSensePath.GetValue("Pebble.ShowCallHistory");
                mOriginalSettings.ShowCallHistory = mSettings.ShowCallHistory;
            }
            catch
            {
            }

            try
            {
                mSettings.DateApplication = mHTCSensePath.GetValue("Pebble.DateLink").ToString();
                mOriginalSettings.DateApplication = mSettings.DateApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.ClockApplication = mHTCSensePath.GetValue("Pebble.ClockLink").ToString();
                mOriginalSettings.ClockApplication = mSettings.ClockApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.WeatherApplication = mHTCSensePath.GetValue("Pebble.WeatherLink").ToString();
                mOriginalSettings.WeatherApplication = mSettings.WeatherApplication;
            }
            catch
            {
            }

            try
            {
                // The page count is read without regard to QuickLinksLayout. The two meet only in
                // UpdateScreen, where the layout sets its cap before this number is assigned.
                mSettings.NumShortcutPages = (int)mHTCSensePath.GetValue("Pebble.NumShortcutPages");
                mOriginalSettings.NumShortcutPages = mSettings.NumShortcutPages;
            }
            catch
            {
            }

            try
            {
                mSettings.CustomOperatorName = mHTCSensePath.GetValue("Pebble.CustomOperatorName").ToString();
                mOriginalSettings.CustomOperatorName = mSettings.CustomOperatorName;
            }
            catch
            {
            }

            try
            {
                mSettings.HidePageIndicator = (int)mHTCSensePath.GetValue("Pebble.HidePageIndicator");
                mOriginalSettings.HidePageIndicator = mSettings.HidePageIndicator;
            }
            catch
            {
            }

            try
            {
                mSettings.ShowAppointments = (int)mHTCSensePath.GetValue("Pebble.ShowAppointments");
                mOriginalSettings.ShowAppointments = mSettings.ShowAppointments;
            }
            catch
            {
            }

            try
            {
                mSettings.ShowVoicemail = (int)mHTCSensePath.GetValue("Pebble.ShowVoicemail");
                mOriginalSettings.ShowVoicemail = mSettings.ShowVoicemail;
            }
            catch
            {
            }

            try
            {
                mSettings.MessagesApplication = mHTCSensePath.GetValue("Pebble.MessagesLink").ToString();
                mOriginalSettings.MessagesApplication = mSettings.MessagesApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.EmailApplication = mHTCSensePath.GetValue("Pebble.EmailLink").ToString();
                mOriginalSettings.EmailApplication = mSettings.EmailApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.VoicemailApplication = mHTCSensePath.GetValue("Pebble.VoicemailLink").ToString();
                mOriginalSettings.VoicemailApplication = mSettings.VoicemailApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.RetractableSlider = (int)mHTCSensePath.GetValue("Pebble.RetractableSlider");
                mOriginalSettings.RetractableSlider = mSettings.RetractableSlider;
            }
            catch
            {
            }

            try
            {
                // The timeout loads even when RetractableSlider is 0. The two values are
                // independent both in this method and in CompareSettings.
                mSettings.RetractableSliderTimeout = (int)mHTCSensePath.GetValue("Pebble.RetractableSliderTimeout");
                mOriginalSettings.RetractableSliderTimeout = mSettings.RetractableSliderTimeout;
            }
            catch
            {
            }

            try
            {
                mSettings.ShowSecondHand = (int)mHTCSensePath.GetValue("Pebble.ShowSecondHand");
                mOriginalSettings.ShowSecondHand = mSettings.ShowSecondHand;
            }
            catch
            {
            }

            try
            {
                mSettings.SunRaysEnabled = (int)mHTCSensePath.GetValue("Pebble.SunRaysEnabled");
                mOriginalSettings.SunRaysEnabled = mSettings.SunRaysEnabled;
            }
            catch
            {
            }

            try
            {
                // This color is a DWORD number, unlike the text and task colors further down,
                // which are strings. UpdateScreen shows it in a numeric control rather than
                // through SecondaryTextColor.
                mSettings.AnalogAMPMColor = (int)mHTCSensePath.GetValue("Pebble.AnalogAMPMColor");
                mOriginalSettings.AnalogAMPMColor = mSettings.AnalogAMPMColor;
            }
            catch
            {
            }

            try
            {
                // UpdateScreen knows the lock styles 0, 1 and 2, and the same number decides there
                // whether the slider shortcut items are enabled.
                mSettings.LockUnlockMode = (int)mHTCSensePath.GetValue("Pebble.Lock.UnlockMode");
                mOriginalSettings.LockUnlockMode = mSettings.LockUnlockMode;
            }
            catch
            {
            }

            try
            {
                mSettings.LockShowToggler = (int)mHTCSensePath.GetValue("Pebble.Lock.ShowToggler");
                mOriginalSettings.LockShowToggler = mSettings.LockShowToggler;
            }
            catch
            {
            }

            try
            {
                // The field is named CHTLockEnabled while the value is Pebble.Lock.Enabled, and
                // SaveSettings uses the same pair.
                mSettings.CHTLockEnabled = (int)mHTCSensePath.GetValue("Pebble.Lock.Enabled");
                mOriginalSettings.CHTLockEnabled = mSettings.CHTLockEnabled;
            }
            catch
            {
            }

            try
            {
                mSettings.LockAnimationOnLock = (int)mHTCSensePath.GetValue("Pebble.Lock.AnimationOnLock");
                mOriginalSettings.LockAnimationOnLock = mSettings.LockAnimationOnLock;
            }
            catch
            {
            }

            try
            {
                // This value is loaded whatever the lock style, and CompareSettings checks it even
                // while the slider shortcut items are disabled.
                mSettings.LockSliderShortcuts = (int)mHTCSensePath.GetValue("Pebble.Lock.SliderShortcuts");
                mOriginalSettings.LockSliderShortcuts = mSettings.LockSliderShortcuts;
            }
            catch
            {
            }

            // This value lives under a different hive and key from the rest. The key is opened
            // with write access.
            Microsoft.Win32.RegistryKey lockDevice = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Jordan Sample\LockDevice\", true);

            try
            {
                // If the key is missing, lockDevice is null and this line throws before Close is
                // reached. The field then stays at its default.
                mSettings.LockOnStandby = (int)lockDevice.GetValue("enabled");
                // The baseline copy runs only when the cast succeeded. On a missing key both
                // objects therefore keep the same default, just as with the values from the Manila
                // key.
                mOriginalSettings.LockOnStandby = mSettings.LockOnStandby;
                // Close runs here when the read succeeds, and in the catch when it fails.
                lockDevice.Close();
            }
            catch
            {
                // The catch also runs when the key exists but its value is missing or not a DWORD.
                // In that case the handle is open and has to be closed here.
                if (lockDevice != null)
                {
                    lockDevice.Close();
                }
            }

            try
            {
                mSettings.LevelsEditEnabled = (int)mHTCSensePath.GetValue("Pebble.Levels.EditEnabled");
                mOriginalSettings.LevelsEditEnabled = mSettings.LevelsEditEnabled;
            }
            catch
            {
            }

            try
            {
                mSettings.LevelsCircle = (int)mHTCSensePath.GetValue("Pebble.Levels.Circle");
                mOriginalSettings.LevelsCircle = mSettings.LevelsCircle;
            }
            catch
            {
            }

            try
            {
                // Min and Max are read separately, with no check that Min is not above Max, and
                // UpdateScreen passes both to their numeric controls as read.
                mSettings.LevelsMin = (int)mHTCSensePath.GetValue("Pebble.Levels.Min");
                mOriginalSettings.LevelsMin = mSettings.LevelsMin;
            }
            catch
            {
            }

            try
            {
                mSettings.LevelsMax = (int)mHTCSensePath.GetValue("Pebble.Levels.Max");
                mOriginalSettings.LevelsMax = mSettings.LevelsMax;
            }
            catch
            {
            }

            try
            {
                mSettings.TaskDays = (int)mHTCSensePath.GetValue("Pebble.Task.Days");
                mOriginalSettings.TaskDays = mSettings.TaskDays;
            }
            catch
            {
            }

            try
            {
                // Only 0 and 1 have radio items in UpdateScreen. Any other stored number loads
                // here but leaves both sort items as they were.
                mSettings.TaskSort = (int)mHTCSensePath.GetValue("Pebble.Task.Sort");
                mOriginalSettings.TaskSort = mSettings.TaskSort;
            }
            catch
            {
            }

            try
            {
                mSettings.TaskWithCompleted = (int)mHTCSensePath.GetValue("Pebble.Task.WithCompleted");
                mOriginalSettings.TaskWithCompleted = mSettings.TaskWithCompleted;
            }
            catch
            {
            }

            try
            {
                mSettings.ClockDisableDoubleFlip = (int)mHTCSensePath.GetValue("Pebble.Clock.DisableDoubleFlip");
                mOriginalSettings.ClockDisableDoubleFlip = mSettings.ClockDisableDoubleFlip;
            }
            catch
            {
            }

            try
            {
                mSettings.ClockDisableMinuteFlip = (int)mHTCSensePath.GetValue("Pebble.Clock.DisableMinuteFlip");
                mOriginalSettings.ClockDisableMinuteFlip = mSettings.ClockDisableMinuteFlip;
            }
            catch
            {
            }

            try
            {
                // WallMode is an int with three known values, 0 to 2. The wallpaper paths that
                // follow are strings read with ToString.
                mSettings.WallMode = (int)mHTCSensePath.GetValue("Pebble.Wall.Mode");
                mOriginalSettings.WallMode = mSettings.WallMode;
            }
            catch
            {
            }

            try
            {
                // WallHomeState is loaded and saved, but UpdateScreen puts it into no control and
                // CompareSettings does not look at it.
                mSettings.WallHomeState = (int)mHTCSensePath.GetValue("Pebble.Wall.HomeState");
                mOriginalSettings.WallHomeState = mSettings.WallHomeState;
            }
            catch
            {
            }

            try
            {
                // The wallpaper path fields from here to WallAllLandscape are loaded and saved,
                // but they are not among the fields CompareSettings checks.
                mSettings.WallHomePortrait = mHTCSensePath.GetValue("Pebble.Wall.HomePortrait").ToString();
                mOriginalSettings.WallHomePortrait = mSettings.WallHomePortrait;
            }
            catch
            {
            }

            try
            {
                mSettings.WallHomeWidePortrait = mHTCSensePath.GetValue("Pebble.Wall.HomeWidePortrait").ToString();
                mOriginalSettings.WallHomeWidePortrait = mSettings.WallHomeWidePortrait;
            }
            catch
            {
            }

            try
            {
                mSettings.WallLockscreen = mHTCSensePath.GetValue("Pebble.Wall.Lockscreen").ToString();
                mOriginalSettings.WallLockscreen = mSettings.WallLockscreen;
            }
            catch
            {
            }

            try
            {
                mSettings.WallHomeLandscape = mHTCSensePath.GetValue("Pebble.Wall.HomeLandscape").ToString();
                mOriginalSettings.WallHomeLandscape = mSettings.WallHomeLandscape;
            }
            catch
            {
            }

            try
            {
                mSettings.WallAllPortrait = mHTCSensePath.GetValue("Pebble.Wall.AllPortrait").ToString();
                mOriginalSettings.WallAllPortrait = mSettings.WallAllPortrait;
            }
            catch
            {
            }

            try
            {
                mSettings.WallAllLandscape = mHTCSensePath.GetValue("Pebble.Wall.AllLandscape").ToString();
                mOriginalSettings.WallAllLandscape = mSettings.WallAllLandscape;
            }
            catch
            {
            }

            try
            {
                mSettings.TasksApplication = mHTCSensePath.GetValue("Pebble.TasksLink").ToString();
                mOriginalSettings.TasksApplication = mSettings.TasksApplication;
            }
            catch
            {
            }

            try
            {
                mSettings.BluetoothApplication = mHTCSensePath.GetValue("Pebble.Switch.Bluetooth").ToString();
                mOriginalSettings.BluetoothApplication = mSettings.BluetoothApplication;
            }
            catch
            {
            }

            try
            {
                // Colors are stored as strings, and turning them into display text is left to
                // SecondaryTextColor when UpdateScreen shows them.
                mSettings.TextMainColor = mHTCSensePath.GetValue("Pebble.Text.MainColor").ToString();
                mOriginalSettings.TextMainColor = mSettings.TextMainColor;
            }
            catch
            {
            }

            try
            {
                mSettings.TextSubColor = mHTCSensePath.GetValue("Pebble.Text.SubColor").ToString();
                mOriginalSettings.TextSubColor = mSettings.TextSubColor;
            }
            catch
            {
            }

            try
            {
                mSettings.ListsScrollEnabled = (int)mHTCSensePath.GetValue("Pebble.Lists.ScrollEnabled");
                mOriginalSettings.ListsScrollEnabled = mSettings.ListsScrollEnabled;
            }
            catch
            {
            }

            try
            {
                mSettings.TaskCompletedColor = mHTCSensePath.GetValue("Pebble.Task.CompletedColor").ToString();
                mOriginalSettings.TaskCompletedColor = mSettings.TaskCompletedColor;
            }
            catch
            {
            }

            try
            {
                mSettings.TaskDueColor = mHTCSensePath.GetValue("Pebble.Task.DueColor").ToString();
                mOriginalSettings.TaskDueColor = mSettings.TaskDueColor;
            }
            catch
            {
            }

            try
            {
                mSettings.TaskTodayColor = mHTCSensePath.GetValue("Pebble.Task.TodayColor").ToString();
                mOriginalSettings.TaskTodayColor = mSettings.TaskTodayColor;
            }
            catch
            {
            }

            try
            {
                mSettings.TaskShowBothDates = (int)mHTCSensePath.GetValue("Pebble.Task.ShowBothDates");
                mOriginalSettings.TaskShowBothDates = mSettings.TaskShowBothDates;
            }
            catch
            {
            }

            try
            {
                // This value name has no "Pebble." prefix, unlike the other values read from this
                // key.
                mSettings.DefaultWallpaperFolder = mHTCSensePath.GetValue("WallpaperFolder").ToString();
                mOriginalSettings.DefaultWallpaperFolder = mSettings.DefaultWallpaperFolder;
            }
            catch
            {
            }

            try
            {
                mSettings.TaskLongPressCompleted = (int)mHTCSensePath.GetValue("Pebble.Task.LongPressCompleted");
                mOriginalSettings.TaskLongPressCompleted = mSettings.TaskLongPressCompleted;
            }
            catch
            {
            }

            // If OpenSubKey returned null, every read above has already failed and there is no
            // handle to close.
            if (mHTCSensePath != null)
            {
                // The handle is closed only after the last read, because every GetValue on the
                // Manila key in this method goes through it.
                mHTCSensePath.Close();
            }
        }

        /// <summary>
        /// Pushes mSettings into the controls. Each switch turns only the matching radio item On
        /// and relies on the option group to clear its siblings. A value with no case leaves the
        /// group as it was.
        /// </summary>
        private void UpdateScreen()
        {
            // The layout also caps the shortcut page count: 3x3 allows 6 pages, 4x4 allows 5, 5x4
            // allows 4 and 5x5 allows 3. A layout outside 0–3 leaves the earlier cap in place.
            switch (mSettings.QuickLinksLayout)
            {
                // Example: a stored 0 turns on the 3x3 item and sets the cap to 6 before
                // numericPages receives its value further down.
                case 0:
                    radioQuicklink3x3.Status = ItemStatus.On;
                    SetMaxPageCount(6);
                    break;
                case 1:
                    radioQuicklink4x4.Status = ItemStatus.On;
                    SetMaxPageCount(5);
                    break;
                case 2:
                    radioQuicklink5x4.Status = ItemStatus.On;
                    SetMaxPageCount(4);
                    break;
                case 3:
                    radioQuicklink5x5.Status = ItemStatus.On;
                    SetMaxPageCount(3);
                    break;
            }

            // A level outside 0 to 3 leaves on whichever animation item was on before.
            switch (mSettings.AnimationLevel)
            {
                case 0:
                    radioAnimationNone.Status = ItemStatus.On;
                    break;
                case 1:
                    radioAnimationSimple.Status = ItemStatus.On;
                    break;
                case 2:
                    radioAnimationOptimized.Status = ItemStatus.On;
                    break;
                case 3:
                    radioAnimationOriginal.Status = ItemStatus.On;
                    break;
            }

            switch (mSettings.ShowCallHistory)
            {
                case 0:
                    radioCallHistoryHide.Status = ItemStatus.On;
                    break;
                case 1:
                    radioCallHistoryShow.Status = ItemStatus.On;
                    break;
                case 2:
                    radioCallHistoryAuto.Status = ItemStatus.On;
                    break;
            }

            // Appointments use the same mapping as call history above: 0 hide, 1 show, 2 auto.
            switch (mSettings.ShowAppointments)
            {
                case 0:
                    radioAppointmentsHide.Status = ItemStatus.On;
                    break;
                case 1:
                    radioAppointmentsShow.Status = ItemStatus.On;
                    break;
                case 2:
                    radioAppointmentsAuto.Status = ItemStatus.On;
                    break;
            }

            // 0 is the list item, and 1 and 2 are the four-column and five-column grids.
            switch (mSettings.QuickLinksGrid)
            {
                case 0:
                    radioProgramGridList.Status = ItemStatus.On;
                    break;
                case 1:
                    radioProgramGrid4Cols.Status = ItemStatus.On;
                    break;
                case 2:
                    radioProgramGrid5Cols.Status = ItemStatus.On;
                    break;
            }

            // The numeric controls receive the raw registry numbers unchanged.
            numericAppointmentRange.Value = mSettings.AppointmentRange;
            // The page count is assigned after the cap has been set by the layout switch above.
            numericPages.Value = mSettings.NumShortcutPages;

            // There are only two cases, so a stored 2 or higher changes neither appointment item.
            switch (mSettings.OpenAppointment)
            {
                case 0:
                    radioAppointmentAppCalendar.Status = ItemStatus.On;
                    break;
                case 1:
                    radioAppointmentAppEditor.Status = ItemStatus.On;
                    break;
            }

            // The default page is assigned after the page controls have been set.
            numericDefaultPage.Value = mSettings.DefaultShortcutPage;

            // Any nonzero value shows as On, so 2 displays the same as 1. Only 0 shows as Off.
            ooQuicklinksHideEmptyShortcuts.Status = mSettings.HideEmptyShortcuts == 0 ? ItemStatus.Off : ItemStatus.On;
            ooQuicklinksHideIconFrames.Status = mSettings.HideIconFrames == 0 ? ItemStatus.Off : ItemStatus.On;
            ooQuicklinksHideText.Status = mSettings.HideShortcutText == 0 ? ItemStatus.Off : ItemStatus.On;
            ooQuicklinksHideTextBackground.Status = mSettings.HideShortcutTextBack == 0 ? ItemStatus.Off : ItemStatus.On;
            ooHidePageIndicator.Status = mSettings.HidePageIndicator == 0 ? ItemStatus.Off : ItemStatus.On;

            // Voicemail uses the same three-way mapping as call history and appointments.
            switch (mSettings.ShowVoicemail)
            {
                case 0:
                    radioVoicemailHide.Status = ItemStatus.On;
                    break;
                case 1:
                    radioVoicemailShow.Status = ItemStatus.On;
                    break;
                case 2:
                    radioVoicemailAuto.Status = ItemStatus.On;
                    break;
            }

            // The slider timeout is shown even when the slider itself is Off.
            ooRetractableSlider.Status = mSettings.RetractableSlider == 0 ? ItemStatus.Off : ItemStatus.On;
            numericRetractableSliderTimeout.Value = mSettings.RetractableSliderTimeout;
            ooShowSecondHand.Status = mSettings.ShowSecondHand == 0 ? ItemStatus.Off : ItemStatus.On;
            ooSunRaysEnabled.Status = mSettings.SunRaysEnabled == 0 ? ItemStatus.Off : ItemStatus.On;
            // AnalogAMPMColor is a number, so it goes to a numeric control, unlike the string
            // colors that are set through SecondaryTextColor below.
            numericAnalogAMPMColor.Value = mSettings.AnalogAMPMColor;
            // The linked application names are refreshed together in one call, not field by field.
            UpdateSecondaryApplicationText();

            // Slider shortcuts start disabled here. Only the third lock style (case 2) turns them
            // back on, so every other or unknown mode leaves them off.
            SlideShortcutsEnabled(false);

            // Mode 0 selects the Sense style and 1 the Windows style. Mode 2 selects the third
            // style, which is also the one that enables slider shortcuts.
            switch (mSettings.LockUnlockMode)
            {
                case 0:
                    radioLockStyleSense.Status = ItemStatus.On;
                    break;
                case 1:
                    radioLockStyleWindows.Status = ItemStatus.On;
                    break;
                case 2:
                    radioLockStyleHDMini.Status = ItemStatus.On;
                    // This call must come after the SlideShortcutsEnabled(false) above. In that
                    // order mode 2 ends up enabled; swapping the two calls would leave the items
                    // disabled.
                    SlideShortcutsEnabled(true);
                    break;
            }

            ooEnableLockButton.Status = mSettings.LockShowToggler == 0 ? ItemStatus.Off : ItemStatus.On;
            ooEnableCHTLock.Status = mSettings.CHTLockEnabled == 0 ? ItemStatus.Off : ItemStatus.On;
            // LockOnStandby comes from the LocalMachine key, which LoadSettings reads separately,
            // but it is shown among the Manila lock items.
            ooLockOnStandby.Status = mSettings.LockOnStandby == 0 ? ItemStatus.Off : ItemStatus.On;
            ooAnimationOnLock.Status = mSettings.LockAnimationOnLock == 0 ? ItemStatus.Off : ItemStatus.On;

            // This group is set even while the slider shortcut items are disabled, so the stored
            // choice stays visible.
            switch (mSettings.LockSliderShortcuts)
            {
                case 0:
                    radioSliderShortcutsHide.Status = ItemStatus.On;
                    break;
                case 1:
                    radioSliderShortcutsShow.Status = ItemStatus.On;
                    break;
                case 2:
                    radioSliderShortcutsAutoShow.Status = ItemStatus.On;
                    break;
            }

            ooLevelsEditEnabled.Status = mSettings.LevelsEditEnabled == 0 ? ItemStatus.Off : ItemStatus.On;
            ooLevelsCircle.Status = mSettings.LevelsCircle == 0 ? ItemStatus.Off : ItemStatus.On;
            // Min and Max are assigned in this order, with no check between them.
            numericLevelsMin.Value = mSettings.LevelsMin;
            numericLevelsMax.Value = mSettings.LevelsMax;

            numericTaskDays.Value = mSettings.TaskDays;
            ooTaskWithCompleted.Status = mSettings.TaskWithCompleted == 0 ? ItemStatus.Off : ItemStatus.On;

            // The cases are listed 1 then 0; case order has no effect in a switch. Here 0 means
            // sort by due date and 1 means sort by start date.
            switch (mSettings.TaskSort)
            {
                case 1:
                    radioTaskSortStart.Status = ItemStatus.On;
                    break;
                case 0:
                    radioTaskSortDue.Status = ItemStatus.On;
                    break;
            }

            ooClockDisableDoubleFlip.Status = mSettings.ClockDisableDoubleFlip == 0 ? ItemStatus.Off : ItemStatus.On;
            ooClockDisableMinuteFlip.Status = mSettings.ClockDisableMinuteFlip == 0 ? ItemStatus.Off : ItemStatus.On;

            // Wall modes 0, 1 and 2 map to the regular, HD and HQ items. The wallpaper paths
            // themselves are not shown by this method.
            switch (mSettings.WallMode)
            {
                case 0:
                    radioWallRegular.Status = ItemStatus.On;
                    break;
                case 1:
                    radioWallHD.Status = ItemStatus.On;
                    break;
                case 2:
                    radioWallHQ.Status = ItemStatus.On;
                    break;
            }

            // Colors are kept as registry strings, and SecondaryTextColor turns them into display
            // text.
            panelTextMainColor.SecondaryText = SecondaryTextColor(mSettings.TextMainColor);
            panelTextSubColor.SecondaryText = SecondaryTextColor(mSettings.TextSubColor);
            ooListsScrollEnabled.Status = mSettings.ListsScrollEnabled == 0 ? ItemStatus.Off : ItemStatus.On;

            // The three task colors go through the same SecondaryTextColor conversion as the text
            // colors.
            panelTaskCompletedColor.SecondaryText = SecondaryTextColor(mSettings.TaskCompletedColor);
            panelTaskDueColor.SecondaryText = SecondaryTextColor(mSettings.TaskDueColor);
            panelTaskTodayColor.SecondaryText = SecondaryTextColor(mSettings.TaskTodayColor);
            ooTaskShowBothDates.Status = mSettings.TaskShowBothDates == 0 ? ItemStatus.Off : ItemStatus.On;

            // Only the shortened path is shown. The full path stays in mSettings.
            panelDefaultWallpaperFolder.SecondaryText = CHTEditor_FileDialog.ShortenPath(mSettings.DefaultWallpaperFolder);
            // This is the last field set. In this method, the order of assignments matters only
            // for the page controls and the slider shortcut items above.
            ooTaskLongPressCompleted.Status = mSettings.TaskLongPressCompleted == 0 ? ItemStatus.Off : ItemStatus.On;
        }

        /// <summary>
        /// Returns true only when every field listed below is equal in A and B, and stops at the
        /// first difference. Strings compare by value, so two null strings count as equal. Fields
        /// not listed here, such as HomeVersion, never affect the result.
        /// </summary>
        private bool CompareSettings(CHTSettings A, CHTSettings B)
        {
            // The order of the checks affects only how soon a difference is found, never the
            // result. A value edited away and then back again equals the baseline, so that round
            // trip reports no change.
            if (A.AlarmApplication != B.AlarmApplication) { return false; }
            if (A.AppointmentRange != B.AppointmentRange) { return false; }
            if (A.CalendarApplication != B.CalendarApplication) { return false; }
            if (A.CallHistoryApplication != B.CallHistoryApplication) { return false; }
            if (A.DefaultShortcutPage != B.DefaultShortcutPage) { return false; }
            if (A.HideEmptyShortcuts != B.HideEmptyShortcuts) { return false; }
            if (A.HideIconFrames != B.HideIconFrames) { return false; }
            if (A.OpenAppointment != B.OpenAppointment) { return false; }
            if (A.QuickLinksGrid != B.QuickLinksGrid) { return false; }
            if (A.QuickLinksLayout != B.QuickLinksLayout) { return false; }
            if (A.HideShortcutText != B.HideShortcutText) { return false; }
            if (A.HideShortcutTextBack != B.HideShortcutTextBack) { return false; }
            if (A.AnimationLevel != B.AnimationLevel) { return false; }
            if (A.ShowCallHistory != B.ShowCallHistory) { return false; }
            if (A.DateApplication != B.DateApplication) { return false; }
            if (A.ClockApplication != B.ClockApplication) { return false; }
            if (A.WeatherApplication != B.WeatherApplication) { return false; }
            if (A.NumShortcutPages != B.NumShortcutPages) { return false; }
            if (A.CustomOperatorName != B.CustomOperatorName) { return false; }
            if (A.ShowAppointments != B.ShowAppointments) { return false; }
            if (A.HidePageIndicator != B.HidePageIndicator) { return false; }
            if (A.ShowVoicemail != B.ShowVoicemail) { return false; }
            if (A.MessagesApplication != B.MessagesApplication) { return false; }
            if (A.EmailApplication != B.EmailApplication) { return false; }
            if (A.VoicemailApplication != B.VoicemailApplication) { return false; }
            if (A.RetractableSlider != B.RetractableSlider) { return false; }
            if (A.RetractableSliderTimeout != B.RetractableSliderTimeout) { return false; }
            if (A.ShowSecondHand != B.ShowSecondHand) { return false; }
            if (A.SunRaysEnabled != B.SunRaysEnabled) { return false; }
            if (A.AnalogAMPMColor != B.AnalogAMPMColor) { return false; }
            if (A.LockUnlockMode != B.LockUnlockMode) { return false; }
            if (A.LockShowToggler != B.LockShowToggler) { return false; }
            if (A.CHTLockEnabled != B.CHTLockEnabled) { return false; }
            // LockOnStandby is included even though it lives under the LocalMachine key, so a
            // change to it alone still makes the result false.
            if (A.LockOnStandby != B.LockOnStandby) { return false; }
            if (A.LockAnimationOnLock != B.LockAnimationOnLock) { return false; }
            if (A.LockSliderShortcuts != B.LockSliderShortcuts) { return false; }
            if (A.LevelsEditEnabled != B.LevelsEditEnabled) { return false; }
            if (A.LevelsCircle != B.LevelsCircle) { return false; }
            if (A.LevelsMin != B.LevelsMin) { return false; }
            if (A.LevelsMax != B.LevelsMax) { return false; }
            if (A.TaskDays != B.TaskDays) { return false; }
            if (A.TaskWithCompleted != B.TaskWithCompleted) { return false; }
            if (A.TaskSort != B.TaskSort) { return false; }
            if (A.ClockDisableDoubleFlip != B.ClockDisableDoubleFlip) { return false; }
            if (A.ClockDisableMinuteFlip != B.ClockDisableMinuteFlip) { return false; }
            // WallMode is compared, but WallHomeState and the six wallpaper path fields are not,
            // so a change limited to those still returns true.
            if (A.WallMode != B.WallMode) { return false; }
            if (A.TextMainColor != B.TextMainColor) { return false; }
            if (A.TextSubColor != B.TextSubColor) { return false; }
            if (A.TasksApplication != B.TasksApplication) { return false; }
            if (A.BluetoothApplication != B.BluetoothApplication) { return false; }
            if (A.ListsScrollEnabled != B.ListsScrollEnabled) { return false; }
            if (A.TaskCompletedColor != B.TaskCompletedColor) { return false; }
            if (A.TaskDueColor != B.TaskDueColor) { return false; }
            if (A.TaskTodayColor != B.TaskTodayColor) { return false; }
            if (A.TaskShowBothDates != B.TaskShowBothDates) { return false; }
            // The folder is compared by its full string, not by the shortened text shown in its
            // panel.
            if (A.DefaultWallpaperFolder != B.DefaultWallpaperFolder) { return false; }
            // When A and B come straight from one LoadSettings call, every check passes and
            // control reaches the final true.
            if (A.TaskLongPressCompleted != B.TaskLongPressCompleted) { return false; }
            return true;
        }
        #endregion

        #endregion
    }

    #endregion
}
