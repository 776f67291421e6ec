// Stand-in for the editor's language web service client (the generated web reference proxy):
// instead of calling the server it serves the language files kept in the folder "languages"
// next to this assembly, one <Name>.txt per language, as KEY=text lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace CHTEditor.CHTEditor
{
    public class CHTEditorWS : System.ComponentModel.Component
    {
        private static string LanguageFolder()
        {
            // CodeBase is a file:// URL under Mono; the module's path is a plain file path.
            string self = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            return Path.Combine(Path.GetDirectoryName(self), "languages");
        }

        /// <summary>The names of the languages served, without English (which needs no file).</summary>
        public string[] GetLanguages()
        {
            string folder = LanguageFolder();
            if (!Directory.Exists(folder))
                throw new InvalidOperationException("Language folder not found: " + folder);
            List<string> names = new List<string>();
            foreach (string file in Directory.GetFiles(folder, "*.txt"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (!string.Equals(name, "English", StringComparison.OrdinalIgnoreCase))
                    names.Add(name);
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names.ToArray();
        }

        /// <summary>The lines of the named language's file; the name is matched without regard to case.</summary>
        public string[] GetLanguage(string Language)
        {
            string folder = LanguageFolder();
            if (Language != null && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.txt"))
                {
                    if (string.Equals(Path.GetFileNameWithoutExtension(file), Language, StringComparison.OrdinalIgnoreCase))
                        return File.ReadAllLines(file, Encoding.UTF8);
                }
            }
            throw new ArgumentException("Language '" + Language + "' is not available on the language server.");
        }
    }
}
