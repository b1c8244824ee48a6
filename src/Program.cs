using System;
using System.Windows.Forms;

namespace AddOverlayPlugin
{
    static class Program
    {
        /// <summary>
        /// No PDF argument opens the settings dialog; "/install" (with "/silent", "/force",
        /// "/uilevel=N") and "/uninstall" register the plugin with the printer host; a PDF path is
        /// processed with the current profile. "/printer=NAME" names the printer.
        /// </summary>
        [STAThread]
        internal static void Main(string[] args)
        {
            bool install = false;
            bool uninstall = false;
            bool silent = false;
            bool force = false;
            int uiLevel = 5;
            string pdfPath = "";

            foreach ( string arg in args )
            {
                string lower = arg.ToLower();
                if ( lower == "/install" ) install = true;
                else if ( lower == "/uninstall" ) uninstall = true;
                else if ( lower == "/silent" ) silent = true;
                else if ( lower == "/force" ) force = true;
                else if ( lower.StartsWith("/uilevel=") ) int.TryParse(arg.Substring(9), out uiLevel);
                else if ( lower.StartsWith("/printer=") ) MyUtils.argPrinter = arg.Substring(9);
                else pdfPath = arg;
            }

            Application.EnableVisualStyles();

            if ( install || uninstall )
            {
                MyUtils.ePort = new eDocPort32.Port();
                MyUtils.ReadPort();
                InstallEDocPlugin installer = new InstallEDocPlugin(uiLevel, silent, force);
                if ( install )
                    installer.InstallPlugin();
                else
                    installer.UninstallPlugin();
                return;
            }

            MyUtils.xmlFiles = new XMLProfiles();

            if ( pdfPath == "" )
            {
                FConfig fConfig = new FConfig();
                fConfig.isConfig = true;
                fConfig.ShowDialog();
                return;
            }

            // The printer lets the user choose the profile: Cancel leaves the PDF as it is.
            if ( MyUtils.xmlFiles.bAllowSelectProfile )
            {
                FConfig fSelect = new FConfig();
                fSelect.isConfig = false;
                if ( fSelect.ShowDialog() != DialogResult.OK ) return;
            }

            if ( MyUtils.xmlFiles.currentProfile != null )
                PdfOverlay.Apply(pdfPath, MyUtils.xmlFiles.currentProfile);
        }
    }
}
