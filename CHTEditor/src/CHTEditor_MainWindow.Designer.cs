using System;
using System.IO;
using System.Windows.Forms;
using StedySoft.SenseSDK;

namespace CHTEditor
{
    public partial class CHTEditor_MainWindow : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private MainMenu mainMenu;
        private MenuItem mnuBack;
        private MenuItem mnuMenu;
        private MenuItem mnuApply;
        private MenuItem mnuRestoreDefaults;
        private MenuItem mnuImportSettings;
        private MenuItem mnuExportSettings;
        private MenuItem mnuRemoveDeadQuickLinks;
        private MenuItem mnuAbout;
        private MenuItem mnuExit;

        private SenseListControl listControl;

        // Top level groups
        private SensePanelMoreItem moreQuicklinks;
        private SensePanelMoreItem morePrograms;
        private SensePanelMoreItem moreNotifications;
        private SensePanelMoreItem moreApplications;
        private SensePanelMoreItem moreClockWeather;
        private SensePanelMoreItem moreLockScreen;
        private SensePanelMoreItem moreLevels;
        private SensePanelMoreItem moreTasks;
        private SensePanelMoreItem moreWallpaperText;
        private SensePanelMoreItem moreAnimation;
        private SensePanelMoreItem moreGeneral;

        // Quick links
        private SensePanelRadioItem radioQuicklink3x3;
        private SensePanelRadioItem radioQuicklink4x4;
        private SensePanelRadioItem radioQuicklink5x4;
        private SensePanelRadioItem radioQuicklink5x5;
        private SensePanelNumericItem numericPages;
        private SensePanelNumericItem numericDefaultPage;
        private SensePanelOnOffItem ooQuicklinksHideEmptyShortcuts;
        private SensePanelOnOffItem ooQuicklinksHideIconFrames;
        private SensePanelOnOffItem ooQuicklinksHideText;
        private SensePanelOnOffItem ooQuicklinksHideTextBackground;
        private SensePanelOnOffItem ooHidePageIndicator;

        // Programs
        private SensePanelRadioItem radioProgramGridList;
        private SensePanelRadioItem radioProgramGrid4Cols;
        private SensePanelRadioItem radioProgramGrid5Cols;

        // Notifications
        private SensePanelRadioItem radioCallHistoryHide;
        private SensePanelRadioItem radioCallHistoryShow;
        private SensePanelRadioItem radioCallHistoryAuto;
        private SensePanelRadioItem radioAppointmentsHide;
        private SensePanelRadioItem radioAppointmentsShow;
        private SensePanelRadioItem radioAppointmentsAuto;
        private SensePanelNumericItem numericAppointmentRange;
        private SensePanelRadioItem radioAppointmentAppCalendar;
        private SensePanelRadioItem radioAppointmentAppEditor;
        private SensePanelRadioItem radioVoicemailHide;
        private SensePanelRadioItem radioVoicemailShow;
        private SensePanelRadioItem radioVoicemailAuto;

        // Linked applications
        private SensePanelItem panelAlarm;
        private SensePanelItem panelCalendar;
        private SensePanelItem panelCallHistory;
        private SensePanelItem panelClock;
        private SensePanelItem panelDate;
        private SensePanelItem panelEmail;
        private SensePanelItem panelMessaging;
        private SensePanelItem panelWeather;
        private SensePanelItem panelVoicemail;
        private SensePanelItem panelTasks;
        private SensePanelItem panelBluetooth;

        // Clock & weather
        private SensePanelOnOffItem ooShowSecondHand;
        private SensePanelNumericItem numericAnalogAMPMColor;
        private SensePanelOnOffItem ooClockDisableDoubleFlip;
        private SensePanelOnOffItem ooClockDisableMinuteFlip;
        private SensePanelOnOffItem ooSunRaysEnabled;

        // Lock screen
        private SensePanelRadioItem radioLockStyleSense;
        private SensePanelRadioItem radioLockStyleWindows;
        private SensePanelRadioItem radioLockStyleHDMini;
        private SensePanelRadioItem radioSliderShortcutsHide;
        private SensePanelRadioItem radioSliderShortcutsShow;
        private SensePanelRadioItem radioSliderShortcutsAutoShow;
        private SensePanelOnOffItem ooEnableLockButton;
        private SensePanelOnOffItem ooEnableCHTLock;
        private SensePanelOnOffItem ooLockOnStandby;
        private SensePanelOnOffItem ooAnimationOnLock;

        // Levels
        private SensePanelOnOffItem ooLevelsEditEnabled;
        private SensePanelOnOffItem ooLevelsCircle;
        private SensePanelNumericItem numericLevelsMin;
        private SensePanelNumericItem numericLevelsMax;

        // Tasks
        private SensePanelNumericItem numericTaskDays;
        private SensePanelRadioItem radioTaskSortStart;
        private SensePanelRadioItem radioTaskSortDue;
        private SensePanelOnOffItem ooTaskWithCompleted;
        private SensePanelOnOffItem ooTaskShowBothDates;
        private SensePanelOnOffItem ooTaskLongPressCompleted;
        private SensePanelItem panelTaskTodayColor;
        private SensePanelItem panelTaskDueColor;
        private SensePanelItem panelTaskCompletedColor;

        // Wallpaper & text
        private SensePanelRadioItem radioWallRegular;
        private SensePanelRadioItem radioWallHD;
        private SensePanelRadioItem radioWallHQ;
        private SensePanelItem panelDefaultWallpaperFolder;
        private SensePanelItem panelTextMainColor;
        private SensePanelItem panelTextSubColor;

        // Animation
        private SensePanelRadioItem radioAnimationNone;
        private SensePanelRadioItem radioAnimationSimple;
        private SensePanelRadioItem radioAnimationOptimized;
        private SensePanelRadioItem radioAnimationOriginal;

        // General
        private SensePanelItem panelCustomOperator;
        private SensePanelOnOffItem ooRetractableSlider;
        private SensePanelNumericItem numericRetractableSliderTimeout;
        private SensePanelOnOffItem ooListsScrollEnabled;

        private CHTEditor_Language language;
        private CHTSettings mSettings;
        private CHTSettings mOriginalSettings;
        private bool mSoftResetRequired = false;
        private bool mRestartRequired = false;

        /// <summary>The linked application a panel sets.</summary>
        public enum AppType { Alarm, Calendar, CallHistory, Clock, Date, Email, Messaging, Weather, Voicemail, Tasks, Bluetooth }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.mnuBack = new System.Windows.Forms.MenuItem();
            this.mnuMenu = new System.Windows.Forms.MenuItem();
            this.mnuApply = new System.Windows.Forms.MenuItem();
            this.mnuRestoreDefaults = new System.Windows.Forms.MenuItem();
            this.mnuImportSettings = new System.Windows.Forms.MenuItem();
            this.mnuExportSettings = new System.Windows.Forms.MenuItem();
            this.mnuRemoveDeadQuickLinks = new System.Windows.Forms.MenuItem();
            this.mnuAbout = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.listControl = new StedySoft.SenseSDK.SenseListControl();
            this.moreQuicklinks = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.morePrograms = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreNotifications = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreApplications = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreClockWeather = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreLockScreen = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreLevels = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreTasks = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreWallpaperText = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreAnimation = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.moreGeneral = new StedySoft.SenseSDK.SensePanelMoreItem();
            this.radioQuicklink3x3 = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioQuicklink4x4 = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioQuicklink5x4 = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioQuicklink5x5 = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.numericPages = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.numericDefaultPage = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.ooQuicklinksHideEmptyShortcuts = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooQuicklinksHideIconFrames = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooQuicklinksHideText = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooQuicklinksHideTextBackground = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooHidePageIndicator = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.radioProgramGridList = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioProgramGrid4Cols = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioProgramGrid5Cols = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioCallHistoryHide = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioCallHistoryShow = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioCallHistoryAuto = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioAppointmentsHide = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioAppointmentsShow = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioAppointmentsAuto = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.numericAppointmentRange = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.radioAppointmentAppCalendar = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioAppointmentAppEditor = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioVoicemailHide = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioVoicemailShow = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioVoicemailAuto = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.panelAlarm = new StedySoft.SenseSDK.SensePanelItem();
            this.panelCalendar = new StedySoft.SenseSDK.SensePanelItem();
            this.panelCallHistory = new StedySoft.SenseSDK.SensePanelItem();
            this.panelClock = new StedySoft.SenseSDK.SensePanelItem();
            this.panelDate = new StedySoft.SenseSDK.SensePanelItem();
            this.panelEmail = new StedySoft.SenseSDK.SensePanelItem();
            this.panelMessaging = new StedySoft.SenseSDK.SensePanelItem();
            this.panelWeather = new StedySoft.SenseSDK.SensePanelItem();
            this.panelVoicemail = new StedySoft.SenseSDK.SensePanelItem();
            this.panelTasks = new StedySoft.SenseSDK.SensePanelItem();
            this.panelBluetooth = new StedySoft.SenseSDK.SensePanelItem();
            this.ooShowSecondHand = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.numericAnalogAMPMColor = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.ooClockDisableDoubleFlip = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooClockDisableMinuteFlip = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooSunRaysEnabled = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.radioLockStyleSense = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioLockStyleWindows = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioLockStyleHDMini = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioSliderShortcutsHide = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioSliderShortcutsShow = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioSliderShortcutsAutoShow = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.ooEnableLockButton = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooEnableCHTLock = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooLockOnStandby = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooAnimationOnLock = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooLevelsEditEnabled = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooLevelsCircle = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.numericLevelsMin = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.numericLevelsMax = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.numericTaskDays = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.radioTaskSortStart = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioTaskSortDue = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.ooTaskWithCompleted = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooTaskShowBothDates = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.ooTaskLongPressCompleted = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.panelTaskTodayColor = new StedySoft.SenseSDK.SensePanelItem();
            this.panelTaskDueColor = new StedySoft.SenseSDK.SensePanelItem();
            this.panelTaskCompletedColor = new StedySoft.SenseSDK.SensePanelItem();
            this.radioWallRegular = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioWallHD = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioWallHQ = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.panelDefaultWallpaperFolder = new StedySoft.SenseSDK.SensePanelItem();
            this.panelTextMainColor = new StedySoft.SenseSDK.SensePanelItem();
            this.panelTextSubColor = new StedySoft.SenseSDK.SensePanelItem();
            this.radioAnimationNone = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioAnimationSimple = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioAnimationOptimized = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.radioAnimationOriginal = new StedySoft.SenseSDK.SensePanelRadioItem();
            this.panelCustomOperator = new StedySoft.SenseSDK.SensePanelItem();
            this.ooRetractableSlider = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.numericRetractableSliderTimeout = new StedySoft.SenseSDK.SensePanelNumericItem();
            this.ooListsScrollEnabled = new StedySoft.SenseSDK.SensePanelOnOffItem();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.mnuBack);
            this.mainMenu.MenuItems.Add(this.mnuMenu);
            // 
            // mnuBack (shown only while a group is open)
            // 
            this.mnuBack.Enabled = false;
            this.mnuBack.Text = "";
            this.mnuBack.Click += new System.EventHandler(this.mnuBack_Click);
            // 
            // mnuMenu
            // 
            this.mnuMenu.MenuItems.Add(this.mnuApply);
            this.mnuMenu.MenuItems.Add(this.mnuRestoreDefaults);
            this.mnuMenu.MenuItems.Add(this.mnuImportSettings);
            this.mnuMenu.MenuItems.Add(this.mnuExportSettings);
            this.mnuMenu.MenuItems.Add(this.mnuRemoveDeadQuickLinks);
            this.mnuMenu.MenuItems.Add(this.mnuAbout);
            this.mnuMenu.MenuItems.Add(this.mnuExit);
            this.mnuMenu.Text = language.MENU;
            this.mnuMenu.Popup += new System.EventHandler(this.mnuMenu_Popup);
            this.mnuApply.Text = language.MENU_APPLY;
            this.mnuApply.Click += new System.EventHandler(this.mnuApply_Click);
            this.mnuRestoreDefaults.Text = language.MENU_RESTORE_DEFAULTS;
            this.mnuRestoreDefaults.Click += new System.EventHandler(this.mnuRestoreDefaults_Click);
            this.mnuImportSettings.Text = language.MENU_IMPORT_SETTINGS;
            this.mnuImportSettings.Click += new System.EventHandler(this.mnuImportSettings_Click);
            this.mnuExportSettings.Text = language.MENU_EXPORT_SETTINGS;
            this.mnuExportSettings.Click += new System.EventHandler(this.mnuExportSettings_Click);
            this.mnuRemoveDeadQuickLinks.Text = language.MENU_REMOVE_DEAD_QUICKLINKS;
            this.mnuRemoveDeadQuickLinks.Click += new System.EventHandler(this.mnuRemoveDeadQuickLinks_Click);
            this.mnuAbout.Text = language.MENU_ABOUT;
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            this.mnuExit.Text = language.MENU_EXIT;
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // Quick links
            // 
            this.radioQuicklink3x3.GroupName = "QuicklinkLayout";
            this.radioQuicklink3x3.Tag = "3x3";
            this.radioQuicklink3x3.PrimaryText = "3 x 3 grid";
            this.radioQuicklink3x3.SecondaryText = "Layout with up to 6 pages";
            this.radioQuicklink4x4.GroupName = "QuicklinkLayout";
            this.radioQuicklink4x4.Tag = "4x4";
            this.radioQuicklink4x4.PrimaryText = "4 x 4 grid";
            this.radioQuicklink4x4.SecondaryText = "Layout with up to 5 pages";
            this.radioQuicklink5x4.GroupName = "QuicklinkLayout";
            this.radioQuicklink5x4.Tag = "5x4";
            this.radioQuicklink5x4.PrimaryText = "5 x 4 grid";
            this.radioQuicklink5x4.SecondaryText = "Layout with up to 4 pages";
            this.radioQuicklink5x5.GroupName = "QuicklinkLayout";
            this.radioQuicklink5x5.Tag = "5x5";
            this.radioQuicklink5x5.PrimaryText = "5 x 5 grid";
            this.radioQuicklink5x5.SecondaryText = "Layout with up to 3 pages";
            this.radioQuicklink3x3.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioQuicklinkLayout_OnStatusChanged);
            this.radioQuicklink4x4.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioQuicklinkLayout_OnStatusChanged);
            this.radioQuicklink5x4.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioQuicklinkLayout_OnStatusChanged);
            this.radioQuicklink5x5.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioQuicklinkLayout_OnStatusChanged);
            this.numericPages.PrimaryText = "Number of pages";
            this.numericPages.SecondaryText = "Pages of quick links";
            this.numericPages.Minimum = 1;
            this.numericPages.Maximum = 6;
            this.numericPages.Value = 3;
            this.numericPages.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericPages_OnValueChanged);
            this.numericDefaultPage.PrimaryText = "Default page";
            this.numericDefaultPage.SecondaryText = "Page shown first";
            this.numericDefaultPage.Minimum = 1;
            this.numericDefaultPage.Maximum = 6;
            this.numericDefaultPage.Value = 1;
            this.numericDefaultPage.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericDefaultPage_OnValueChanged);
            this.ooQuicklinksHideEmptyShortcuts.PrimaryText = "Hide empty shortcuts";
            this.ooQuicklinksHideEmptyShortcuts.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooQuicklinksHideEmptyShortcuts_OnStatusChanged);
            this.ooQuicklinksHideIconFrames.PrimaryText = "Hide icon frames";
            this.ooQuicklinksHideIconFrames.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooQuicklinksHideIconFrames_OnStatusChanged);
            this.ooQuicklinksHideText.PrimaryText = "Hide shortcut text";
            this.ooQuicklinksHideText.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooQuicklinksHideText_OnStatusChanged);
            this.ooQuicklinksHideTextBackground.PrimaryText = "Hide text background";
            this.ooQuicklinksHideTextBackground.SecondaryText = "Behind the shortcut text";
            this.ooQuicklinksHideTextBackground.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooQuicklinksHideTextBackground_OnStatusChanged);
            this.ooHidePageIndicator.PrimaryText = "Hide page indicator";
            this.ooHidePageIndicator.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooHidePageIndicator_OnStatusChanged);
            this.moreQuicklinks.PrimaryText = "Quick links";
            this.moreQuicklinks.SecondaryText = "Layout, pages and shortcuts";
            this.moreQuicklinks.Children.Add(this.radioQuicklink3x3);
            this.moreQuicklinks.Children.Add(this.radioQuicklink4x4);
            this.moreQuicklinks.Children.Add(this.radioQuicklink5x4);
            this.moreQuicklinks.Children.Add(this.radioQuicklink5x5);
            this.moreQuicklinks.Children.Add(this.numericPages);
            this.moreQuicklinks.Children.Add(this.numericDefaultPage);
            this.moreQuicklinks.Children.Add(this.ooQuicklinksHideEmptyShortcuts);
            this.moreQuicklinks.Children.Add(this.ooQuicklinksHideIconFrames);
            this.moreQuicklinks.Children.Add(this.ooQuicklinksHideText);
            this.moreQuicklinks.Children.Add(this.ooQuicklinksHideTextBackground);
            this.moreQuicklinks.Children.Add(this.ooHidePageIndicator);
            // 
            // Programs
            // 
            this.radioProgramGridList.GroupName = "ProgramGrid";
            this.radioProgramGridList.Tag = "List";
            this.radioProgramGridList.PrimaryText = "List";
            this.radioProgramGridList.SecondaryText = "Show programs as a list";
            this.radioProgramGrid4Cols.GroupName = "ProgramGrid";
            this.radioProgramGrid4Cols.Tag = "4";
            this.radioProgramGrid4Cols.PrimaryText = "Grid of 4 columns";
            this.radioProgramGrid5Cols.GroupName = "ProgramGrid";
            this.radioProgramGrid5Cols.Tag = "5";
            this.radioProgramGrid5Cols.PrimaryText = "Grid of 5 columns";
            this.radioProgramGridList.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioProgramGrid_OnStatusChanged);
            this.radioProgramGrid4Cols.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioProgramGrid_OnStatusChanged);
            this.radioProgramGrid5Cols.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioProgramGrid_OnStatusChanged);
            this.morePrograms.PrimaryText = "Programs";
            this.morePrograms.SecondaryText = "How the program list is shown";
            this.morePrograms.Children.Add(this.radioProgramGridList);
            this.morePrograms.Children.Add(this.radioProgramGrid4Cols);
            this.morePrograms.Children.Add(this.radioProgramGrid5Cols);
            // 
            // Notifications
            // 
            this.radioCallHistoryHide.GroupName = "CallHistoryView";
            this.radioCallHistoryHide.Tag = "Hide";
            this.radioCallHistoryHide.PrimaryText = "Call history: hide";
            this.radioCallHistoryShow.GroupName = "CallHistoryView";
            this.radioCallHistoryShow.Tag = "Show";
            this.radioCallHistoryShow.PrimaryText = "Call history: show";
            this.radioCallHistoryAuto.GroupName = "CallHistoryView";
            this.radioCallHistoryAuto.Tag = "Auto";
            this.radioCallHistoryAuto.PrimaryText = "Call history: automatic";
            this.radioCallHistoryAuto.SecondaryText = "Shown only when needed";
            this.radioCallHistoryHide.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioCallHistoryView_OnStatusChanged);
            this.radioCallHistoryShow.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioCallHistoryView_OnStatusChanged);
            this.radioCallHistoryAuto.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioCallHistoryView_OnStatusChanged);
            this.radioAppointmentsHide.GroupName = "AppointmentsView";
            this.radioAppointmentsHide.Tag = "Hide";
            this.radioAppointmentsHide.PrimaryText = "Appointments: hide";
            this.radioAppointmentsShow.GroupName = "AppointmentsView";
            this.radioAppointmentsShow.Tag = "Show";
            this.radioAppointmentsShow.PrimaryText = "Appointments: show";
            this.radioAppointmentsAuto.GroupName = "AppointmentsView";
            this.radioAppointmentsAuto.Tag = "Auto";
            this.radioAppointmentsAuto.PrimaryText = "Appointments: automatic";
            this.radioAppointmentsAuto.SecondaryText = "Shown only when needed";
            this.radioAppointmentsHide.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAppointmentsView_OnStatusChanged);
            this.radioAppointmentsShow.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAppointmentsView_OnStatusChanged);
            this.radioAppointmentsAuto.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAppointmentsView_OnStatusChanged);
            this.numericAppointmentRange.PrimaryText = "Appointment range";
            this.numericAppointmentRange.SecondaryText = "Days of appointments shown";
            this.numericAppointmentRange.Minimum = 1;
            this.numericAppointmentRange.Maximum = 30;
            this.numericAppointmentRange.Value = 7;
            this.numericAppointmentRange.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericAppointmentRange_OnValueChanged);
            this.radioAppointmentAppCalendar.GroupName = "AppointmentApp";
            this.radioAppointmentAppCalendar.Tag = "Calendar";
            this.radioAppointmentAppCalendar.PrimaryText = "Open appointments in the calendar";
            this.radioAppointmentAppEditor.GroupName = "AppointmentApp";
            this.radioAppointmentAppEditor.Tag = "Editor";
            this.radioAppointmentAppEditor.PrimaryText = "Open appointments in the editor";
            this.radioAppointmentAppCalendar.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAppointmentApp_OnStatusChanged);
            this.radioAppointmentAppEditor.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAppointmentApp_OnStatusChanged);
            this.radioVoicemailHide.GroupName = "VoicemailView";
            this.radioVoicemailHide.Tag = "Hide";
            this.radioVoicemailHide.PrimaryText = "Voicemail: hide";
            this.radioVoicemailShow.GroupName = "VoicemailView";
            this.radioVoicemailShow.Tag = "Show";
            this.radioVoicemailShow.PrimaryText = "Voicemail: show";
            this.radioVoicemailAuto.GroupName = "VoicemailView";
            this.radioVoicemailAuto.Tag = "Auto";
            this.radioVoicemailAuto.PrimaryText = "Voicemail: automatic";
            this.radioVoicemailAuto.SecondaryText = "Shown only when needed";
            this.radioVoicemailHide.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioVoicemailView_OnStatusChanged);
            this.radioVoicemailShow.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioVoicemailView_OnStatusChanged);
            this.radioVoicemailAuto.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioVoicemailView_OnStatusChanged);
            this.moreNotifications.PrimaryText = "Notifications";
            this.moreNotifications.SecondaryText = "Call history, appointments and voicemail";
            this.moreNotifications.Children.Add(this.radioCallHistoryHide);
            this.moreNotifications.Children.Add(this.radioCallHistoryShow);
            this.moreNotifications.Children.Add(this.radioCallHistoryAuto);
            this.moreNotifications.Children.Add(this.radioAppointmentsHide);
            this.moreNotifications.Children.Add(this.radioAppointmentsShow);
            this.moreNotifications.Children.Add(this.radioAppointmentsAuto);
            this.moreNotifications.Children.Add(this.numericAppointmentRange);
            this.moreNotifications.Children.Add(this.radioAppointmentAppCalendar);
            this.moreNotifications.Children.Add(this.radioAppointmentAppEditor);
            this.moreNotifications.Children.Add(this.radioVoicemailHide);
            this.moreNotifications.Children.Add(this.radioVoicemailShow);
            this.moreNotifications.Children.Add(this.radioVoicemailAuto);
            // 
            // Linked applications (secondary texts are set by UpdateSecondaryApplicationText)
            // 
            this.panelAlarm.PrimaryText = "Alarm";
            this.panelAlarm.OnClick += new SensePanelItem.ClickEventHandler(this.panelAlarm_OnClick);
            this.panelCalendar.PrimaryText = "Calendar";
            this.panelCalendar.OnClick += new SensePanelItem.ClickEventHandler(this.panelCalendar_OnClick);
            this.panelCallHistory.PrimaryText = "Call history";
            this.panelCallHistory.OnClick += new SensePanelItem.ClickEventHandler(this.panelCallHistory_OnClick);
            this.panelClock.PrimaryText = "Clock";
            this.panelClock.OnClick += new SensePanelItem.ClickEventHandler(this.panelClock_OnClick);
            this.panelDate.PrimaryText = "Date";
            this.panelDate.OnClick += new SensePanelItem.ClickEventHandler(this.panelDate_OnClick);
            this.panelEmail.PrimaryText = "Email";
            this.panelEmail.OnClick += new SensePanelItem.ClickEventHandler(this.panelEmails_OnClick);
            this.panelMessaging.PrimaryText = "Messaging";
            this.panelMessaging.OnClick += new SensePanelItem.ClickEventHandler(this.panelMessaging_OnClick);
            this.panelWeather.PrimaryText = "Weather";
            this.panelWeather.OnClick += new SensePanelItem.ClickEventHandler(this.panelWeather_OnClick);
            this.panelVoicemail.PrimaryText = "Voicemail";
            this.panelVoicemail.OnClick += new SensePanelItem.ClickEventHandler(this.panelVoicemail_OnClick);
            this.panelTasks.PrimaryText = "Tasks";
            this.panelTasks.OnClick += new SensePanelItem.ClickEventHandler(this.panelTasks_OnClick);
            this.panelBluetooth.PrimaryText = "Bluetooth";
            this.panelBluetooth.OnClick += new SensePanelItem.ClickEventHandler(this.panelBluetooth_OnClick);
            this.moreApplications.PrimaryText = "Linked applications";
            this.moreApplications.SecondaryText = "Programs opened from the home tab";
            this.moreApplications.Children.Add(this.panelAlarm);
            this.moreApplications.Children.Add(this.panelCalendar);
            this.moreApplications.Children.Add(this.panelCallHistory);
            this.moreApplications.Children.Add(this.panelClock);
            this.moreApplications.Children.Add(this.panelDate);
            this.moreApplications.Children.Add(this.panelEmail);
            this.moreApplications.Children.Add(this.panelMessaging);
            this.moreApplications.Children.Add(this.panelWeather);
            this.moreApplications.Children.Add(this.panelVoicemail);
            this.moreApplications.Children.Add(this.panelTasks);
            this.moreApplications.Children.Add(this.panelBluetooth);
            // 
            // Clock & weather
            // 
            this.ooShowSecondHand.PrimaryText = "Show second hand";
            this.ooShowSecondHand.SecondaryText = "Analog clock";
            this.ooShowSecondHand.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooShowSecondHand_OnStatusChanged);
            this.numericAnalogAMPMColor.PrimaryText = "AM/PM color";
            this.numericAnalogAMPMColor.SecondaryText = "Analog clock AM/PM mark";
            this.numericAnalogAMPMColor.Minimum = 0;
            this.numericAnalogAMPMColor.Maximum = 7;
            this.numericAnalogAMPMColor.Value = 0;
            this.numericAnalogAMPMColor.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericAnalogAMPMColor_OnValueChanged);
            this.ooClockDisableDoubleFlip.PrimaryText = "Disable double flip";
            this.ooClockDisableDoubleFlip.SecondaryText = "Flip clock animation";
            this.ooClockDisableDoubleFlip.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooClockDisableDoubleFlip_OnStatusChanged);
            this.ooClockDisableMinuteFlip.PrimaryText = "Disable minute flip";
            this.ooClockDisableMinuteFlip.SecondaryText = "Flip clock animation";
            this.ooClockDisableMinuteFlip.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooClockDisableMinuteFlip_OnStatusChanged);
            this.ooSunRaysEnabled.PrimaryText = "Sun rays";
            this.ooSunRaysEnabled.SecondaryText = "Weather animation";
            this.ooSunRaysEnabled.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooSunRaysEnabled_OnStatusChanged);
            this.moreClockWeather.PrimaryText = "Clock & weather";
            this.moreClockWeather.Children.Add(this.ooShowSecondHand);
            this.moreClockWeather.Children.Add(this.numericAnalogAMPMColor);
            this.moreClockWeather.Children.Add(this.ooClockDisableDoubleFlip);
            this.moreClockWeather.Children.Add(this.ooClockDisableMinuteFlip);
            this.moreClockWeather.Children.Add(this.ooSunRaysEnabled);
            // 
            // Lock screen
            // 
            this.radioLockStyleSense.GroupName = "LockStyle";
            this.radioLockStyleSense.Tag = "Sense";
            this.radioLockStyleSense.PrimaryText = "Sense style lock";
            this.radioLockStyleWindows.GroupName = "LockStyle";
            this.radioLockStyleWindows.Tag = "Windows";
            this.radioLockStyleWindows.PrimaryText = "Windows style lock";
            this.radioLockStyleHDMini.GroupName = "LockStyle";
            this.radioLockStyleHDMini.Tag = "HDMini";
            this.radioLockStyleHDMini.PrimaryText = "Mini style lock";
            this.radioLockStyleHDMini.SecondaryText = "With slider shortcuts";
            this.radioLockStyleSense.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioLockStyle_OnStatusChanged);
            this.radioLockStyleWindows.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioLockStyle_OnStatusChanged);
            this.radioLockStyleHDMini.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioLockStyle_OnStatusChanged);
            this.radioSliderShortcutsHide.GroupName = "SliderShortcuts";
            this.radioSliderShortcutsHide.Tag = "Hide";
            this.radioSliderShortcutsHide.PrimaryText = "Slider shortcuts: hide";
            this.radioSliderShortcutsHide.SecondaryText = "Mini style lock only";
            this.radioSliderShortcutsShow.GroupName = "SliderShortcuts";
            this.radioSliderShortcutsShow.Tag = "Show";
            this.radioSliderShortcutsShow.PrimaryText = "Slider shortcuts: show";
            this.radioSliderShortcutsShow.SecondaryText = "Mini style lock only";
            this.radioSliderShortcutsAutoShow.GroupName = "SliderShortcuts";
            this.radioSliderShortcutsAutoShow.Tag = "AutoShow";
            this.radioSliderShortcutsAutoShow.PrimaryText = "Slider shortcuts: show automatically";
            this.radioSliderShortcutsAutoShow.SecondaryText = "Mini style lock only";
            this.radioSliderShortcutsHide.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioLockSliderShortcuts_OnStatusChanged);
            this.radioSliderShortcutsShow.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioLockSliderShortcuts_OnStatusChanged);
            this.radioSliderShortcutsAutoShow.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioLockSliderShortcuts_OnStatusChanged);
            this.ooEnableLockButton.PrimaryText = "Show lock button";
            this.ooEnableLockButton.SecondaryText = "Lock toggle on the home tab";
            this.ooEnableLockButton.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooEnableLockButton_OnStatusChanged);
            this.ooEnableCHTLock.PrimaryText = "Enable the home tab lock screen";
            this.ooEnableCHTLock.SecondaryText = "Needs a soft reset";
            this.ooEnableCHTLock.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooEnableCHTLock_OnStatusChanged);
            this.ooLockOnStandby.PrimaryText = "Lock on standby";
            this.ooLockOnStandby.SecondaryText = "Lock when the device sleeps";
            this.ooLockOnStandby.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooLockOnStandby_OnStatusChanged);
            this.ooAnimationOnLock.PrimaryText = "Animation on lock";
            this.ooAnimationOnLock.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooAnimationOnLock_OnStatusChanged);
            this.moreLockScreen.PrimaryText = "Lock screen";
            this.moreLockScreen.SecondaryText = "Lock style and slider shortcuts";
            this.moreLockScreen.Children.Add(this.ooEnableCHTLock);
            this.moreLockScreen.Children.Add(this.radioLockStyleSense);
            this.moreLockScreen.Children.Add(this.radioLockStyleWindows);
            this.moreLockScreen.Children.Add(this.radioLockStyleHDMini);
            this.moreLockScreen.Children.Add(this.radioSliderShortcutsHide);
            this.moreLockScreen.Children.Add(this.radioSliderShortcutsShow);
            this.moreLockScreen.Children.Add(this.radioSliderShortcutsAutoShow);
            this.moreLockScreen.Children.Add(this.ooEnableLockButton);
            this.moreLockScreen.Children.Add(this.ooLockOnStandby);
            this.moreLockScreen.Children.Add(this.ooAnimationOnLock);
            // 
            // Levels
            // 
            this.ooLevelsEditEnabled.PrimaryText = "Edit levels";
            this.ooLevelsEditEnabled.SecondaryText = "Allow changing the levels";
            this.ooLevelsEditEnabled.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooLevelsEditEnabled_OnStatusChanged);
            this.ooLevelsCircle.PrimaryText = "Circular levels";
            this.ooLevelsCircle.SecondaryText = "Wrap from the last level to the first";
            this.ooLevelsCircle.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooLevelsCircle_OnStatusChanged);
            this.numericLevelsMin.PrimaryText = "Lowest level";
            this.numericLevelsMin.Minimum = 0;
            this.numericLevelsMin.Maximum = 3;
            this.numericLevelsMin.Value = 0;
            this.numericLevelsMin.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericLevelsMin_OnValueChanged);
            this.numericLevelsMax.PrimaryText = "Highest level";
            this.numericLevelsMax.Minimum = 0;
            this.numericLevelsMax.Maximum = 3;
            this.numericLevelsMax.Value = 3;
            this.numericLevelsMax.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericLevelsMax_OnValueChanged);
            this.moreLevels.PrimaryText = "Levels";
            this.moreLevels.Children.Add(this.ooLevelsEditEnabled);
            this.moreLevels.Children.Add(this.ooLevelsCircle);
            this.moreLevels.Children.Add(this.numericLevelsMin);
            this.moreLevels.Children.Add(this.numericLevelsMax);
            // 
            // Tasks
            // 
            this.numericTaskDays.PrimaryText = "Days of tasks";
            this.numericTaskDays.SecondaryText = "Tasks due within this many days";
            this.numericTaskDays.Minimum = 1;
            this.numericTaskDays.Maximum = 30;
            this.numericTaskDays.Value = 7;
            this.numericTaskDays.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericTaskDays_OnValueChanged);
            this.radioTaskSortStart.GroupName = "TaskSort";
            this.radioTaskSortStart.Tag = "Start";
            this.radioTaskSortStart.PrimaryText = "Sort by start date";
            this.radioTaskSortDue.GroupName = "TaskSort";
            this.radioTaskSortDue.Tag = "Due";
            this.radioTaskSortDue.PrimaryText = "Sort by due date";
            this.radioTaskSortStart.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioTaskSort_OnStatusChanged);
            this.radioTaskSortDue.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioTaskSort_OnStatusChanged);
            this.ooTaskWithCompleted.PrimaryText = "Show completed tasks";
            this.ooTaskWithCompleted.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooTaskWithCompleted_OnStatusChanged);
            this.ooTaskShowBothDates.PrimaryText = "Show both dates";
            this.ooTaskShowBothDates.SecondaryText = "Start and due date";
            this.ooTaskShowBothDates.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooTaskShowBothDates_OnStatusChanged);
            this.ooTaskLongPressCompleted.PrimaryText = "Complete with a long press";
            this.ooTaskLongPressCompleted.SecondaryText = "Long press marks a task completed";
            this.ooTaskLongPressCompleted.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooTaskLongPressCompleted_OnStatusChanged);
            this.panelTaskTodayColor.PrimaryText = language.TASK_TODAY_COLOR_MAIN;
            this.panelTaskTodayColor.OnClick += new SensePanelItem.ClickEventHandler(this.panelTaskTodayColor_OnClick);
            this.panelTaskDueColor.PrimaryText = language.TASK_OVERDUE_COLOR_MAIN;
            this.panelTaskDueColor.OnClick += new SensePanelItem.ClickEventHandler(this.panelTaskDueColor_OnClick);
            this.panelTaskCompletedColor.PrimaryText = language.TASK_COMPLETED_COLOR_MAIN;
            this.panelTaskCompletedColor.OnClick += new SensePanelItem.ClickEventHandler(this.panelTaskCompletedColor_OnClick);
            this.moreTasks.PrimaryText = "Tasks";
            this.moreTasks.SecondaryText = "Range, sorting and colors";
            this.moreTasks.Children.Add(this.numericTaskDays);
            this.moreTasks.Children.Add(this.radioTaskSortStart);
            this.moreTasks.Children.Add(this.radioTaskSortDue);
            this.moreTasks.Children.Add(this.ooTaskWithCompleted);
            this.moreTasks.Children.Add(this.ooTaskShowBothDates);
            this.moreTasks.Children.Add(this.ooTaskLongPressCompleted);
            this.moreTasks.Children.Add(this.panelTaskTodayColor);
            this.moreTasks.Children.Add(this.panelTaskDueColor);
            this.moreTasks.Children.Add(this.panelTaskCompletedColor);
            // 
            // Wallpaper & text
            // 
            this.radioWallRegular.GroupName = "WallMode";
            this.radioWallRegular.Tag = "Regular";
            this.radioWallRegular.PrimaryText = "Regular wallpaper";
            this.radioWallHD.GroupName = "WallMode";
            this.radioWallHD.Tag = "HDWall";
            this.radioWallHD.PrimaryText = "HD wallpaper";
            this.radioWallHQ.GroupName = "WallMode";
            this.radioWallHQ.Tag = "HQWall";
            this.radioWallHQ.PrimaryText = "HQ wallpaper";
            this.radioWallRegular.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioWall_OnStatusChanged);
            this.radioWallHD.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioWall_OnStatusChanged);
            this.radioWallHQ.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioWall_OnStatusChanged);
            this.panelDefaultWallpaperFolder.PrimaryText = "Default wallpaper folder";
            this.panelDefaultWallpaperFolder.OnClick += new SensePanelItem.ClickEventHandler(this.panelDefaultWallpaperFolder_OnClick);
            this.panelTextMainColor.PrimaryText = language.TEXT_MAIN_COLOR_MAIN;
            this.panelTextMainColor.OnClick += new SensePanelItem.ClickEventHandler(this.panelTextMainColor_OnClick);
            this.panelTextSubColor.PrimaryText = language.TEXT_SUB_COLOR_MAIN;
            this.panelTextSubColor.OnClick += new SensePanelItem.ClickEventHandler(this.panelTextSubColor_OnClick);
            this.moreWallpaperText.PrimaryText = "Wallpaper & text";
            this.moreWallpaperText.SecondaryText = "Wallpaper mode, folder and text colors";
            this.moreWallpaperText.Children.Add(this.radioWallRegular);
            this.moreWallpaperText.Children.Add(this.radioWallHD);
            this.moreWallpaperText.Children.Add(this.radioWallHQ);
            this.moreWallpaperText.Children.Add(this.panelDefaultWallpaperFolder);
            this.moreWallpaperText.Children.Add(this.panelTextMainColor);
            this.moreWallpaperText.Children.Add(this.panelTextSubColor);
            // 
            // Animation
            // 
            this.radioAnimationNone.GroupName = "AnimationType";
            this.radioAnimationNone.Tag = "None";
            this.radioAnimationNone.PrimaryText = "No animation";
            this.radioAnimationSimple.GroupName = "AnimationType";
            this.radioAnimationSimple.Tag = "Simple";
            this.radioAnimationSimple.PrimaryText = "Simple animation";
            this.radioAnimationOptimized.GroupName = "AnimationType";
            this.radioAnimationOptimized.Tag = "Optimized";
            this.radioAnimationOptimized.PrimaryText = "Optimized animation";
            this.radioAnimationOriginal.GroupName = "AnimationType";
            this.radioAnimationOriginal.Tag = "Original";
            this.radioAnimationOriginal.PrimaryText = "Original animation";
            this.radioAnimationNone.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAnimationType_OnStatusChanged);
            this.radioAnimationSimple.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAnimationType_OnStatusChanged);
            this.radioAnimationOptimized.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAnimationType_OnStatusChanged);
            this.radioAnimationOriginal.OnStatusChanged += new SensePanelRadioItem.StatusEventHandler(this.radioAnimationType_OnStatusChanged);
            this.moreAnimation.PrimaryText = "Animation";
            this.moreAnimation.SecondaryText = "Level of the home tab animations";
            this.moreAnimation.Children.Add(this.radioAnimationNone);
            this.moreAnimation.Children.Add(this.radioAnimationSimple);
            this.moreAnimation.Children.Add(this.radioAnimationOptimized);
            this.moreAnimation.Children.Add(this.radioAnimationOriginal);
            // 
            // General
            // 
            this.panelCustomOperator.PrimaryText = language.CUSTOM_OPERATOR_MAIN;
            this.panelCustomOperator.OnClick += new SensePanelItem.ClickEventHandler(this.panelCustomOperator_OnClick);
            this.ooRetractableSlider.PrimaryText = "Retractable tab slider";
            this.ooRetractableSlider.SecondaryText = "Hide the tabs when not in use";
            this.ooRetractableSlider.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooRetractableSlider_OnStatusChanged);
            this.numericRetractableSliderTimeout.PrimaryText = "Slider timeout";
            this.numericRetractableSliderTimeout.SecondaryText = "Seconds before the tabs hide";
            this.numericRetractableSliderTimeout.Minimum = 1;
            this.numericRetractableSliderTimeout.Maximum = 10;
            this.numericRetractableSliderTimeout.Value = 3;
            this.numericRetractableSliderTimeout.OnValueChanged += new SensePanelNumericItem.ValueChangedEventHandler(this.numericRetractableSliderTimeout_OnValueChanged);
            this.ooListsScrollEnabled.PrimaryText = "Scrolling lists";
            this.ooListsScrollEnabled.SecondaryText = "Let long lists scroll";
            this.ooListsScrollEnabled.OnStatusChanged += new SensePanelOnOffItem.StatusEventHandler(this.ooListsScrollEnabled_OnStatusChanged);
            this.moreGeneral.PrimaryText = "General";
            this.moreGeneral.SecondaryText = "Operator name, tab slider and lists";
            this.moreGeneral.Children.Add(this.panelCustomOperator);
            this.moreGeneral.Children.Add(this.ooRetractableSlider);
            this.moreGeneral.Children.Add(this.numericRetractableSliderTimeout);
            this.moreGeneral.Children.Add(this.ooListsScrollEnabled);
            // 
            // listControl
            // 
            this.listControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listControl.Velocity = 0.95F;
            this.listControl.Name = "listControl";
            this.listControl.OnShowItemChildren += new SenseListControl.ItemEventHandler(this.listControl_OnShowItemChildren);
            this.listControl.OnHideItemChildren += new SenseListControl.ItemEventHandler(this.listControl_OnHideItemChildren);
            this.listControl.BeginUpdate();
            this.listControl.AddItem(this.moreQuicklinks);
            this.listControl.AddItem(this.morePrograms);
            this.listControl.AddItem(this.moreNotifications);
            this.listControl.AddItem(this.moreApplications);
            this.listControl.AddItem(this.moreClockWeather);
            this.listControl.AddItem(this.moreLockScreen);
            this.listControl.AddItem(this.moreLevels);
            this.listControl.AddItem(this.moreTasks);
            this.listControl.AddItem(this.moreWallpaperText);
            this.listControl.AddItem(this.moreAnimation);
            this.listControl.AddItem(this.moreGeneral);
            this.listControl.EndUpdate();
            // 
            // CHTEditor_MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 748);
            this.Controls.Add(this.listControl);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu;
            this.Name = "CHTEditor_MainWindow";
            this.Text = "CHT Editor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        #endregion

        public CHTEditor_MainWindow()
        {
            language = new CHTEditor_Language();
            InitializeComponent();

            LoadSettings();
            UpdateScreen();
            panelCustomOperator.SecondaryText = SecondaryCustomOperatorText();

            RunStartupProcess();
        }

        /// <summary>
        /// Caps the page count for the chosen layout. A count above the cap is brought down
        /// through numericPages_OnValueChanged, which also pulls the default page down.
        /// </summary>
        private void SetMaxPageCount(int MaxPages)
        {
            numericPages.Maximum = MaxPages;
            if (numericPages.Value > MaxPages)
            {
                numericPages_OnValueChanged(numericPages, MaxPages);
            }
        }

        /// <summary>
        /// Lets the user pick a program or shortcut and stores its path, in the device's backslash
        /// form, as the linked application of the given type. Cancel changes nothing.
        /// </summary>
        private void SelectApplication(AppType Type)
        {
            string path;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = language.SELECT_APPLICATION;
                dialog.Filter = "Programs (*.exe)|*.exe|Shortcuts (*.lnk)|*.lnk";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                path = dialog.FileName;
            }

            // A shortcut's first line reads NN#"path", the form ExportSettings writes.
            if (path.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase))
            {
                string line = File.ReadAllLines(path)[0];
                path = line.Substring(line.IndexOf('#') + 1).Trim('"', ' ');
            }

            path = path.Replace('/', '\\');
            switch (Type)
            {
                case AppType.Alarm: mSettings.AlarmApplication = path; break;
                case AppType.Calendar: mSettings.CalendarApplication = path; break;
                case AppType.CallHistory: mSettings.CallHistoryApplication = path; break;
                case AppType.Clock: mSettings.ClockApplication = path; break;
                case AppType.Date: mSettings.DateApplication = path; break;
                case AppType.Email: mSettings.EmailApplication = path; break;
                case AppType.Messaging: mSettings.MessagesApplication = path; break;
                case AppType.Weather: mSettings.WeatherApplication = path; break;
                case AppType.Voicemail: mSettings.VoicemailApplication = path; break;
                case AppType.Tasks: mSettings.TasksApplication = path; break;
                case AppType.Bluetooth: mSettings.BluetoothApplication = path; break;
            }

            UpdateSecondaryApplicationText();
        }
    }
}
