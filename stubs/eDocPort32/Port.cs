// Stand-in for the virtual PDF printer's COM library eDocPort32, which can't be had here. It holds
// only the members that AddOverlayPlugin calls. Each printer is a subfolder of one folder, named by
// the environment variable EDOCPORT32_ROOT (default: eDocPort32 under the common application data
// folder); its settings are plain text files there, so that printers are made by making folders.
using System;
using System.Collections.Generic;
using System.IO;

namespace eDocPort32
{
    public class Port
    {
        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("EDOCPORT32_ROOT");
                if ( string.IsNullOrEmpty(root) )
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "eDocPort32");
                return root;
            }
        }

        /// <summary>
        /// The printers: the subfolders of Root, sorted by name.
        /// </summary>
        private List<string> Printers()
        {
            List<string> printers = new List<string>();
            if ( Directory.Exists(Root) )
            {
                foreach ( string dir in Directory.GetDirectories(Root) )
                    printers.Add(Path.GetFileName(dir));
            }
            printers.Sort(StringComparer.OrdinalIgnoreCase);
            return printers;
        }

        public short GetPrintersCount()
        {
            return (short)Printers().Count;
        }

        public string GetPrinterName(short index)
        {
            return Printers()[index];
        }

        /// <summary>
        /// The folder in which the printer looks for its plugins' INI files.
        /// </summary>
        public string GetPluginsFolder(string printer)
        {
            return Path.Combine(Path.Combine(Root, printer), "Plugins");
        }

        public ChainsManager GetChainsManager(string printer)
        {
            string dir = Path.Combine(Root, printer);
            return Directory.Exists(dir) ? new ChainsManager(dir) : null;
        }

        public PluginsPage GetPluginsPage(string printer)
        {
            string dir = Path.Combine(Root, printer);
            return Directory.Exists(dir) ? new PluginsPage(dir) : null;
        }
    }
}
