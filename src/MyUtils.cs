using System;
using System.Collections.Generic;
using System.IO;
using eDocPort32;

namespace AddOverlayPlugin
{
    /// <summary>
    /// State shared by the start, the dialogs and the installer: the printer named on the command
    /// line, its profiles, and the printer host's printers and chains.
    /// </summary>
    public static class MyUtils
    {
        public static XMLProfiles xmlFiles;

        /// <summary>
        /// The printer given as "/printer=NAME", "" when there is none.
        /// </summary>
        public static string argPrinter = "";

        /// <summary>
        /// argPrinter made fit to be one registry key name: a backslash would open a subkey.
        /// </summary>
        public static string argPrinterAlt
        {
            get { return argPrinter.Replace('\\', '_'); }
        }

        public const string regPath = @"Software\GalviVel\eDocPrintPro\eDocPluginAddOverUnderLay";
        public const string CoordsKey = regPath + @"\Coords";
        public const string defaultProfileName = "Default";

        /// <summary>
        /// Characters that a profile name may not hold, because the name is a file name.
        /// </summary>
        public static readonly char[] invalidProfileChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// The maker's program folder.
        /// </summary>
        public static string GetGalviVel()
        {
            return Environment.ExpandEnvironmentVariables(@"%ProgramFiles%\GalviVel");
        }

        public static Port ePort = null;
        public static List<string> printerNames = new List<string>();
        public static PCList chainsWithPlugin = new PCList();
        public static PCList chainsWithoutPlugin = new PCList();
        public static PCList chainsToAdd = new PCList();

        /// <summary>
        /// This plugin's INI file in the printer's plugin folder.
        /// </summary>
        public static string GetIniPath(Port port, string printer)
        {
            return Path.Combine(port.GetPluginsFolder(printer), AddOverlayPlugin.Properties.Resources.PluginName + ".ini");
        }

        /// <summary>
        /// Reads ePort's printers and sorts each printer/chain pair by whether the chain already
        /// holds this plugin.
        /// </summary>
        public static void ReadPort()
        {
            printerNames = new List<string>();
            chainsWithPlugin = new PCList();
            chainsWithoutPlugin = new PCList();

            for ( short i = 0; i < ePort.GetPrintersCount(); i++ )
                printerNames.Add(ePort.GetPrinterName(i));

            foreach ( string printer in printerNames )
            {
                ChainsManager chains = ePort.GetChainsManager(printer);
                if ( chains == null ) continue;

                chains.ReadSettings();
                for ( short i = 0; i < chains.GetChainsCount(); i++ )
                {
                    PCItem pcItem = new PCItem();
                    pcItem.printer = printer;
                    pcItem.chain = chains.GetChainName(i);

                    bool hasPlugin = false;
                    foreach ( string plugin in chains.GetChainPlugins(pcItem.chain) )
                    {
                        if ( plugin.ToLower() == AddOverlayPlugin.Properties.Resources.PluginName.ToLower() )
                            hasPlugin = true;
                    }

                    if ( hasPlugin )
                        chainsWithPlugin.Add(pcItem);
                    else
                        chainsWithoutPlugin.Add(pcItem);
                }
            }
        }
    }
}
