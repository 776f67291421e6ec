/*
 * Tests the editor's main window against registry values set before the window is built. They
 * check that the controls show those values, that clicks and number presses change the in-memory
 * settings, and that Apply and Restore Defaults write or reset them. Each test builds a fresh
 * window and reads private controls and settings by name. Dialogs are driven by handlers that fill
 * in a text box, open a folder or pick a file. Number items are checked for clamping and for the
 * way paired values follow each other.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using StedySoft.SenseSDK;
using Xunit;

namespace CHTEditor.Tests
{
    /// <summary>Starting the editor and changing settings on its screens.</summary>
    public class ScreenTests : EditorTest
    {
        [Fact]
        public void Start_ShowsRegistryValues_OpensGroups_RegistersChtFiles()
        {
            // QuickLinksMode is an index into the layout radio items: 2 selects 5x4 here, and the
            // other tests show 3 selecting 5x5 and 0 selecting 3x3.
            SetHome("Pebble.QuickLinksMode", 2);
            SetHome("Pebble.NumShortcutPages", 4);
            SetHome("Pebble.Lock.Enabled", 1);
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();

            // Values read when the window is built show up as the selected layout, the page number
            // and the lock switch.
            Assert.Equal(ItemStatus.On, Get<SensePanelRadioItem>(window, "radioQuicklink5x4").Status);
            Assert.Equal(ItemStatus.Off, Get<SensePanelRadioItem>(window, "radioQuicklink3x3").Status);
            Assert.Equal(4, Get<SensePanelNumericItem>(window, "numericPages").Value);
            Assert.Equal(ItemStatus.On, Get<SensePanelOnOffItem>(window, "ooEnableCHTLock").Status);

            SenseListControl list = Get<SenseListControl>(window, "listControl");
            MenuItem back = Get<MenuItem>(window, "mnuBack");
            SensePanelMoreItem group = list.Controls.OfType<SensePanelMoreItem>().First();
            // Opening a group makes it the focused parent, enables Back and puts its children in
            // the list; Back returns to the top level and disables itself again.
            Click(group);
            Assert.Same(group, list.ParentFocusedItem);
            Assert.True(back.Enabled);
            Assert.Contains(list.Controls.OfType<Control>(), c => group.Children.Contains(c as SenseListControl.ISenseListItem));
            back.PerformClick();
            Assert.Null(list.ParentFocusedItem);
            Assert.False(back.Enabled);

            // Building the window registers the .cht extension, so opening such a file starts the
            // editor with the file path as its quoted argument.
            RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"chtfile\Shell\Open\Command");
            Assert.Equal("chtfile", Registry.ClassesRoot.OpenSubKey(".cht").GetValue(""));
            Assert.EndsWith("CHTEditor.exe\" \"%1\"", command.GetValue("").ToString());
        }

        [Fact]
        public void SwitchRadioAndNumber_ChangeSettings_AndEnableApply()
        {
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            // The menu's enabled states are set on popup, so the handler is called before each
            // check; Apply starts disabled because nothing has changed yet.
            Call(window, "mnuMenu_Popup", null, null);
            Assert.False(Get<MenuItem>(window, "mnuApply").Enabled);

            Click(Get<SensePanelOnOffItem>(window, "ooShowSecondHand"));
            Assert.Equal(0, Settings(window).ShowSecondHand);

            // Radio items in one group exclude each other: picking Simple sets level 1 and turns
            // Original off.
            Click(Get<SensePanelRadioItem>(window, "radioAnimationSimple"));
            Assert.Equal(1, Settings(window).AnimationLevel);
            Assert.Equal(ItemStatus.Off, Get<SensePanelRadioItem>(window, "radioAnimationOriginal").Status);

            // A single up press gives 8, so the loaded value was 7.
            Press(Get<SensePanelNumericItem>(window, "numericTaskDays"), true);
            Assert.Equal(8, Settings(window).TaskDays);

            Call(window, "mnuMenu_Popup", null, null);
            Assert.True(Get<MenuItem>(window, "mnuApply").Enabled);
            // Export is disabled while there are unsaved changes, so an export can only happen
            // when nothing is pending.
            Assert.False(Get<MenuItem>(window, "mnuExportSettings").Enabled);
        }

        [Fact]
        public void Numbers_AreClamped_AndFollowTheirLinkedNumbers()
        {
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            SensePanelNumericItem days = Get<SensePanelNumericItem>(window, "numericTaskDays");
            // An up press at the maximum leaves both the setting and the control at the maximum
            // instead of passing it.
            days.Value = days.Maximum;
            Press(days, true);
            Assert.Equal(days.Maximum, Settings(window).TaskDays);
            Assert.Equal(days.Maximum, days.Value);

            // Levels: a minimum above the maximum pushes the maximum up, and the reverse.
            SensePanelNumericItem min = Get<SensePanelNumericItem>(window, "numericLevelsMin");
            SensePanelNumericItem max = Get<SensePanelNumericItem>(window, "numericLevelsMax");
            // After two down presses on max and two up presses on min, max reads 2, so min pushed
            // it up; one more down press on max then pulls min down to 1.
            Press(max, false);
            Press(max, false);
            Press(min, true);
            Press(min, true);
            Assert.Equal(2, Settings(window).LevelsMax);
            Press(max, false);
            Assert.Equal(1, Settings(window).LevelsMin);

            // Pages: fewer pages pull the default page down; the layout caps the page count.
            SensePanelNumericItem pages = Get<SensePanelNumericItem>(window, "numericPages");
            SensePanelNumericItem defaultPage = Get<SensePanelNumericItem>(window, "numericDefaultPage");
            // Pages go up twice and the default page three times, reaching 4; the 5x5 layout then
            // caps pages at 3, which pulls the default page down to 3, and a further up press
            // cannot pass it.
            Press(pages, true);
            Press(pages, true);
            Press(defaultPage, true);
            Press(defaultPage, true);
            Press(defaultPage, true);
            Assert.Equal(4, Settings(window).DefaultShortcutPage);
            Click(Get<SensePanelRadioItem>(window, "radioQuicklink5x5"));
            Assert.Equal(3, pages.Maximum);
            Assert.Equal(3, Settings(window).NumShortcutPages);
            Assert.Equal(3, Settings(window).DefaultShortcutPage);
            Press(defaultPage, true);
            Assert.Equal(3, Settings(window).DefaultShortcutPage);
        }

        [Fact]
        public void TextDialog_StoresTypedName_CancelKeepsTheOldOne()
        {
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            SensePanelItem panel = Get<SensePanelItem>(window, "panelCustomOperator");
            // Type fills the box and presses the right menu item, which stores the name and shows
            // it in quotes on the panel; the second call presses the left item, which keeps the
            // old name.
            Answering(() => Click(panel), Type("My Net", 1));
            Assert.Equal("My Net", Settings(window).CustomOperatorName);
            Assert.Contains("'My Net'", panel.SecondaryText);

            Answering(() => Click(panel), Type("Other", 0));
            Assert.Equal("My Net", Settings(window).CustomOperatorName);
        }

        /// <summary>Types Text into a text dialog and presses its left (0) or right (1) menu item.</summary>
        private static System.Action<Form> Type(string Text, int MenuItem)
        {
            return f =>
            {
                // Only the first text box is filled; each dialog used here has one box to type
                // into.
                Controls(f).OfType<SenseTextboxControl>().First().Text = Text;
                f.Menu.MenuItems[MenuItem].PerformClick();
            };
        }

        [Fact]
        public void FolderDialog_StoresTheOpenedFolder_CancelKeepsTheOldOne()
        {
            // A fresh temp folder with a Pictures subfolder gives the folder dialog a known item
            // to open.
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wall" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, "Pictures"));
            SetHome("WallpaperFolder", root);
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            SensePanelItem panel = Get<SensePanelItem>(window, "panelDefaultWallpaperFolder");
            System.Action<Form> openPictures = f => Click(Controls(f).OfType<SensePanelItem>().First(i => i.PrimaryText.EndsWith("Pictures")));

            // The left menu item cancels after Pictures was opened and keeps the root; the right
            // one confirms and stores the opened folder with a trailing backslash.
            Answering(() => Click(panel), f => { openPictures(f); f.Menu.MenuItems[0].PerformClick(); });
            Assert.Equal(root, Settings(window).DefaultWallpaperFolder);

            Answering(() => Click(panel), f => { openPictures(f); f.Menu.MenuItems[1].PerformClick(); });
            Assert.EndsWith("Pictures\\", Settings(window).DefaultWallpaperFolder);
            Assert.True(System.IO.Directory.Exists(Settings(window).DefaultWallpaperFolder));
            System.IO.Directory.Delete(root, true);
        }

        [Fact]
        public void ApplyWritesChangedValues_RestoreDefaultsResetsTheScreen()
        {
            SetHome("Pebble.QuickLinksMode", 3);
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            // Lock on standby writes an enabled value under a separate machine key, and the high
            // quality wallpaper radio stores mode 2, checked to be a DWord rather than a string.
            Click(Get<SensePanelOnOffItem>(window, "ooLockOnStandby"));
            Click(Get<SensePanelRadioItem>(window, "radioWallHQ"));
            Pick(window, "mnuApply");
            Assert.Equal(2, GetHome("Pebble.Wall.Mode"));
            Assert.Equal(RegistryValueKind.DWord, Registry.CurrentUser.OpenSubKey(@"Software\HTC\Manila").GetValueKind("Pebble.Wall.Mode"));
            Assert.Equal(1, Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Jordan Sample\LockDevice").GetValue("enabled"));
            Assert.True(Get<bool>(window, "mRestartRequired"));

            // Restore Defaults changes only the screen: the layout goes back to 0 (3x3) and the
            // menu item disables itself, while the registry keeps mode 3 until Apply.
            Pick(window, "mnuRestoreDefaults");
            Assert.Equal(0, Settings(window).QuickLinksLayout);
            Assert.Equal(ItemStatus.On, Get<SensePanelRadioItem>(window, "radioQuicklink3x3").Status);
            Assert.Equal(ItemStatus.Off, Get<SensePanelRadioItem>(window, "radioQuicklink5x5").Status);
            Call(window, "mnuMenu_Popup", null, null);
            Assert.False(Get<MenuItem>(window, "mnuRestoreDefaults").Enabled);
            Assert.Equal(3, GetHome("Pebble.QuickLinksMode"));
        }

        [Fact]
        public void SelectApplication_StoresThePickedProgram_CancelChangesNothing()
        {
            string link = System.IO.Path.Combine(Folder, "clock.lnk");
            // A shortcut file in the device's format; picking it stores the quoted program path
            // inside it rather than the shortcut's own path.
            System.IO.File.WriteAllText(link, "22#\"\\Windows\\clock.exe\"\r\n");
            CHTEditor_MainWindow window = new CHTEditor_MainWindow();
            SensePanelItem panel = Get<SensePanelItem>(window, "panelClock");

            // Cancel in the open-file dialog leaves the clock program empty.
            Answering(() => Click(panel), f => Controls(f).OfType<System.Windows.Forms.Button>().Last(b => b.Text.Contains("Cancel")).PerformClick());
            Assert.Equal("", Settings(window).ClockApplication);

            Answering(() => Click(panel), f =>
            {
                // The visible editable combo box is the file name field; typing the shortcut path
                // and pressing Open picks it, and the panel then shows the program's name without
                // its extension.
                Controls(f).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = link;
                Controls(f).OfType<System.Windows.Forms.Button>().First(b => b.Text.Contains("Open")).PerformClick();
            });
            Assert.Equal("\\Windows\\clock.exe", Settings(window).ClockApplication);
            Assert.EndsWith(": clock", panel.SecondaryText);
            System.IO.File.Delete(link);
        }
    }
}
