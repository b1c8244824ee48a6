/*
 * Registers this program as a PDF plugin for each printer in MyUtils.printerNames and removes it
 * again. InstallPlugin writes one INI per printer that points at this executable. It then adds the
 * plugin to printer chains in a way chosen by uiLevel, silentPlugin and forceAddPlugin: through a
 * selection dialog, by appending to a printer's current chain, or by creating a new chain named
 * after the plugin. UninstallPlugin deletes those INI files. Shared state comes from MyUtils:
 * ePort, printerNames and the chain lists chainsWithoutPlugin, chainsWithPlugin and chainsToAdd.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using eDocPort32;
using System.IO;

namespace AddOverlayPlugin
{
    public class InstallEDocPlugin
    {
        /// <summary>
        /// When true, the non-level-2 path shows no dialog or message; AddPlugin_UiLevel_2 sets it
        /// to true itself.
        /// </summary>
        public bool silentPlugin = false;
        /// <summary>
        /// Only when this is set does installing create or append chains without a user choice.
        /// </summary>
        public bool forceAddPlugin = false;

        /// <summary>
        /// The value 2 selects the quiet path in AddPlugin; any other value, including the default
        /// 5, takes the interactive path.
        /// </summary>
        public int uiLevel = 5;

        public InstallEDocPlugin()
        {
        }

        public InstallEDocPlugin(int uiLevel, bool silentPlugin, bool forceAddPlugin)
        {
            this.silentPlugin = silentPlugin;

            this.uiLevel = uiLevel;

            this.forceAddPlugin = forceAddPlugin;
        }

        /// <summary>
        /// Writes one INI per printer. Path records the running executable, so the INI names
        /// whichever copy ran the install. A write failure for one printer is ignored and the loop
        /// moves on to the next.
        /// </summary>
        private void AddINIs()
        {
            foreach ( string printer in MyUtils.printerNames )
            {
                List<string> lines = new List<string>();
                string fname = MyUtils.GetIniPath(MyUtils.ePort, printer);

                lines.Add(@"[Params]");
                lines.Add(@"Description=Add Underlay / Overlay to PDF files");
                lines.Add(@"Type=exe");
                lines.Add(@"Path=" + Application.ExecutablePath);
                lines.Add(@"Extensions=PDF");
                lines.Add(@"HasUI=yes");
                lines.Add(@"PageTimeout=15");
                lines.Add(@"Timeout=1000");
                lines.Add(@"process=POST");

                try
                {
                    // Creates the INI's folder if it is missing; the call does nothing when the
                    // folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(fname));
                    File.WriteAllLines(fname, lines.ToArray());
                }
                catch { }
            }
        }

        /// <summary>
        /// For each printer and chain pair, appends the plugin to every chain whose name matches
        /// ignoring case. ReadSettings before the loop and WriteSettings after it make the change
        /// persist. Returns silently when ePort or the list is null.
        /// </summary>
        private void AddPluginToChains(List<PCItem> chains)
        {
            if ( MyUtils.ePort == null ) return;
            if ( chains == null ) return;

            foreach ( PCItem pcItem in chains )
            {
                ChainsManager chMgr = MyUtils.ePort.GetChainsManager(pcItem.printer);
                if ( chMgr != null )
                {
                    chMgr.ReadSettings();
                    for ( int i = 0; i < chMgr.GetChainsCount(); i++ )
                    {
                        string chainName = chMgr.GetChainName((short)i);
                        if ( chainName.ToLower() == pcItem.chain.ToLower() )
                        {
                            chMgr.AppendChainPlugin(chainName, AddOverlayPlugin.Properties.Resources.PluginName);
                        }
                    }
                    chMgr.WriteSettings();
                }
            }
        }

        /// <summary>
        /// With the dialog, Cancel aborts and only the pairs the user ticked (chainsToAdd) are
        /// used; without it, every chain lacking the plugin gets it.
        /// </summary>
        private void AddPlugin_ToSelectedChains(bool showDialog)
        {
            List<PCItem> chains = null;

            if ( showDialog )
            {
                InstallEDocPlugin_Form f = new InstallEDocPlugin_Form();
                if ( f.ShowDialog() != DialogResult.OK ) return;

                chains = MyUtils.chainsToAdd.List;
            }
            else
            {
                chains = MyUtils.chainsWithoutPlugin.List;
            }

            if ( chains != null )
            {
                AddPluginToChains(chains);
            }
        }

        /// <summary>
        /// For each printer that has chains but none containing the plugin, appends the plugin to
        /// the current chain. A printer with no chains gets a new chain named after the plugin,
        /// which becomes current, and plugins are enabled on its plugins page. Printers that
        /// already have the plugin in some chain are left alone. An exception stops the remaining
        /// printers.
        /// </summary>
        private void AddNewChain_Plugin()
        {
            try
            {

                if ( MyUtils.ePort != null )
                {
                    for ( int i = 0; i < MyUtils.printerNames.Count; i++ )
                    {
                        bool newChainCreated = false;
                        ChainsManager chains = MyUtils.ePort.GetChainsManager(MyUtils.printerNames[i]);
                        if ( chains != null )
                        {
                            chains.ReadSettings();

                            if ( chains.GetChainsCount() > 0 )
                            {
                                if ( MyUtils.chainsWithPlugin.ListPrinter(MyUtils.printerNames[i]).Count == 0 )
                                {
                                    // An empty current chain falls back to the first chain; this
                                    // branch only runs when the count is above zero, so index 0
                                    // exists.
                                    if ( chains.currentChain == "" )
                                        chains.currentChain = chains.GetChainName(0);

                                    chains.AppendChainPlugin(chains.currentChain, AddOverlayPlugin.Properties.Resources.PluginName);
                                }
                            }
                            else
                            {
                                chains.CreateChain(AddOverlayPlugin.Properties.Resources.PluginName, AddOverlayPlugin.Properties.Resources.PluginName);
                                chains.AppendChainPlugin(AddOverlayPlugin.Properties.Resources.PluginName, AddOverlayPlugin.Properties.Resources.PluginName);

                                chains.currentChain = AddOverlayPlugin.Properties.Resources.PluginName;

                                newChainCreated = true;
                            }

                            chains.WriteSettings();
                        }

                        // Plugins are switched on only for printers that just received a new
                        // chain; existing chains keep the printer's current setting.
                        if ( newChainCreated )
                        {
                            PluginsPage pp = MyUtils.ePort.GetPluginsPage(MyUtils.printerNames[i]);
                            if ( pp != null )
                            {
                                pp.ReadSettings();
                                pp.pluginsEnabled = true;
                                pp.WriteSettings();
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                if ( Process.GetCurrentProcess().SessionId != 0 )
                    MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Interactive mode: if some chains lack the plugin, the user picks them; otherwise
        /// forceAddPlugin adds the plugin and reports it; otherwise only a notice appears. Silent
        /// mode acts only when forceAddPlugin is set.
        /// </summary>
        private void AddPlugin_UiLevel_Non2()
        {
            if ( uiLevel == 2 ) return;

            if ( !silentPlugin )
            {
                if ( MyUtils.chainsWithoutPlugin.List.Count > 0 )
                {
                    AddPlugin_ToSelectedChains(true);
                }
                else if ( forceAddPlugin )
                {
                    AddNewChain_Plugin();
                    MessageBox.Show(
                        new ForeWnd(),
                        AddOverlayPlugin.Properties.Resources.NewChainWithPlugin,
                        AddOverlayPlugin.Properties.Resources.pluginTitle);
                }
                else
                {
                    MessageBox.Show(
                        new ForeWnd(),
                        AddOverlayPlugin.Properties.Resources.NonSilentPluginMsg,
                        AddOverlayPlugin.Properties.Resources.pluginTitle);
                }
            }
            else
            {
                if ( forceAddPlugin )
                {
                    AddNewChain_Plugin();
                }
            }
        }

        /// <summary>
        /// Level 2 forces silent mode and changes chains only when forceAddPlugin is set.
        /// </summary>
        private void AddPlugin_UiLevel_2()
        {
            if ( uiLevel != 2 ) return;

            silentPlugin = true;

            if ( !forceAddPlugin ) return;

            AddNewChain_Plugin();
        }

        private void AddPlugin()
        {
            if ( uiLevel == 2 )
            {
                AddPlugin_UiLevel_2();
            }
            else
            {
                AddPlugin_UiLevel_Non2();
            }
        }

        /// <summary>
        /// The INI files are written first, and the chains are updated after them.
        /// </summary>
        public void InstallPlugin()
        {
            AddINIs();
            AddPlugin();
        }

        /// <summary>
        /// ePort may still be null here, so the port object is created from its COM class ID. If
        /// that fails, the method returns without deleting anything.
        /// </summary>
        public void UninstallPlugin()
        {
            if ( MyUtils.ePort == null )
            {
                try
                {
                    Type portType = Type.GetTypeFromCLSID(new Guid("34023581-E0C5-4605-B27E-8DDD5602342B"));
                    MyUtils.ePort = (eDocPort32.Port)Activator.CreateInstance(portType);
                }
                catch { }
            }

            if ( MyUtils.ePort == null ) return;

            // Only the INI files are removed; this method leaves chain entries as they are.
            foreach ( string printer in MyUtils.printerNames )
            {
                string fname = MyUtils.GetIniPath(MyUtils.ePort, printer);
                if ( System.IO.File.Exists(fname) )
                {
                    try
                    {
                        System.IO.File.Delete(fname);
                    }
                    catch { }
                }
            }
        }
    }
}
