namespace CHTEditor
{
	/// <summary>
	/// The home tab's settings as the editor keeps them. A fresh instance holds the home tab's
	/// default values, which Restore defaults and the import fallback use.
	/// </summary>
	public class CHTSettings
	{
		// Read from the registry only; never saved, exported or compared.
		public string HomeVersion = "";

		// Quick links
		public int QuickLinksLayout = 0;
		public int QuickLinksGrid = 1;
		public int DefaultShortcutPage = 1;
		public int NumShortcutPages = 3;
		public int HideEmptyShortcuts = 0;
		public int HideIconFrames = 0;
		public int HideShortcutText = 0;
		public int HideShortcutTextBack = 0;

		// Home screen
		public int AnimationLevel = 3;
		public int HidePageIndicator = 0;
		public int RetractableSlider = 0;
		public int RetractableSliderTimeout = 3;
		public int ShowSecondHand = 1;
		public int SunRaysEnabled = 1;
		public int AnalogAMPMColor = 0;
		public int ClockDisableDoubleFlip = 0;
		public int ClockDisableMinuteFlip = 0;
		public int ListsScrollEnabled = 1;
		public string CustomOperatorName = "";

		// Appointments, calls and voicemail
		public int AppointmentRange = 7;
		public int OpenAppointment = 0;
		public int ShowAppointments = 2;
		public int ShowCallHistory = 2;
		public int ShowVoicemail = 2;

		// Lock screen
		public int LockUnlockMode = 0;
		public int LockShowToggler = 1;
		public int CHTLockEnabled = 0;
		public int LockOnStandby = 0;
		public int LockAnimationOnLock = 1;
		public int LockSliderShortcuts = 0;

		// Levels
		public int LevelsEditEnabled = 0;
		public int LevelsCircle = 0;
		public int LevelsMin = 0;
		public int LevelsMax = 3;

		// Tasks
		public int TaskDays = 7;
		public int TaskSort = 0;
		public int TaskWithCompleted = 0;
		public int TaskShowBothDates = 0;
		public int TaskLongPressCompleted = 0;

		// Wallpapers
		public int WallMode = 0;
		public int WallHomeState = 0;
		public string WallHomePortrait = "";
		public string WallHomeWidePortrait = "";
		public string WallHomeLandscape = "";
		public string WallLockscreen = "";
		public string WallAllPortrait = "";
		public string WallAllLandscape = "";
		public string DefaultWallpaperFolder = "\\My Documents\\My Pictures";

		// Colours; empty means the home tab's own colour
		public string TextMainColor = "";
		public string TextSubColor = "";
		public string TaskTodayColor = "";
		public string TaskCompletedColor = "";
		public string TaskDueColor = "";

		// Linked programs; empty means the home tab's own choice
		public string AlarmApplication = "";
		public string CalendarApplication = "";
		public string CallHistoryApplication = "";
		public string ClockApplication = "";
		public string DateApplication = "";
		public string EmailApplication = "";
		public string MessagesApplication = "";
		public string WeatherApplication = "";
		public string VoicemailApplication = "";
		public string TasksApplication = "";
		public string BluetoothApplication = "";
	}
}
