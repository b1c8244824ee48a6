// Stand-in for the printer host's plugins page (see Port.cs): whether the printer runs its
// plugins at all, kept in pluginsEnabled.txt in the printer's folder.
using System.IO;

namespace eDocPort32
{
    public class PluginsPage
    {
        private readonly string file;

        public bool pluginsEnabled = false;

        internal PluginsPage(string folder)
        {
            file = Path.Combine(folder, "pluginsEnabled.txt");
        }

        public void ReadSettings()
        {
            pluginsEnabled = File.Exists(file) && File.ReadAllText(file).Trim() == "1";
        }

        public void WriteSettings()
        {
            File.WriteAllText(file, pluginsEnabled ? "1" : "0");
        }
    }
}
