/*
 * Holds the editor's texts as public string fields that start out in English. The constructor
 * reads language.txt and overwrites matching fields by reflection. The main window creates this
 * object before InitializeComponent, which reads MENU and the other menu texts, panel titles and
 * colour labels straight from these fields. Texts are read once, so a changed language file takes
 * effect only when a new instance is built.
 */
using System.IO;
using System.Reflection;
using System.Text;

namespace CHTEditor
{
	/// <summary>
	/// The editor's texts. Each field holds the English text, which a KEY=text line of
	/// language.txt in the application folder replaces.
	/// </summary>
	public class CHTEditor_Language
	{
		// Translation credit shown on the About screen; empty for English
		public string TRANSLATION_TEXT = "";

		// Menus and buttons
		public string OK = "OK";
		public string CANCEL = "Cancel";
		public string BACK = "Back";
		/// <summary>
		/// MENU and the MENU_* fields below label the main menu and its entries when
		/// InitializeComponent builds it.
		/// </summary>
		public string MENU = "Menu";
		public string MENU_APPLY = "Apply";
		public string MENU_RESTORE_DEFAULTS = "Restore defaults";
		public string MENU_IMPORT_SETTINGS = "Import settings";
		public string MENU_EXPORT_SETTINGS = "Export settings";
		public string MENU_REMOVE_DEAD_QUICKLINKS = "Remove dead quick links";
		public string MENU_ABOUT = "About";
		public string MENU_EXIT = "Exit";

		// General
		public string DEFAULT = "Default";
		public string CLICK_TO_CHANGE = "Click to change";
		public string CONFIRMATION = "Confirmation";
		public string CONFIRM_APPLY_CHANGES = "Apply the changes";
		public string QUICKLINKS_REMOVED = "Dead quick links removed";
		public string VERSION_ERROR = "The home tab is not installed, or its version is not the one this editor is made for.";
		public string VERSION_ERROR_TITLE = "Version error";
		/// <summary>
		/// Title of the file dialog that SelectApplication opens for each linked application panel.
		/// </summary>
		public string SELECT_APPLICATION = "Select application";

		// Import and export
		public string QUESTION_IMPORT_OVERWRITE = "Overwrite the current settings";
		public string IMPORT_COMPLETE = "The settings were imported.";
		public string IMPORT_PROBLEM = "The settings could not be imported.";
		public string EXPORT_COMPLETE = "The settings were exported.";
		public string EXPORT_PROBLEM = "The settings could not be exported.";
		public string INVALID_SETTINGS = "This is not a valid settings file.";

		// File and folder browser
		public string FOLDER_BROWSER = "Select folder";
		public string FILE_EXPLORER_CURRENT_PATH = "Current path";
		public string FILE_EXPLORER_ENTER_FILENAME = "Enter a file name:";
		public string FILE_EXPLORER_CREATE_SHORTCUT = "Create a shortcut";
		public string FILE_EXPLORER_CONFIRM_OVERWRITE = "Overwrite this file";
		public string FILE_EXPLORER_CONFIRM_CREATE_SHORTCUT = "Create a shortcut to this file";

		// Language selection
		public string CHOOSE_LANGUAGE = "Choose language";
		public string AUTO_DOWNLOAD_MAIN = "Download language automatically";
		public string AUTO_DOWNLOAD_SECONDARY = "Fetch the newest language file on every start";
		public string AUTO_DOWNLOAD_CONFIRM = "Fetch the newest language file from the internet on every start";
		public string AUTO_DOWNLOAD_CONFIRM_TITLE = "Automatic download";
		public string LANGUAGE_SERVER_ERROR = "The language server could not be reached.";
		public string LANGUAGE_SERVER_ERROR_TITLE = "Language server";
		public string LANGUAGE_DOWNLOAD_ERROR = "The language file could not be downloaded";
		public string LANGUAGE_DOWNLOAD_ERROR_TITLE = "Language file";

		// Custom operator name
		public string CUSTOM_OPERATOR_MAIN = "Custom operator name";
		public string CUSTOM_OPERATOR_SECONDARY = "Name";
		public string CUSTOM_OPERATOR_DESCRIPTION = "Enter the name to show instead of the operator's:";
		public string CUSTOM_OPERATOR_TIP = "Leave it empty to show the operator's own name.";

		// Colours
		public string TEXT_MAIN_COLOR_MAIN = "Main text colour";
		public string TEXT_SUB_COLOR_MAIN = "Sub text colour";
		public string TASK_TODAY_COLOR_MAIN = "Tasks due today colour";
		public string TASK_COMPLETED_COLOR_MAIN = "Completed tasks colour";
		/// <summary>
		/// Labels panelTaskDueColor, so a translation of this key changes that panel's title, not a
		/// panel named after overdue tasks.
		/// </summary>
		public string TASK_OVERDUE_COLOR_MAIN = "Overdue tasks colour";
		public string TEXT_COLOR_DESCRIPTION = "Enter the colour as a hex value, for example FFFFFF for white:";
		public string TEXT_COLOR_TIP = "Leave it empty to use the default colour.";

		// Lock screen
		public string LOCKSCREEN_PIN_WARNING_TEXT = "The CHT lock change takes effect after a soft reset, which is done when you exit the editor.";
		public string LOCKSCREEN_PIN_WARNING_CAPTION = "CHT lock";

		// Linked programs, shown while none is chosen
		public string APPLICATION_ALARM_SECONDARY = "Click to choose the alarm program";
		public string APPLICATION_CALENDAR_SECONDARY = "Click to choose the calendar program";
		public string APPLICATION_CALL_HISTORY_SECONDARY = "Click to choose the call history program";
		public string APPLICATION_CLOCK_SECONDARY = "Click to choose the clock program";
		public string APPLICATION_DATE_SECONDARY = "Click to choose the date program";
		public string APPLICATION_EMAIL_SECONDARY = "Click to choose the email program";
		public string APPLICATION_MESSAGING_SECONDARY = "Click to choose the messaging program";
		public string APPLICATION_WEATHER_SECONDARY = "Click to choose the weather program";
		public string APPLICATION_VOICEMAIL_SECONDARY = "Click to choose the voicemail program";
		public string APPLICATION_TASKS_SECONDARY = "Click to choose the tasks program";
		public string APPLICATION_BLUETOOTH_SECONDARY = "Click to choose the Bluetooth program";

		/// <summary>
		/// Runs while the main window is being constructed, before any control reads a text. Fields
		/// no line overrides keep their English values.
		/// </summary>
		public CHTEditor_Language()
		{
			// Plain concatenation inserts no separator, so ApplicationFolder must already end with
			// one for the file to be found.
			string file = CHTEditor_MainWindow.ApplicationFolder + "language.txt";
			if (!File.Exists(file))
			{
				// A missing file is not an error; every text stays in English.
				return;
			}

			// ReadLine drops the line end, "\r\n" as well as "\n"; the rest of the text is kept as is.
			using (StreamReader reader = new StreamReader(file, Encoding.UTF8))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// Only the first '=' splits the line, so a text may contain '=' itself:
					// "OK=A=B" sets OK to "A=B".
					int idx = line.IndexOf('=');
					if (idx == -1)
					{
						// Lines without '=', such as blank lines, are ignored.
						continue;
					}

					// Lines whose key names no text of this class are skipped.
					FieldInfo field = typeof(CHTEditor_Language).GetField(line.Substring(0, idx));
					// GetField(string) matches public fields by exact, case-sensitive name, and
					// the key is not trimmed. "ok=Yes" and "OK =Yes" both find nothing.
					if (field == null)
					{
						continue;
					}

					// The value is stored untrimmed and unescaped, so "OK=" sets OK to an empty
					// string. Every field is a string, so this assignment cannot fail on type. A
					// key that appears twice takes its last value, because each matching line
					// overwrites the field.
					field.SetValue(this, line.Substring(idx + 1));
				}
			}
		}
	}
}
