/*
 * Handles the settings editor's UI events. Each control handler writes its value into the working
 * copy mSettings, and the stored copy mOriginalSettings stays untouched so the two can be
 * compared. That comparison decides which menu items are enabled and whether exiting asks to save.
 * Some handlers also set mSoftResetRequired or mRestartRequired, and mnuExit_Click reads those
 * flags as the last step before closing. Text, folder and file dialogs are created, shown and
 * disposed inside each handler. A separate menu action scans numbered registry subkeys and clears
 * quick links whose executable no longer exists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;
using StedySoft.SenseSDK.DrawingCE;
using Microsoft.WindowsCE.Forms;

namespace CHTEditor
{
    /// <summary>
    /// Entry point for the whole application.
    /// </summary>
    public partial class CHTEditor_MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// This function contains all of the checks that are to be done on application startup.
        /// </summary>
        private void RunStartupProcess()
        {
            // Check for file association
            CreateFileAssociation();

            // Check software versionning
            if (CheckVersion())
            {
                // When updating to others languages, we also check
                // for newer language versions.
                CheckLanguageVersion();
            }
        }

        /// <summary>
        /// This function ensures no exceptions due to NULL values.
        /// </summary>
        private string SafeString( object Value )
        {
            // A null value becomes the empty string; any other object is converted through its own
            // ToString.
            if (Value == null)
            {
                return "";
            }
            else
            {
                return Value.ToString();
            }
        }

        /// <summary>
        /// Runs the export dialog in the current language and passes both the chosen filename and
        /// the dialog's shortcut choice to ExportSettings. The dialog is disposed on the cancel
        /// path and again after the export, so each run releases it exactly once.
        /// </summary>
        private void mnuExportSettings_Click( object sender, System.EventArgs e )
        {
            // Show Save File Dialog
            CHTEditor_FileDialog FD = new CHTEditor_FileDialog(language);
            FD.ShowExportDialog();
            // Cancel returns before ExportSettings, so nothing is written.
            if( FD.DialogResult == DialogResult.Cancel )
            {
                FD.Dispose();
                return;
            }

            ExportSettings( FD.Filename, FD.CreateShortcut );

            FD.Dispose();
        }

        /// <summary>
        /// The import has to pass four checks in order: the dialog is not cancelled, the file's
        /// first line validates, the user answers Yes to overwriting, and ImportSettings reports
        /// success. Each way out of the method disposes the dialog.
        /// </summary>
        private void mnuImportSettings_Click( object sender, System.EventArgs e )
        {
            // Show Open File Dialog
            CHTEditor_FileDialog FD = new CHTEditor_FileDialog(language);
            FD.ShowImportDialog();
            if( FD.DialogResult == DialogResult.Cancel )
            {
                FD.Dispose();
                return;
            }

            // ValidateSettingsFile already shows the invalid-file message, so this branch only
            // disposes the dialog and returns.
            if( !ValidateSettingsFile( FD.Filename ) )
            {
                FD.Dispose();
                return;
            }

            // Now ask user if he wants to overwrite existing settings
            if( SenseMessageBox.Show( language.QUESTION_IMPORT_OVERWRITE + "?", language.MENU_IMPORT_SETTINGS, SenseMessageBoxButtons.YesNoCancel ) != DialogResult.Yes )
            {
                // Both No and Cancel end up here, and only Yes goes on to the import. A dismissed
                // prompt therefore never touches the current settings.
                FD.Dispose();
                return;
            }

            // The screen is refreshed from the imported values only when ImportSettings returns
            // true. A failed import shows the problem message and does not call UpdateScreen.
            if( ImportSettings(FD.Filename) )
            {
                // Update screen with new settings
                UpdateScreen();
                SenseMessageBox.Show( language.IMPORT_COMPLETE, language.MENU_IMPORT_SETTINGS );
            }
            else
            {
                SenseMessageBox.Show( language.IMPORT_PROBLEM, language.MENU_IMPORT_SETTINGS );
            }

            FD.Dispose();
        }

        /// <summary>
        /// The folder dialog opens at the current default wallpaper folder, so confirming without
        /// browsing keeps the same path.
        /// </summary>
        private void panelDefaultWallpaperFolder_OnClick( object Sender )
        {
            // Show Open Folder Dialog
            CHTEditor_FileDialog FD = new CHTEditor_FileDialog(language);
            FD.Folder = mSettings.DefaultWallpaperFolder;
            FD.ShowFolderDialog();
            if( FD.DialogResult == DialogResult.Cancel )
            {
                FD.Dispose();
                return;
            }

            // Only a confirmed selection changes the setting. The full path is stored in
            // mSettings, and ShortenPath shortens it only for the panel's secondary text.
            mSettings.DefaultWallpaperFolder = FD.Folder;
            panelDefaultWallpaperFolder.SecondaryText = CHTEditor_FileDialog.ShortenPath( mSettings.DefaultWallpaperFolder );
            
            FD.Dispose();
        }

        /// <summary>
        /// Every on/off toggle in this class uses the same mapping: ItemStatus.Off stores 0 and any
        /// other status stores 1.
        /// </summary>
        private void ooSunRaysEnabled_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.SunRaysEnabled = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void numericAnalogAMPMColor_OnValueChanged( object Sender , int Value )
        {
            // ValueInRange clamps the incoming value to the control's Minimum and Maximum and
            // writes the clamped value back to the control before it is stored.
            mSettings.AnalogAMPMColor = ValueInRange( numericAnalogAMPMColor , Value );
        }

        private void ooLevelsEditEnabled_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.LevelsEditEnabled = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooLevelsCircle_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.LevelsCircle = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void numericLevelsMin_OnValueChanged( object Sender , int Value )
        {
            // The clamped minimum is stored first, so LevelsMin is updated even when the maximum
            // then has to move.
            int set = ValueInRange( numericLevelsMin , Value );
            mSettings.LevelsMin = set;

            // Ensure Max > Min
            if( set > numericLevelsMax.Value )
            {
                // A minimum above the current maximum pulls the maximum up to the same value. For
                // example, Min 40 with Max 30 sets Max to 40. Calling the Max handler stores
                // LevelsMax, and its own check (40 < 40) is false, so the two handlers stop after
                // one call. Equal values are allowed.
                numericLevelsMax.Value = set;
                numericLevelsMax_OnValueChanged( numericLevelsMax , set );
            }
        }

        private void numericLevelsMax_OnValueChanged( object Sender , int Value )
        {
            int set = ValueInRange( numericLevelsMax , Value );
            mSettings.LevelsMax = set;

            // Ensure Max > Min
            if( set < numericLevelsMin.Value )
            {
                // This mirrors the minimum handler. A maximum below the current minimum pulls the
                // minimum down to match: Max 20 with Min 35 sets both to 20, and the Min handler's
                // check (20 > 20) ends the chain.
                numericLevelsMin.Value = set;
                numericLevelsMin_OnValueChanged( numericLevelsMin , set );
            }
        }

        private void numericTaskDays_OnValueChanged( object Sender , int Value )
        {
            // Stores the task-day count after ValueInRange has clamped it to the control's range.
            mSettings.TaskDays = ValueInRange( numericTaskDays , Value );
        }

        private void ooTaskWithCompleted_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.TaskWithCompleted = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooTaskShowBothDates_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.TaskShowBothDates = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooTaskLongPressCompleted_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.TaskLongPressCompleted = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooListsScrollEnabled_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.ListsScrollEnabled = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void radioTaskSort_OnStatusChanged( object Sender , ItemStatus Status )
        {
            // Radio handlers here never read Status. The sender's Tag string alone picks the
            // stored code, and a Tag that matches no case leaves the setting unchanged. For task
            // sorting, "Start" stores 1 and "Due" stores 0.
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "Start" ):
                    mSettings.TaskSort = 1;
                break;

                case( "Due" ):
                    mSettings.TaskSort = 0;
                break;
            }
        }

        private void ooClockDisableDoubleFlip_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.ClockDisableDoubleFlip = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooClockDisableMinuteFlip_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.ClockDisableMinuteFlip = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void radioWall_OnStatusChanged( object Sender , ItemStatus Status )
        {
            // Wallpaper mode codes are Regular 0, HDWall 1 and HQWall 2.
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "Regular" ):
                    mSettings.WallMode = 0;
                break;

                case( "HDWall" ):
                    mSettings.WallMode = 1;
                break;

                case( "HQWall" ):
                    mSettings.WallMode = 2;
                break;
            }
        }

        private void mnuBack_Click( object sender, System.EventArgs e )
        {
            // Moves the list control up one level. The two list events below then update the Back
            // item.
            listControl.ShowParent();
        }

        private void listControl_OnHideItemChildren( SenseListControl.ISenseListItem Sender )
        {
            // A null ParentFocusedItem means the list is at its top level, so Back is blanked and
            // disabled. At any deeper level it stays as set by the show-children handler.
            if ( listControl.ParentFocusedItem == null )
            {
                mnuBack.Text = "";
                mnuBack.Enabled = false;
            }
        }

        private void listControl_OnShowItemChildren( SenseListControl.ISenseListItem Sender )
        {
            // Opening any child level enables Back and gives it the localized label.
            mnuBack.Text = language.BACK;
            mnuBack.Enabled = true;
        }

        private string SecondaryCustomOperatorText()
        {
            // The name is wrapped in single quotes, so "XYZ" shows as 'XYZ'. Concatenating a null
            // name also yields "''", which means both an empty and a null name show the localized
            // default label.
            string str = "'" + mSettings.CustomOperatorName + "'";
            if( str == "''" )
            {
                str = language.DEFAULT;
            }

            return language.CUSTOM_OPERATOR_SECONDARY + ": " + str;
        }

        private string GetAppName( string str, string altStr )
        {
            // A null or empty path has no file name to show, so the caller's fallback text is
            // returned.
            if( string.IsNullOrEmpty(str) )
            {
                return altStr;
            }

            // The file name is taken from after the last backslash. A path with no backslash at
            // all also falls back to the alternative text.
            int idx = str.LastIndexOf( "\\" );
            if( idx == -1 )
            {
                return altStr;
            }

            // The substring drops the path up to the last backslash plus the final four
            // characters. For example, "\Windows\tmail.exe" has idx 8 and length 18, which gives
            // Substring(9, 5) = "tmail".
            return ( language.CLICK_TO_CHANGE + ": " + str.Substring( idx + 1, str.Length - idx - 5 ) );
        }

        private void UpdateSecondaryApplicationText()
        {
            // Refreshes the secondary text of eleven application panels from their stored paths. A
            // panel whose path is empty or has no backslash shows its own localized description
            // instead.
            panelAlarm.SecondaryText = GetAppName( mSettings.AlarmApplication, language.APPLICATION_ALARM_SECONDARY );
            panelCalendar.SecondaryText = GetAppName( mSettings.CalendarApplication, language.APPLICATION_CALENDAR_SECONDARY );
            panelCallHistory.SecondaryText = GetAppName( mSettings.CallHistoryApplication, language.APPLICATION_CALL_HISTORY_SECONDARY );
            panelClock.SecondaryText = GetAppName( mSettings.ClockApplication, language.APPLICATION_CLOCK_SECONDARY );
            panelDate.SecondaryText = GetAppName( mSettings.DateApplication, language.APPLICATION_DATE_SECONDARY );
            panelEmail.SecondaryText = GetAppName( mSettings.EmailApplication, language.APPLICATION_EMAIL_SECONDARY );
            panelMessaging.SecondaryText = GetAppName( mSettings.MessagesApplication, language.APPLICATION_MESSAGING_SECONDARY );
            panelWeather.SecondaryText = GetAppName( mSettings.WeatherApplication, language.APPLICATION_WEATHER_SECONDARY );
            panelVoicemail.SecondaryText = GetAppName( mSettings.VoicemailApplication, language.APPLICATION_VOICEMAIL_SECONDARY );
            panelTasks.SecondaryText = GetAppName( mSettings.TasksApplication, language.APPLICATION_TASKS_SECONDARY );
            panelBluetooth.SecondaryText = GetAppName( mSettings.BluetoothApplication, language.APPLICATION_BLUETOOTH_SECONDARY );
        }

        private string SecondaryTextColor( string color )
        {
            string temp = color;
            // Only the exact empty string is replaced by the default label. Any other value,
            // including whitespace, is shown as it is after the click-to-change prefix.
            if( temp == "" )
            {
                temp = language.DEFAULT;
            }

            return language.CLICK_TO_CHANGE + ": " + temp;
        }

        private void SlideShortcutsEnabled( bool status )
        {
            // Enables or disables the three lock-slider shortcut radio items together, so they
            // always share one state.
            radioSliderShortcutsHide.Enabled = status;
            radioSliderShortcutsShow.Enabled = status;
            radioSliderShortcutsAutoShow.Enabled = status;
        }

        private int ValueInRange( SensePanelNumericItem numItem, int value )
        {
            // Clamps to the control's bounds. With Minimum 1 and Maximum 10, 12 becomes 10, 0
            // becomes 1, and 7 passes unchanged.
            if( value  > numItem.Maximum ) value = numItem.Maximum;
            else if( value < numItem.Minimum ) value = numItem.Minimum;
            
            // Writing the clamped value back keeps the control showing what is actually stored
            // when the raw input was out of range.
            numItem.Value = value;

            return value;
        }

        private void panelCustomOperator_OnClick( object Sender )
        {
            // Every text-entry panel uses the same pattern: build a localized dialog, prefill it
            // with the current value, show it modally, then dispose it and look at the result.
            CHTEditor_TextboxDialog Dialog = new CHTEditor_TextboxDialog(language);
            Dialog.Title = language.CUSTOM_OPERATOR_MAIN;
            Dialog.LabelText = language.CUSTOM_OPERATOR_DESCRIPTION;
            Dialog.SubLabel = language.CUSTOM_OPERATOR_TIP;
            Dialog.Text = mSettings.CustomOperatorName;
            DialogResult dr = Dialog.ShowDialog();

            Dialog.Dispose();
            // Cancel leaves both the setting and the panel text unchanged. Any other result stores
            // the entered text as it is, with no format check here.
            if( dr == DialogResult.Cancel ) return;

            mSettings.CustomOperatorName = Dialog.Text;
            panelCustomOperator.SecondaryText = SecondaryCustomOperatorText();
        }

        private void panelTextMainColor_OnClick( object Sender )
        {
            // Color panels follow the custom-operator pattern, but their secondary text comes from
            // SecondaryTextColor, so an empty color shows the default label.
            CHTEditor_TextboxDialog Dialog = new CHTEditor_TextboxDialog(language);
            Dialog.Title = language.TEXT_MAIN_COLOR_MAIN;
            Dialog.LabelText = language.TEXT_COLOR_DESCRIPTION;
            Dialog.SubLabel = language.TEXT_COLOR_TIP;
            Dialog.Text = mSettings.TextMainColor;
            DialogResult dr = Dialog.ShowDialog();

            Dialog.Dispose();
            if( dr == DialogResult.Cancel ) return;

            mSettings.TextMainColor = Dialog.Text;
            panelTextMainColor.SecondaryText = SecondaryTextColor( mSettings.TextMainColor );
        }

        private void panelTextSubColor_OnClick( object Sender )
        {
            // Same flow as the main text color, but for the sub-text color setting and panel.
            CHTEditor_TextboxDialog Dialog = new CHTEditor_TextboxDialog(language);
            Dialog.Title = language.TEXT_SUB_COLOR_MAIN;
            Dialog.LabelText = language.TEXT_COLOR_DESCRIPTION;
            Dialog.SubLabel = language.TEXT_COLOR_TIP;
            Dialog.Text = mSettings.TextSubColor;
            DialogResult dr = Dialog.ShowDialog();

            Dialog.Dispose();
            if( dr == DialogResult.Cancel ) return;

            mSettings.TextSubColor = Dialog.Text;
            panelTextSubColor.SecondaryText = SecondaryTextColor( mSettings.TextSubColor );
        }

        private void panelTaskTodayColor_OnClick( object Sender )
        {
            // Same flow for the color of tasks due today.
            CHTEditor_TextboxDialog Dialog = new CHTEditor_TextboxDialog(language);
            Dialog.Title = language.TASK_TODAY_COLOR_MAIN;
            Dialog.LabelText = language.TEXT_COLOR_DESCRIPTION;
            Dialog.SubLabel = language.TEXT_COLOR_TIP;
            Dialog.Text = mSettings.TaskTodayColor;
            DialogResult dr = Dialog.ShowDialog();

            Dialog.Dispose();
            if( dr == DialogResult.Cancel ) return;

            mSettings.TaskTodayColor = Dialog.Text;
            panelTaskTodayColor.SecondaryText = SecondaryTextColor( mSettings.TaskTodayColor );
        }

        private void panelTaskCompletedColor_OnClick( object Sender )
        {
            // Same flow for the color of completed tasks.
            CHTEditor_TextboxDialog Dialog = new CHTEditor_TextboxDialog(language);
            Dialog.Title = language.TASK_COMPLETED_COLOR_MAIN;
            Dialog.LabelText = language.TEXT_COLOR_DESCRIPTION;
            Dialog.SubLabel = language.TEXT_COLOR_TIP;
            Dialog.Text = mSettings.TaskCompletedColor;
            DialogResult dr = Dialog.ShowDialog();

            Dialog.Dispose();
            if( dr == DialogResult.Cancel ) return;

            mSettings.TaskCompletedColor = Dialog.Text;
            panelTaskCompletedColor.SecondaryText = SecondaryTextColor( mSettings.TaskCompletedColor );
        }

        private void panelTaskDueColor_OnClick( object Sender )
        {
            // Same flow for the overdue task color, which uses the TASK_OVERDUE title and is
            // stored in TaskDueColor.
            CHTEditor_TextboxDialog Dialog = new CHTEditor_TextboxDialog(language);
            Dialog.Title = language.TASK_OVERDUE_COLOR_MAIN;
            Dialog.LabelText = language.TEXT_COLOR_DESCRIPTION;
            Dialog.SubLabel = language.TEXT_COLOR_TIP;
            Dialog.Text = mSettings.TaskDueColor;
            DialogResult dr = Dialog.ShowDialog();

            Dialog.Dispose();
            if( dr == DialogResult.Cancel ) return;

            mSettings.TaskDueColor = Dialog.Text;
            panelTaskDueColor.SecondaryText = SecondaryTextColor( mSettings.TaskDueColor );
        }

        private void radioLockStyle_OnStatusChanged( object Sender , ItemStatus Status )
        {
            // The shortcut radios are disabled before the switch and re-enabled only in the
            // "HDMini" case. Every other style, and a Tag matching no case, leaves them greyed
            // out.
            SlideShortcutsEnabled( false );

            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "Sense" ):
                    // Lock style codes are Sense 0, Windows 1 and HDMini 2.
                    mSettings.LockUnlockMode = 0;
                break;

                case( "Windows" ):
                    mSettings.LockUnlockMode = 1;
                break;

                case( "HDMini" ):
                    mSettings.LockUnlockMode = 2;
                    SlideShortcutsEnabled( true );
                break;
            }
        }

        private void radioLockSliderShortcuts_OnStatusChanged( object Sender , ItemStatus Status )
        {
            // Slider shortcut codes are Hide 0, Show 1 and AutoShow 2.
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "Hide" ):
                    mSettings.LockSliderShortcuts = 0;
                break;

                case( "Show" ):
                    mSettings.LockSliderShortcuts = 1;
                break;

                case( "AutoShow" ):
                    mSettings.LockSliderShortcuts = 2;
                break;
            }
        }

        private void ooLockOnStandby_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.LockOnStandby = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooAnimationOnLock_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.LockAnimationOnLock = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooEnableCHTLock_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.CHTLockEnabled = (Status == ItemStatus.Off) ? 0 : 1;

            // The warning is shown on every change of this toggle, in either direction.
            ShowLockscreenWarning();
            // The flag compares against the stored value instead of just being set to true.
            // Switching the lock on and then off again therefore clears the need for a soft reset.
            mSoftResetRequired = (mSettings.CHTLockEnabled != mOriginalSettings.CHTLockEnabled);
        }

        private void ooEnableLockButton_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.LockShowToggler = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void panelMessaging_OnClick( object Sender )
        {
            // Each application panel handler only forwards its AppType to SelectApplication.
            SelectApplication( AppType.Messaging );
        }
        
        private void panelEmails_OnClick( object Sender )
        {
            SelectApplication( AppType.Email );
        }

        private void ooShowSecondHand_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.ShowSecondHand = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void numericRetractableSliderTimeout_OnValueChanged( object Sender , int Value )
        {
            mSettings.RetractableSliderTimeout = ValueInRange( numericRetractableSliderTimeout , Value );
        }

        private void ooRetractableSlider_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.RetractableSlider = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void panelWeather_OnClick( object Sender )
        {
            SelectApplication( AppType.Weather );
        }
        
        private void panelVoicemail_OnClick( object Sender )
        {
            SelectApplication( AppType.Voicemail );
        }
        
        private void panelTasks_OnClick( object Sender )
        {
            SelectApplication( AppType.Tasks );
        }
        
        private void panelBluetooth_OnClick( object Sender )
        {
            SelectApplication( AppType.Bluetooth );
        }
        
        private void panelDate_OnClick( object Sender )
        {
            SelectApplication( AppType.Date );
        }
        
        private void panelClock_OnClick( object Sender )
        {
            SelectApplication( AppType.Clock );
        }

        private void panelCallHistory_OnClick( object Sender )
        {
            SelectApplication( AppType.CallHistory );
        }
        
        private void panelCalendar_OnClick( object Sender )
        {
            SelectApplication( AppType.Calendar );
        }
        
        private void panelAlarm_OnClick( object Sender )
        {
            SelectApplication( AppType.Alarm );
        }

        private void ooHidePageIndicator_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.HidePageIndicator = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void numericAppointmentRange_OnValueChanged( object Sender , int Value )
        {
            // Stores the appointment range after clamping it to the control's limits.
            mSettings.AppointmentRange = ValueInRange( numericAppointmentRange , Value );
        }
        
        private void radioProgramGrid_OnStatusChanged( object Sender , ItemStatus Status )
        {
            // Quick-link grid codes are "List" 0, "4" 1 and "5" 2.
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "List" ):
                    mSettings.QuickLinksGrid = 0;
                break;

                case( "4" ):
                    mSettings.QuickLinksGrid = 1;
                break;

                case( "5" ):
                    mSettings.QuickLinksGrid = 2;
                break;
            }
        }

        private void radioAppointmentApp_OnStatusChanged( object Sender , ItemStatus Status )
        {
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "Calendar" ):
                    // Appointment-open codes are Calendar 0 and Editor 1.
                    mSettings.OpenAppointment = 0;
                break;

                case( "Editor" ):
                    mSettings.OpenAppointment = 1;
                break;
            }
        }

        private void radioVoicemailView_OnStatusChanged( object Sender , ItemStatus Status )
        {
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                // The voicemail, appointments and call-history view handlers share the same codes:
                // Hide 0, Show 1, Auto 2.
                case( "Hide" ):
                    mSettings.ShowVoicemail = 0;
                break;

                case( "Show" ):
                    mSettings.ShowVoicemail = 1;
                break;

                case( "Auto" ):
                    mSettings.ShowVoicemail = 2;
                break;
            }
        }

        private void radioAppointmentsView_OnStatusChanged( object Sender , ItemStatus Status )
        {
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "Hide" ):
                    mSettings.ShowAppointments = 0;
                break;

                case( "Show" ):
                    mSettings.ShowAppointments = 1;
                break;

                case( "Auto" ):
                    mSettings.ShowAppointments = 2;
                break;
            }
        }

        private void radioCallHistoryView_OnStatusChanged( object Sender , ItemStatus Status )
        {
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "Hide" ):
                    mSettings.ShowCallHistory = 0;
                break;

                case( "Show" ):
                    mSettings.ShowCallHistory = 1;
                break;

                case( "Auto" ):
                    mSettings.ShowCallHistory = 2;
                break;
            }
        }

        private void radioAnimationType_OnStatusChanged( object Sender , ItemStatus Status )
        {
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                // Animation level codes run from None 0 through Simple 1 and Optimized 2 to
                // Original 3.
                case( "None" ):
                    mSettings.AnimationLevel = 0;
                break;

                case( "Simple" ):
                    mSettings.AnimationLevel = 1;
                break;

                case( "Optimized" ):
                    mSettings.AnimationLevel = 2;
                break;

                case( "Original" ):
                    mSettings.AnimationLevel = 3;
                break;
            }
        }

        private void ooQuicklinksHideTextBackground_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.HideShortcutTextBack = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooQuicklinksHideText_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.HideShortcutText = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooQuicklinksHideIconFrames_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.HideIconFrames = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void ooQuicklinksHideEmptyShortcuts_OnStatusChanged( object Sender , ItemStatus Status )
        {
            mSettings.HideEmptyShortcuts = (Status == ItemStatus.Off) ? 0 : 1;
        }

        private void numericDefaultPage_OnValueChanged( object Sender , int Value )
        {
            // Default-page changes arrive from the user and also directly from
            // numericPages_OnValueChanged when the page count drops.
            mSettings.DefaultShortcutPage = ValueInRange( numericDefaultPage , Value );
        }

        private void numericPages_OnValueChanged( object Sender , int Value )
        {
            // The page count is clamped first. The default-page control is then adjusted so that
            // its value and its upper bound stay within the new count.
            int set = ValueInRange( numericPages , Value );
            mSettings.NumShortcutPages = set;

            // When the default page lies beyond the new count, it is pulled down and stored
            // through its own handler. For example, going from 5 pages to 3 with default page 4
            // makes the default 3.
            if( set < numericDefaultPage.Value )
            {
                numericDefaultPage.Value = set;
                numericDefaultPage_OnValueChanged( numericDefaultPage , set );
            }

            // The two checks together leave the default page's Maximum equal to the page count
            // whether the count shrank or grew. The value is lowered before the Maximum, so the
            // value never sits above its own bound.
            if( set < numericDefaultPage.Maximum )
            {
                numericDefaultPage.Maximum = set;
            }
            if( set > numericDefaultPage.Maximum )
            {
                numericDefaultPage.Maximum = set;
            }
        }

        private void radioQuicklinkLayout_OnStatusChanged( object Sender , ItemStatus Status )
        {
            // Larger grids allow fewer pages: 3x3 allows 6, 4x4 allows 5, 5x4 allows 4 and 5x5
            // allows 3. SetMaxPageCount receives the cap right after the layout code is stored.
            switch( (Sender as SensePanelRadioItem).Tag.ToString() )
            {
                case( "3x3" ):
                    mSettings.QuickLinksLayout = 0;
                    SetMaxPageCount(6);
                break;

                case( "4x4" ):
                    mSettings.QuickLinksLayout = 1;
                    SetMaxPageCount(5);
                break;

                case( "5x4" ):
                    mSettings.QuickLinksLayout = 2;
                    SetMaxPageCount(4);
                break;

                case( "5x5" ):
                    mSettings.QuickLinksLayout = 3;
                    SetMaxPageCount(3);
                break;
            }
        }

        private void mnuExit_Click( object sender, System.EventArgs e )
        {
            // Cancel stays in the editor. Answering No throws away both reset flags, so unsaved
            // changes never trigger a reset or a restart. Only Yes saves, and the flags stay as
            // they were.
            if( !CompareSettings( mSettings , mOriginalSettings ) )
            {
                // There are unsaved changes, prompt user
                DialogResult answer = SenseMessageBox.Show( language.CONFIRM_APPLY_CHANGES + "?", language.CONFIRMATION, SenseMessageBoxButtons.YesNoCancel );
                // Cancel returns before the reset and restart checks, so the editor stays open
                // with its state unchanged.
                if( answer == DialogResult.Cancel )
                {
                    return;
                }
                if( answer == DialogResult.Yes )
                {
                    // SaveSettings runs before the flags are read, so any reset or restart happens
                    // after the changes are written.
                    SaveSettings( true );
                }
                else
                {
                    mSoftResetRequired = false;
                    mRestartRequired = false;
                }
            }

            // Check if we need a pocketpc soft reset
            if( mSoftResetRequired )
            {
                // When both flags are set, only the soft-reset branch runs. A client restart
                // happens only when no soft reset is needed.
                ResetPocketPC();
            }
            // Check if we need to restart manila client
            else if( mRestartRequired )
            {
                // Instead of a softreset, we restart the manila client.
                RestartManila();
            }

            // Close mainwindow
            this.Close();
        }

        private void mnuAbout_Click( object sender, System.EventArgs e )
        {
            // The About dialog is modal and is disposed as soon as it closes.
            CHTEditor_About AboutDialog = new CHTEditor_About(language);
            AboutDialog.ShowDialog();
            AboutDialog.Dispose();
        }

        private void mnuRestoreDefaults_Click( object sender, System.EventArgs e )
        {
            // The working copy is replaced with a freshly built CHTSettings, so every field takes
            // its constructor default. mOriginalSettings is untouched, which means the change
            // counts as unsaved until applied.
            mSettings = null;
            mSettings = new CHTSettings();

            // The controls are refreshed from the new defaults. Nothing is written to storage
            // here.
            UpdateScreen();
        }

        /// <summary>
        /// Apply saves the working copy, then calls LoadSettings once SaveSettings has returned.
        /// </summary>
        private void mnuApply_Click( object sender, System.EventArgs e )
        {
            // Save and Apply Changes
            SaveSettings( false );

            // Reflect Changes
            LoadSettings();
        }

        private void mnuMenu_Popup( object sender, System.EventArgs e )
        {
            // Apply is enabled only while there are unsaved changes. Export is enabled only while
            // there are none, so export is never offered with unsaved edits pending.
            bool settingsChanged = !CompareSettings( mSettings , mOriginalSettings );
            mnuApply.Enabled = settingsChanged;
            mnuExportSettings.Enabled = !settingsChanged;

            // A freshly built CHTSettings gives the defaults. Restore Defaults is disabled when
            // the working copy already matches them.
            CHTSettings SenseDefaults = new CHTSettings();
            bool definitelyDefaults = CompareSettings( mSettings, SenseDefaults );
            mnuRestoreDefaults.Enabled = !definitelyDefaults;
        }

        private bool ValidateSettingsFile( string Filename )
        {
            // Only the first line of the file is read, and the reader is closed before the check.
            TextReader tr = new StreamReader( Filename );
            string strLine = tr.ReadLine();
            tr.Close();
            tr.Dispose();

            // A file is valid only if its first line is exactly "[Settings]", with no surrounding
            // whitespace and matching case. An empty file, whose first read is null, is rejected.
            if( strLine == null || strLine != "[Settings]" )
            {
                // Set cursor as default
                Cursor.Current = Cursors.Default;
                // The cursor is reset to the default before the error message, so the message box
                // is not shown under a busy cursor.
                SenseMessageBox.Show( language.INVALID_SETTINGS, language.MENU_IMPORT_SETTINGS );
                return false;
            }

            return true;
        }

        private void mnuRemoveDeadQuickLinks_Click( object sender, System.EventArgs e )
        {
            // index walks the numbered quick-link subkeys starting at 0. numDead counts the
            // entries cleared for the final report.
            int index = 0;
            int numDead = 0;
            while( true )
            {
                // The subkey is opened writable because a dead entry is reset in place.
                RegistryKey RegProgram = Registry.LocalMachine.OpenSubKey(@"Software\HTC\Manila\Home\"+index.ToString(), true);
                // The scan stops at the first missing index, so entries after a gap in the
                // numbering are not visited.
                if( RegProgram == null )
                {
                    // We don't have anymore quicklinks - Done
                    break;
                }

                // We are validating programs only
                if( (int)RegProgram.GetValue( "HomeServiceType" ) != 1 )
                {
                    RegProgram.Close();
                    index++;
                    continue;
                }

                string exePath = RegProgram.GetValue( "ExePath" ).ToString();
                // An entry with an empty ExePath has nothing to verify and is left alone.
                if( exePath == "" )
                {
                    RegProgram.Close();
                    index++;
                    continue;
                }

                // See if file exists
                if( File.Exists( exePath ) )
                {
                    RegProgram.Close();
                    index++;
                    continue;
                }

                // If we're here, then this item is dead, so remove it.
                RegProgram.SetValue( "ContactFavorType" , 0 );
                RegProgram.SetValue( "ContactOid" , "" );
                RegProgram.SetValue( "DispName" , "" );
                RegProgram.SetValue( "ExePath" , "" );
                RegProgram.SetValue( "HomeServiceType" , 0 );
                RegProgram.SetValue( "IconPath" , "" );
                RegProgram.SetValue( "Index" , 0 );
                RegProgram.SetValue( "IsNeedRefresh" , 0 );
                RegProgram.SetValue( "IsReadOnly" , 0 );
                RegProgram.SetValue( "IsSet" , 0 );
                RegProgram.Close();

                // Clearing at least one link marks a restart as required, and mnuExit_Click acts
                // on that flag when the editor closes.
                mRestartRequired = true;
                numDead++;
                index++;
            }

            // The count is shown even when it is zero.
            SenseMessageBox.Show( language.QUICKLINKS_REMOVED + " : " + numDead.ToString(), language.MENU_REMOVE_DEAD_QUICKLINKS );
        }

        private string TrimmedVersionNumber( string Version )
        {
            // We're remmoing the format from "3.0.5.1607"
            // to "3.0.5" so that we can better compare versions
            string[] Builds = Version.Split( '.' );

            // Fewer than four dot-separated parts returns the input unchanged, so "3.0.5" stays
            // "3.0.5".
            if( Builds.Length < 4 )
            {
                return Version;
            }
            else
            {
                // With four or more parts only the first three are kept: "3.0.5.1607" becomes
                // "3.0.5", and anything after the third dot is dropped.
                return string.Format( @"{0}.{1}.{2}" , Builds[0] , Builds[1] , Builds[2] );
            }
        }
    }
}
