/*
 * Tests the editor's export and import of settings files and its removal of dead quick links,
 * using registry values each test sets up first. The constructor makes a fresh temp folder and
 * writes three quick links: one to a program that exists, one to a missing path and one contact.
 * It also writes every layout section with a Default, Name and Scale, so each test starts from
 * known values. Tests drive the editor through its constructors, its menu items and its command
 * line, then check file contents, registry values and which home screen processes are running.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using Xunit;

namespace CHTEditor.Tests
{
    /// <summary>Export, import, and the quick links in the registry.</summary>
    public class FileTests : EditorTest
    {
        /// <summary>
        /// A fresh GUID in the folder name keeps repeated or parallel runs from sharing files;
        /// Dispose deletes the folder recursively.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "chtfiles" + System.Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(mFolder);
            // Link 0 points at the editor's own executable, which exists in the build folder, so
            // the dead-link cleanup must keep it; link 1 points at a path that does not exist and
            // is the one expected to be cleared.
            SetQuickLink(0, 1, Path.Combine(Folder, "CHTEditor.exe"));
            SetQuickLink(1, 1, "\\Program Files\\Gone\\gone.exe");
            // Service type 2 marks a contact link with no program path; the dead-link test counts
            // only one removal, so a contact is not treated as a dead program.
            SetQuickLink(2, 2, "");
            foreach (string level in new string[] { "HomeLevel0", "HomeLevel1", "HomeLevel2", "HomeLevel3", "NewHomeLandscape", "CHTLockscreen" })
            {
                RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\HTC\Manila\Telnevo\" + level);
                // Default gets the value x so the export test can check that this value is left
                // out of the file.
                key.SetValue("Default", "x");
                key.SetValue("Name", level);
                // Scale 2 is the value the import must restore after the export test overwrites
                // HomeLevel3 with 9.
                key.SetValue("Scale", 2);
                key.Close();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Import restarts the home screen process, so any instance is ended here and does not
            // carry over into the next test.
            KillAll("manila.exe");
            Directory.Delete(mFolder, true);
        }

        private static object Telnevo(string Level, string Name)
        {
            // OpenSubKey gives null for a missing section, so this call throws rather than
            // returning null; the constructor creates every section the tests read.
            return Registry.LocalMachine.OpenSubKey(@"Software\HTC\Manila\Telnevo\" + Level).GetValue(Name);
        }

        [Fact]
        public void ExportThenImport_PutsSettingsQuickLinksAndLayoutBack()
        {
            // These values differ from the seeded ones so the export can be seen to carry them;
            // ShowCallHistory 1 is expected in the file as DynamicNotifications=1, under a
            // different name from the registry value.
            SetHome("Pebble.CustomOperatorName", "Op");
            SetHome("Pebble.ShowCallHistory", 1);
            // The device's form of a path, as the file dialog gives it.
            string file = Path.Combine(mFolder, "backup").Replace('/', '\\');
            // The second argument asks for an export; the editor adds the .cht extension itself,
            // as the later reads of file + ".cht" show.
            new CHTEditor_MainWindow(file, true);

            List<string> lines = File.ReadAllLines(file + ".cht").ToList();
            Assert.Equal("[Settings]", lines[0]);
            Assert.Contains("CustomOperatorName=Op", lines);
            Assert.Contains("DynamicNotifications=1", lines);
            Assert.Contains("[Shortcut2]", lines);
            Assert.Contains("[Telnevo.CHTLockscreen]", lines);
            Assert.DoesNotContain("Default=x", lines);
            // Export also writes a shortcut named after the file into a shortcuts folder, holding
            // the quoted path of the .cht file; the folder is removed so later runs start without
            // it.
            Assert.Equal("00#\"" + file + ".cht\"", File.ReadAllText("\\CHTEditor shortcuts\\backup.lnk").Trim());
            Directory.Delete("\\CHTEditor shortcuts", true);

            // Every exported kind of value is changed here, so the import can be seen to restore
            // each one: settings, a quick link and two layout values.
            SetHome("Pebble.CustomOperatorName", "Changed");
            SetHome("Pebble.ShowCallHistory", 0);
            SetQuickLink(1, 2, "\\other.exe");
            Registry.LocalMachine.CreateSubKey(@"Software\HTC\Manila\Telnevo\HomeLevel3").SetValue("Scale", 9);
            Registry.LocalMachine.CreateSubKey(@"Software\HTC\Manila\Telnevo\HomeLevel1").SetValue("Name", "moved");

            // A single path argument imports the file; the layout Name is written back even though
            // the section key itself stayed in place.
            new CHTEditor_MainWindow(file + ".cht");
            Assert.Equal("Op", GetHome("Pebble.CustomOperatorName"));
            Assert.Equal(1, GetHome("Pebble.ShowCallHistory"));
            Assert.Equal("\\Program Files\\Gone\\gone.exe", Registry.LocalMachine.OpenSubKey(@"Software\HTC\Manila\Home\1").GetValue("ExePath"));
            Assert.Equal(2, Telnevo("HomeLevel3", "Scale"));
            Assert.Equal("HomeLevel1", Telnevo("HomeLevel1", "Name"));
            // Exactly one home screen process is expected to be running after the import.
            Assert.Single(Running("manila.exe"));
        }

        [Fact]
        public void ImportWithAnotherHomeVersion_WarnsAndImportsNothing()
        {
            string file = Path.Combine(mFolder, "other.cht");
            File.WriteAllLines(file, new string[] { "[Settings]", "CustomOperatorName=Imported" });
            // This version differs from the editor's own in its first three parts, so the import
            // must stop after a single warning.
            SetHome("Pebble.HomeVersion", "1.7.0.3");
            List<string> seen = Answering(() => new CHTEditor_MainWindow(file), Button("OK"));
            Assert.Contains(new CHTEditor_Language().VERSION_ERROR, seen.Single());
            // Null shows that nothing was written, and no home screen process runs because nothing
            // was restarted.
            Assert.Null(GetHome("Pebble.CustomOperatorName"));
            Assert.Empty(Running("manila.exe"));
        }

        [Fact]
        public void ImportMenu_RefusesAFileWithoutSettingsHeader_ThenImportsAGoodOne()
        {
            // The bad file has its Settings header only on the second line, so the header check
            // must look at the first line alone.
            File.WriteAllLines(Path.Combine(mFolder, "bad.cht"), new string[] { "CustomOperatorName=Bad", "[Settings]" });
            File.WriteAllLines(Path.Combine(mFolder, "good.cht"), new string[] { "[Settings]", "CustomOperatorName=Good", "QuickLinksLayout=3" });
            // This points the file dialog at the temp folder so PickFile can find both files by
            // name.
            SetHome("CHTE.LastDialogPath", mFolder);
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            CHTEditor_Language language = new CHTEditor_Language();

            // The first dialog is the file picker and the second the error, so seen[1] holds the
            // error text; the on-screen settings stay empty.
            List<string> seen = Answering(() => Pick(window, "mnuImportSettings"), PickFile("bad"), Button("OK"));
            Assert.Contains(language.INVALID_SETTINGS, seen[1]);
            Assert.Equal("", Settings(window).CustomOperatorName);

            // Cancel on the confirmation leaves the on-screen settings as they were.
            Answering(() => Pick(window, "mnuImportSettings"), PickFile("good"), Button("Cancel"));
            Assert.Equal("", Settings(window).CustomOperatorName);

            // Yes confirms, and the third dialog reports completion; QuickLinksLayout=3 in the
            // file must select the 5x5 radio item.
            seen = Answering(() => Pick(window, "mnuImportSettings"), PickFile("good"), Button("Yes"), Button("OK"));
            Assert.Contains(language.IMPORT_COMPLETE, seen[2]);
            Assert.Equal("Good", GetHome("Pebble.CustomOperatorName"));
            Assert.Equal(ItemStatus.On, Get<SensePanelRadioItem>(window, "radioQuicklink5x5").Status);
        }

        /// <summary>Clicks the file named Name in the file dialog's list.</summary>
        private static System.Action<Form> PickFile(string Name)
        {
            // First throws if no list item has exactly that primary text, so a missing file fails
            // the test at the pick.
            return f => Click(Controls(f).OfType<SensePanelItem>().First(i => i.PrimaryText == Name));
        }

        [Fact]
        public void RemoveDeadQuickLinks_ClearsOnlyProgramsWhoseFileIsGone()
        {
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            // The message ends with the number of links removed; only link 1 points at a missing
            // file, so the count is 1.
            List<string> seen = Answering(() => Pick(window, "mnuRemoveDeadQuickLinks"), Button("OK"));
            Assert.EndsWith(": 1", seen.Single());
            RegistryKey gone = Registry.LocalMachine.OpenSubKey(@"Software\HTC\Manila\Home\1");
            Assert.Equal("", gone.GetValue("ExePath"));
            // A cleared link gets an empty path and service type 0, the same values as an empty
            // slot.
            Assert.Equal(0, gone.GetValue("HomeServiceType"));
            Assert.Equal(Path.Combine(Folder, "CHTEditor.exe"), Registry.LocalMachine.OpenSubKey(@"Software\HTC\Manila\Home\0").GetValue("ExePath"));
            // Changing quick links marks the home screen for a restart when the editor exits.
            Assert.True(Get<bool>(window, "mRestartRequired"));
        }

        [Fact]
        public void CommandLineExportAndImport_DoTheirWorkAndEndCleanly()
        {
            // Flushing writes pending registry changes so the separately started editor process
            // reads the values set up here.
            Registry.CurrentUser.Flush();
            Registry.LocalMachine.Flush();
            string file = Path.Combine(mFolder, "cli");
            string debug = Path.Combine(Folder, "chteditor_debug.txt");
            // Deleting the debug file first lets the later assertion show that a normal command
            // line export writes no debug log.
            File.Delete(debug);
            Assert.Equal(0, RunProgram("CHTEditor.exe", "/EXPORT \"" + file + "\""));
            Assert.Equal("[Settings]", File.ReadLines(file + ".cht").First());
            Assert.False(File.Exists(debug));
            Assert.Equal(0, RunProgram("CHTEditor.exe", "/IMPORT \"" + file + ".cht\""));
            // A bare quoted path, the form the .cht file association passes, also imports and ends
            // with exit code 0.
            Assert.Equal(0, RunProgram("CHTEditor.exe", "\"" + file + ".cht\""));
            Assert.Single(Running("manila.exe"));
        }
    }
}
