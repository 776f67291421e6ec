using System;
using StedySoft.SenseSDK;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace CHTEditor
{
    /// <summary>
    /// Subclass of CHTSettingClickPanel - clicking setting opens a special picker for apps on the device
    /// </summary>
    class CHTSettingAppLink : CHTSettingClickPanel
    {
        /// <summary>
        /// Only one setting can wait for the picker at a time; a second click replaces the first.
        /// </summary>
        public static CHTSettingAppLink selectingApplication = null;   // current setting calling app picker, if any


        /// <summary>
        /// Creates a setting that has a string value that corresponds to a .lnk file of an application.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingAppLink(string registyValueName, string mainText, SensePanelMoreItem parentPage)
            : base(registyValueName, mainText, parentPage)
        {}

        // called on return from the app picker, reads the picked application
        // * doesn't change original value! *
        public void OnSetApplication()
        {
            // Expects CHTE.Temp to exist, as written by OnClick. It is deleted here so each pick
            // is read only once.
            selectingApplication = null;

            // temp storage method (for App Picker) used because process switching can't return to CHTE internally easily
            string filePath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            RegistryKey rkTemp = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila", true);  // cpl is hkey_current_user\software\htc\manila\
            string selection = rkTemp.GetValue("CHTE.Temp").ToString();
            rkTemp.DeleteValue("CHTE.Temp");
            rkTemp.Close();

            // if nothing selected, don't change the setting
            if (selection == filePath)
                return;

            // update current value for .lnk with appropriate file on the device
            currentValue = GetExeFromLink(selection);
            // The displayed sub text is refreshed at once, without waiting for UpdateScreen.
            panelItem.SecondaryText = GetSubText();
        }

        // on screen change, displayed setting reads current value and shows it in a localized string
        protected override string GetSubText()
        {
            // The shown name is the text after the last backslash, minus its last four characters.
            // For example, \Windows\calc.exe shows "calc".
            if (string.IsNullOrEmpty(currentValue.ToString())) return language.Get("APPLICATION_CLICK_TO_SET");
            if (currentValue.ToString().LastIndexOf("\\") == -1) return language.Get("APPLICATION_CLICK_TO_SET");
            return (language.Get("APPLICATION_CLICK_TO_CHANGE") + ": " + currentValue.ToString().Substring(currentValue.ToString().LastIndexOf("\\") + 1, currentValue.ToString().Length - currentValue.ToString().LastIndexOf("\\") - 5));
        }

        // when called, launches special picker for application, if any
        // * doesn't change current value! *
        protected override void OnClick(object Sender)
        {
            // write this program's path to registry (unchanged if the picker returns nothing)
            string filePath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            // This program's own path acts as a marker. If the picker leaves it unchanged,
            // OnSetApplication treats the pick as empty.
            RegistryKey rkTemp = Registry.CurrentUser.OpenSubKey("Software\\HTC\\Manila", true);  // cpl is hkey_current_user\software\htc\manila\

            rkTemp.SetValue("CHTE.Temp", filePath);
            rkTemp.Close();

            // set up lookup
            selectingApplication = this;

            // open the program list page in manila
            ProcessStartInfo processStartInfo = new ProcessStartInfo("manila.exe", "--switchtopage programs/programlist.page");
            // The choice comes back only through CHTE.Temp in the registry, not through this call.
            Process.Start(processStartInfo);            
        }

        // given a file path, tries to find the assigned application for this setting
        private string GetExeFromLink(string linkPath)
        {
            // if not a link, return as is, else dig corresponding exe out of the link
            if (!linkPath.EndsWith(".lnk"))
                return linkPath;
            // Only the first line of the link is read.
            TextReader textReader = new StreamReader(linkPath);
            
            // if the link is empty, just return the .lnk path
            string myLink = textReader.ReadLine();
            textReader.Close();
            if (myLink == null)
                return linkPath;
            
            // try to extract the exe from the .lnk format
            string output = "";
            try
            {
                // Takes the text from index 4 up to the last quote. A first line of
                // 19#"\Windows\calc.exe" yields \Windows\calc.exe. If the line is too short,
                // output stays empty.
                output = myLink.Substring(4, myLink.LastIndexOf("\"") - 4);
            }
            catch { }

            // make sure exe exists on the device
            FileInfo newFile;
            try
            {
                // An empty or invalid path throws, and the link path is kept instead.
                newFile = new FileInfo(output);
            }
            catch { return linkPath; }
            // An extracted path that does not exist on the device also falls back to the link
            // path.
            if (!newFile.Exists)
                return linkPath;

            return output;
        }
    }
}
