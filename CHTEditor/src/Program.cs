using System;
using System.Windows.Forms;

namespace CHTEditor
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
        /// <param name="args">
        /// args[0] indicates /EXPORT or /IMPORT
        /// args[1] indicates the xml file name
        /// args[2] indicates /CREATESHORTCUT to automatically create the shortcut on the desktop
        /// </param>
		[MTAThread]
		static void Main(string[] args)
		{
            if (args.Length > 0)
            {
                // Switches are matched regardless of case.
                if (args[0].ToUpper() == "/EXPORT")
                {
                   // With three arguments, the third chooses whether a shortcut is created. With
                   // two, no shortcut is made.
                   if (args.Length > 2)
                   {
	                   Run(new CHTEditor_MainWindow(args[1], (args[2].ToUpper() == "/CREATESHORTCUT")));
	                   return;
                   }
                   if (args.Length > 1)
                   {
	                   Run(new CHTEditor_MainWindow(args[1], false));
	                   return;
                   }
                }
                else if (args[0].ToUpper() == "/IMPORT")
                {
                    if (args.Length > 1)
                    {
	                    Run(new CHTEditor_MainWindow(args[1]));
	                    return;
                    }
                }
                else if (args.Length == 1)
                {
                    Run(new CHTEditor_MainWindow(args[0]));
                    return;
                }
            }
            else
            {
                Run(new CHTEditor_MainWindow());
            }
        }

        /// <summary>
        /// A window that closed itself in its constructor (the command-line starts, a restart) has
        /// nothing to run.
        /// </summary>
        static void Run(Form form)
        {
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
        }
	}
}
