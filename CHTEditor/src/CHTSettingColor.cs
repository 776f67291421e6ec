using System;
using StedySoft.SenseSDK;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CHTEditor
{
    /// <summary>
    /// String setting with labels describing a text color value
    /// </summary>
    class CHTSettingColor : CHTSettingString
    {
        /// <summary>
        /// Creates a color setting that has a string value.
        /// </summary>
        /// <param name="registyValueName">The key name to saved/loaded from the registry.</param>
        /// <param name="mainText">The main text to show (bold).</param>
        /// <param name="parentPage">The parent page on which to show this panel.</param>
        public CHTSettingColor(string registyValueName, string mainText, SensePanelMoreItem parentPage)
            : base(registyValueName, mainText, language.Get("TEXT_COLOR_DESCRIPTION"), language.Get("TEXT_COLOR_TIP"), parentPage) { }
    }
}
