// Stand-in for the device's home screen ("Manila"), the HTC Sense home tab the editor configures.
// On start it creates, where missing, the registry values a home tab install has (never
// overwriting existing ones), prints one line with what it reads back, and keeps running until
// it is ended (the editor's restart helper ends and starts it).
using System;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;

namespace Manila
{
    internal static class Program
    {
        // The editor compares the first three parts of this with the first three of its own
        // version (1.8.5.1).
        private const string HomeVersion = "1.8.5.1";

        private static int Main()
        {
            string self = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;

            // HKCU\Software\HTC\Manila: the home tab settings.
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila"))
            {
                Seed(k, "Pebble.HomeVersion", HomeVersion);
                Seed(k, "Pebble.QuickLinksMode", 1);
                Seed(k, "Pebble.SelectorGrid", 1);
                Seed(k, "Pebble.NumShortcutPages", 3);
                Seed(k, "Pebble.DefaultShortcutPage", 1);
                Seed(k, "Pebble.ShowCallHistory", 2);
                Seed(k, "Pebble.AnimationLevel", 3);
                Seed(k, "Pebble.Lock.Enabled", 0);
                Seed(k, "Pebble.CustomOperatorName", "");
            }

            // HKLM\Software\HTC\Manila\Home\N: the quick links.
            SeedQuickLink(0, 1, "Home", self, "");                                  // program that exists
            SeedQuickLink(1, 1, "Gone", @"\Program Files\Gone\gone.exe", "");     // program that is gone
            SeedQuickLink(2, 2, "Anna Muster", "", "0x80000001");                  // contact
            SeedQuickLink(3, 0, "", "", "");                                        // empty slot

            // HKLM\Software\HTC\Manila\Telnevo\*: the same value names in every section.
            string[] sections = { "HomeLevel0", "HomeLevel1", "HomeLevel2", "HomeLevel3", "NewHomeLandscape", "CHTLockscreen" };
            for (int i = 0; i < sections.Length; i++)
            {
                using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"Software\HTC\Manila\Telnevo\" + sections[i]))
                {
                    Seed(k, "Default", "");
                    Seed(k, "Name", sections[i]);
                    Seed(k, "Scale", 100 - 10 * i);
                    Seed(k, "Offset", 20 * i);
                }
            }

            // Read back through a fresh key, as another process would.
            string line;
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\HTC\Manila"))
            {
                line = string.Format(
                    "manila started: HomeVersion={0}, QuickLinksMode={1}, NumShortcutPages={2}, CustomOperatorName='{3}', Lock.Enabled={4}",
                    k.GetValue("Pebble.HomeVersion"), k.GetValue("Pebble.QuickLinksMode"),
                    k.GetValue("Pebble.NumShortcutPages"), k.GetValue("Pebble.CustomOperatorName"),
                    k.GetValue("Pebble.Lock.Enabled"));
            }
            Console.WriteLine(line);
            Console.Out.Flush();

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void SeedQuickLink(int index, int serviceType, string name, string exePath, string contactOid)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"Software\HTC\Manila\Home\" + index))
            {
                bool set = serviceType != 0;
                Seed(k, "ContactFavorType", serviceType == 2 ? 1 : 0);
                Seed(k, "ContactOid", contactOid);
                Seed(k, "DispName", name);
                Seed(k, "ExePath", exePath);
                Seed(k, "HomeServiceType", serviceType);
                Seed(k, "IconPath", exePath);
                Seed(k, "Index", index);
                Seed(k, "IsNeedRefresh", 0);
                Seed(k, "IsReadOnly", 0);
                Seed(k, "IsSet", set ? 1 : 0);
            }
        }

        private static void Seed(RegistryKey key, string name, string value)
        {
            if (key.GetValue(name) == null)
                key.SetValue(name, value, RegistryValueKind.String);
        }

        private static void Seed(RegistryKey key, string name, int value)
        {
            if (key.GetValue(name) == null)
                key.SetValue(name, value, RegistryValueKind.DWord);
        }
    }
}
