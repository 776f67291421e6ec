/*
 * Tests the editor's exit handling, the lock switch, the About credits, language files and the
 * separate restart helper. Several tests start real processes (the home screen under mono, the
 * restart helper, the editor), so Dispose ends any that are still running, by name. The exit tests
 * check each answer: Yes saves and restarts the home screen, Cancel keeps the window open, and No
 * closes without saving. Language tests write the language file before building new language,
 * About or window objects, so each new object picks up the texts written before it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Xunit;

namespace CHTEditor.Tests
{
    /// <summary>Exit, the CHT lock, About, the languages and CHTRestart.</summary>
    public class ProgramTests : EditorTest
    {
        public override void Dispose()
        {
            base.Dispose();
            KillAll("manila.exe");
            KillAll("CHTRestart.exe");
            KillAll("CHTEditor.exe");
        }

        private static Process StartManila()
        {
            // The home screen program runs under mono from the build folder, where manila.exe
            // lies.
            ProcessStartInfo info = new ProcessStartInfo("mono", "manila.exe");
            info.UseShellExecute = false;
            info.WorkingDirectory = Folder;
            Process manila = Process.Start(info);
            // The one-second wait gives the program time to create its registry values before the
            // editor reads them.
            System.Threading.Thread.Sleep(1000);
            return manila;
        }

        [Fact]
        public void Exit_SavesWhenAsked_ThenRestartsTheHomeScreen_CancelStays_NoKeepsEverything()
        {
            Process manila = StartManila();
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            // Turning the second hand off is a change, so Exit asks whether to save.
            Click(Get<SensePanelOnOffItem>(window, "ooShowSecondHand"));
            Answering(() => Pick(window, "mnuExit"), Button("Yes"));
            Assert.Equal(0, GetHome("Pebble.ShowSecondHand"));
            Assert.True(window.IsDisposed);
            // Saving on exit ends the running home screen and starts a new one; its Id is kept to
            // show that a later exit without saving leaves that process alone.
            Assert.True(manila.HasExited);
            int restarted = Running("manila.exe").Single().Id;

            window = new CHTEditor_MainWindow();
            Click(Get<SensePanelOnOffItem>(window, "ooShowSecondHand"));
            Answering(() => Pick(window, "mnuExit"), Button("Cancel"));
            Assert.False(window.IsDisposed);
            // The new window loaded 0 from the registry and the click turned it to 1; Cancel keeps
            // that unsaved value, and No then leaves the registry at 0.
            Assert.Equal(1, Settings(window).ShowSecondHand);
            Answering(() => Pick(window, "mnuExit"), Button("No"));
            Assert.Equal(0, GetHome("Pebble.ShowSecondHand"));
            Assert.Equal(restarted, Running("manila.exe").Single().Id);
        }

        [Fact]
        public void ChtLockSwitch_Warns_AndExitSoftResetsInsteadOfRestarting()
        {
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            SensePanelOnOffItem chtLock = Get<SensePanelOnOffItem>(window, "ooEnableCHTLock");
            // Turning the lock on shows a PIN warning and marks a soft reset as needed; turning it
            // off clears the flag, and the third click turns it on again so Exit must save it.
            List<string> seen = Answering(() => Click(chtLock), Button("OK"));
            Assert.Contains(new CHTEditor_Language().LOCKSCREEN_PIN_WARNING_TEXT, seen.Single());
            Assert.True(Get<bool>(window, "mSoftResetRequired"));
            Answering(() => Click(chtLock), Button("OK"));
            Assert.False(Get<bool>(window, "mSoftResetRequired"));
            Answering(() => Click(chtLock), Button("OK"));

            Answering(() => Pick(window, "mnuExit"), Button("Yes"));
            Assert.Equal(1, GetHome("Pebble.Lock.Enabled"));
            Assert.True(window.IsDisposed);
            // With a soft reset pending, Exit does not restart the home screen, so none is
            // running.
            Assert.Empty(Running("manila.exe"));
        }

        [Fact]
        public void About_ScrollsTheCredits_WithTheTranslatorOnlyWhenTranslated()
        {
            // Without a language file the translator line is absent, so index 3 is the thanks
            // heading.
            List<string> english = Get<List<string>>(new CHTEditor_About(new CHTEditor_Language()), "about");
            Assert.Equal("Much thanks to...", english[3]);

            File.WriteAllLines(LanguageFile, new string[] { "TRANSLATION_TEXT=German translation by Hans Beispiel and friends" });
            CHTEditor_About about = new CHTEditor_About(new CHTEditor_Language());
            List<string> credits = Get<List<string>>(about, "about");
            // The translator text is wrapped at 30 characters, counting the bullet and its space,
            // and continuation lines get three spaces. Here "• German translation by Hans" is 28
            // characters and the next word would make 37, so the break falls before it.
            Assert.Equal("• German translation by Hans", credits[3]);
            Assert.Equal("   Beispiel and friends", credits[4]);
            File.WriteAllLines(LanguageFile, new string[] { "TRANSLATION_TEXT=Uebersetzung:Hans-Beispiel-Mustermann" });
            List<string> unbroken = Get<List<string>>(new CHTEditor_About(new CHTEditor_Language()), "about");
            // With no space to break at, the text is cut at exactly 30 characters: the 2 of the
            // bullet and its space plus 28 letters.
            Assert.Equal("• Uebersetzung:Hans-Beispiel-M", unbroken[3]);
            Assert.Equal("   ustermann", unbroken[4]);
            // Clicking the dialog's second menu item is expected to scroll the credits, so scrollY
            // rises above 0.
            Answering(() => about.ShowDialog(), f => f.Menu.MenuItems[1].PerformClick());
            Assert.True(Get<int>(about, "scrollY") > 0);
        }

        [Fact]
        public void LanguageFile_ReplacesTheMatchingTexts()
        {
            Assert.Equal("", new CHTEditor_Language().TRANSLATION_TEXT);
            // Lines are split at the first equals sign, so the exit text keeps its later one; an
            // unknown key and a line without an equals sign change nothing.
            File.WriteAllLines(LanguageFile, new string[] { "OK=Jawohl", "NO_SUCH_KEY=x", "no text here", "MENU_EXIT=Ende = Schluss" });
            CHTEditor_Language language = new CHTEditor_Language();
            Assert.Equal("Jawohl", language.OK);
            // Texts missing from the file keep their English values.
            Assert.Equal("Cancel", language.CANCEL);
            Assert.Equal("Ende = Schluss", Get<MenuItem>(new CHTEditor_MainWindow(), "mnuExit").Text);
        }

        [Fact]
        public void FirstStart_AsksForALanguage_CancelRecordsEnglish()
        {
            // Removing the stored language makes the editor treat this as a first start and show
            // the language picker.
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila").DeleteValue("CHTE.Language");
            CHTEditor_MainWindow window = null;
            // The picker's left menu item cancels; english is still recorded, no language file is
            // written and no restart happens.
            Answering(() => window = new CHTEditor_MainWindow(), f => f.Menu.MenuItems[0].PerformClick());
            Assert.Equal("english", GetHome("CHTE.Language"));
            Assert.False(window.IsDisposed);
            Assert.False(File.Exists(LanguageFile));
            Assert.Empty(Running("CHTRestart.exe"));
        }

        [Fact]
        public void FirstStart_ChoosingALanguage_WritesItAndRestartsThroughCHTRestart()
        {
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila").DeleteValue("CHTE.Language");
            CHTEditor_MainWindow window = null;
            List<string> seen = Answering(() => window = new CHTEditor_MainWindow(), f =>
            {
                // Choosing a language writes that language's file and restarts the editor: the
                // window closes, and the restart helper gets this process's Id as its last
                // argument, read from the NUL-separated /proc command line.
                Click(Controls(f).OfType<SensePanelRadioItem>().First(i => i.PrimaryText == "Deutsch"));
                f.Menu.MenuItems[1].PerformClick();
            });
            Assert.Equal("deutsch", GetHome("CHTE.Language"));
            Assert.Contains("TRANSLATION_TEXT=German translation by Hans Beispiel", File.ReadAllLines(LanguageFile));
            Assert.True(window.IsDisposed);
            Process restart = Running("CHTRestart.exe").Single();
            Assert.EndsWith("\0" + Process.GetCurrentProcess().Id + "\0", File.ReadAllText("/proc/" + restart.Id + "/cmdline"));
        }

        [Fact]
        public void AutoDownload_PicksUpAChangedLanguageFile_AndRestartsOnlyThen()
        {
            // With automatic download on and a stale language file, the first window copies the
            // bundled file over it, closes itself and starts the restart helper; the second window
            // finds the files equal and stays open.
            SetHome("CHTE.Language", "deutsch");
            SetHome("CHTE.AutoDownloadLanguage", 1);
            File.WriteAllLines(LanguageFile, new string[] { "OK=Alt" });
            Assert.True(new CHTEditor_MainWindow().IsDisposed);
            Assert.Equal(File.ReadAllLines(Path.Combine(Folder, "languages", "Deutsch.txt")), File.ReadAllLines(LanguageFile));
            KillAll("CHTRestart.exe");

            Assert.False(new CHTEditor_MainWindow().IsDisposed);
            Assert.Empty(Running("CHTRestart.exe"));
        }

        [Fact]
        public void CHTRestart_WaitsForTheProcess_ThenStartsTheEditor()
        {
            // With no process Id, the helper exits with 0 and starts no editor.
            Assert.Equal(0, RunProgram("CHTRestart.exe", ""));
            Assert.Empty(Running("CHTEditor.exe"));

            // The helper waits for this two-second sleep process, returns only after it has
            // exited, and then leaves one editor running.
            Process waited = Process.Start("sleep", "2");
            Assert.Equal(0, RunProgram("CHTRestart.exe", waited.Id.ToString()));
            Assert.True(waited.HasExited);
            Assert.Single(Running("CHTEditor.exe"));
        }
    }
}
